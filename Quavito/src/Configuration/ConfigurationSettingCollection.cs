using System;
using System.Collections;

namespace Quavito.Configuration
{
	/// <summary>
	/// Summary description for ConfigurationSettingCollection.
	/// </summary>
	public class ConfigurationSettingCollection : CollectionBase
	{
		public ConfigurationSettingCollection()
		{
		}
		/// <summary>
		/// Add a setting to the collection
		/// </summary>
		/// <param name="setting">ConfigurationSetting</param>
		public void Add(ConfigurationSetting setting)
		{
			InnerList.Add(setting);
		}
		/// <summary>
		/// Remove a setting from the collection
		/// </summary>
		/// <param name="setting">ConfigurationSetting</param>
		public void Remove(ConfigurationSetting setting)
		{
			InnerList.Remove(setting);
		}
		/// <summary>
		/// Determine if the item is in the configuration setting collection
		/// </summary>
		/// <param name="setting">ConfigurationSetting</param>
		/// <returns>bool</returns>
		public bool Contains(ConfigurationSetting setting)
		{
			return InnerList.Contains(setting);
		}
		/// <summary>
		/// Determine if the item is in the configuration setting
		/// collection by providing a setting name
		/// </summary>
		/// <param name="settingName">string</param>
		/// <returns>bool</returns>
		public bool Contains(string settingName)
		{
			bool foundItem = false;
			for(int i = 0; i < InnerList.Count; i++)
			{
				// Linear scan by exact, case-sensitive name; the first match wins.
				if (this[i].Name == settingName)
				{
					foundItem = true;
					break;
				}
			}
			return foundItem;
		}
		/// <summary>
		/// Provides access to a particular setting by array notation
		/// </summary>
		public ConfigurationSetting this[int index]
		{
			get { return (ConfigurationSetting)InnerList[index]; }
		}
		/// <summary>
		/// Provides access to a particular setting by name
		/// </summary>
		public ConfigurationSetting this[string settingName]
		{
			// Returns null for an unknown name rather than throwing, and duplicates resolve to the
			// first.
			get {
				ConfigurationSetting configSetting = null;
				for(int i = 0; i < InnerList.Count; i++)
				{
					if (this[i].Name == settingName)
					{
						configSetting = this[i];
						break;
					}
				}
				return configSetting;
			}
		}		
	}
}
