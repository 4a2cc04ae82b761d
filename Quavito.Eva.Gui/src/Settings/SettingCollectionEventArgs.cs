using System;

namespace Quavito.Eva.Gui.Settings
{
	/// <summary>Provides data for <see cref="SettingCollection"/> events.</summary>
	public class SettingCollectionEventArgs : EventArgs
	{
		/// <summary>Initializes a new instance of the <see cref="SettingCollectionEventArgs"/> class.</summary>
		/// <param name="key">the key of the pair, the event is raised for.</param>
		/// <param name="value">the value of the pair, the event is raised for.</param>
		public SettingCollectionEventArgs(object key, object value)
		{
			// A null key is rejected, while a null value is allowed and passed through unchanged.
			if(key == null)
			{
				throw new ArgumentNullException("key");
			}
			_key = key;
			_value = value;
		}

		/// <summary>Gets the key of the pair, the event is raised for.</summary>
		public object Key
		{
			get
			{
				return _key;
			}
		}

		/// <summary>Gets the value of the pair, the event is raised for.</summary>
		public object Value
		{
			get
			{
				return _value;
			}
		}

		private readonly object _key;
		private readonly object _value;
	}
}
