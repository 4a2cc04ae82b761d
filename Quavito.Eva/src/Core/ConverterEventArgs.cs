/*
 * Carries one value through the Converter.Converting event; assigning Value marks the conversion
 * as done.
 */
using System;

namespace Quavito.Eva.Core
{
	public class ConverterEventArgs : EventArgs
	{
		private readonly Type _type;
		private bool _converted;
		private object _value;

		public ConverterEventArgs(Type type, object value)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			this._value = value;
			this._type = type;
		}

		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				// Any assignment sets the flag, even one that stores the same value, and this
				// makes Converter skip its built-in conversion.
				_converted = true;
				_value = value;
			}
		}

		public Type Type
		{
			get
			{
				return _type;
			}
		}

		public bool Converted
		{
			get
			{
				return _converted;
			}
		}
	}
}
