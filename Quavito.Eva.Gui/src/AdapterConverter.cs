using System;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// A converter class to convert a <see cref="Quavito.Eva.Gui.IAdapter" /> object into serialization data.
	/// </summary>
	public class AdapterConverter : ComponentConverter
	{
		/// <summary>
		/// Constructor with type as argument
		/// </summary>
		public AdapterConverter(Type type) : base(type)
		{
		}

		/// <summary>
		/// Determines if this object can be converted to another type.
		/// </summary>
		/// <param name="context">Type information</param>
		/// <param name="destinationType">Destination type</param>
		/// <returns>Returns true if the destination type is InstanceDescriptor, otherwise passes to base type.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			// Always claimed so the designer writes adapters as a parameterless constructor call.
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts this object into an instance descriptor.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			object result = null;
			// A null value converts to null for every destination type.
			if (value != null)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
                    // Needs a public parameterless constructor; without one the descriptor gets a
                    // null constructor.
                    ConstructorInfo constuctor = value.GetType().GetConstructor(Type.EmptyTypes);
                    result = new InstanceDescriptor(constuctor, new object[0]);
				}
				else
				{
					result = base.ConvertTo(context, culture, value, destinationType);
				}
			}
			return result;
		}
	}
}
