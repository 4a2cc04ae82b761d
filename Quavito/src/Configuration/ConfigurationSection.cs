using System.Xml;
using System.Collections.Specialized;

namespace Quavito.Configuration
{
	/// <summary>
	/// Summary description for ConfigurationSection.
	/// </summary>
	public class ConfigurationSection
	{
		private XmlNode sectionNode;
		private NameValueCollection appSettings = new NameValueCollection();
		private ConfigurationSettingCollection configurationSettings = new ConfigurationSettingCollection();
		private XmlDocument xmlDoc;
		private string path;

		public ConfigurationSection(XmlNode section, XmlDocument xmlDocument,string xmlPath)
		{
			sectionNode = section;
			xmlDoc = xmlDocument;
			path = xmlPath;
			// Settings are parsed once here and re-parsed after each edit.
			IterateSettings();
		}

		/// <summary>
		/// Provides access to this configuration section's app settings object
		/// </summary>
		public NameValueCollection AppSettings
		{
			get { return appSettings; }
		}
		/// <summary>
		/// Separate out all configuration settings
		/// </summary>
		private void IterateSettings()
		{
			configurationSettings.Clear();
			appSettings.Clear();
			//for each node under the configuration node put it in its own config section
			foreach(XmlNode setting in sectionNode.ChildNodes)
			{
				ConfigurationSetting configSetting = new ConfigurationSetting(setting,xmlDoc,path);
				configurationSettings.Add(configSetting);
				//if the name of this setting is add and we're part of the AppSettings object, add
				//the setting to the configuration section
				if ((configSetting.Name == "add") && 
					(this.Name == "appSettings") && 
					(configSetting.Keys.Count != 0) && 
					(configSetting.Values.Count != 0))
					appSettings.Add(
						configSetting.Keys[0].ToString(),
						configSetting.Values[0].ToString());
			}
		}
		/// <summary>
		/// Create a new setting for the configuration section
		/// </summary>
		/// <param name="name">string</param>
		public void CreateSetting(string name)
		{
			//create a new xml element with the setting name
			XmlElement element = xmlDoc.CreateElement(name);
			//append the xml element to this section's node
			sectionNode.AppendChild(element);
			//save the changes to the configuration file
			xmlDoc.Save(path);
			//refresh configuration sections
			IterateSettings();
		}
		/// <summary>
		/// Retrieve a named setting from the collection of settings in this
		/// configuration section
		/// </summary>
		public object GetValue(string key)
		{
			// Returns null for an unknown key or outside appSettings.
			return appSettings[key];
		}
		/// <summary>
		/// return the name of this section
		/// </summary>
		public string Name
		{
			get { return sectionNode.Name; }
		}
		/// <summary>
		/// Provide access to the collection of configuration settings
		/// </summary>
		public ConfigurationSettingCollection ConfigurationSettings
		{
			get { return configurationSettings; }
		}
	}
}
