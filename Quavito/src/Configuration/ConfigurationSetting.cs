using System;
using System.Collections;
using System.Xml;


namespace Quavito.Configuration
{
	/// <summary>
	/// A setting node of an XML configuration file together with its attributes.
	/// </summary>
		public class ConfigurationSetting
	{
		
		/// <summary>
		/// Setting node and document are shared with the caller. Attribute changes are saved to
		/// path.
		/// </summary>
		private System.Xml.XmlNode settingNode;
		private System.Xml.XmlDocument xmlDoc;
		private string path;
		/// <summary>
		/// This collection, keys and values are rebuilt on every rescan.
		/// </summary>
		ConfigurationattributeCollection configurationAttributes= new ConfigurationattributeCollection();
		System.Collections.ArrayList keys = new ArrayList();
		System.Collections.ArrayList values = new ArrayList();

		//---------------------------------
		// Constructor
		public ConfigurationSetting(System.Xml.XmlNode setting, System.Xml.XmlDocument xmlDocument, string xmlPath)
		
		{   
			settingNode=setting;
			xmlDoc=xmlDocument;
			path=xmlPath;
			IterateAttributes();
		}

		public ArrayList Keys
		{
			get
			{
				return keys;
			}
		}

		public ArrayList Values
		{
			get
			{
				return values;
			}
		}
		

		private void IterateAttributes()
		{
			// Key and value attributes are collected into separate lists, so each setting can
			// contribute one entry to each.
			if (settingNode.Attributes == null)
				return;
			foreach (XmlAttribute attribute in settingNode.Attributes)
			{

				ConfigurationAttribute configAttribute = new ConfigurationAttribute(attribute);
				configurationAttributes.Add(configAttribute);
				if(configAttribute.Name == "key")
					keys.Add(configAttribute.Value);
				else if(configAttribute.Name == "value")
					values.Add(configAttribute.Value);

			}		
		}
		
		/// <summary>
		/// write a new Attribute in the configuration file
		/// </summary>
		/// <param name="attributeName">
		/// name of the attribute 
		/// </param>
		/// <param name="attributeValue">
		/// value of the attribute
		/// </param>
		public void CreateAttribute(string attributeName, string attributeValue)
		{
			XmlAttribute newAttribute = xmlDoc.CreateAttribute(attributeName);
			newAttribute.Value = attributeValue;
			// SetNamedItem replaces an existing attribute of the same name instead of adding a
			// second one.
			settingNode.Attributes.SetNamedItem(newAttribute);
			// The whole document is written to disk on every call, and a save failure is thrown
			// before the attribute lists are rescanned.
			xmlDoc.Save(path);						
			// The lists are emptied before the rescan, so each attribute appears once.
			keys.Clear();
			values.Clear();
			configurationAttributes.Clear();
			IterateAttributes();
		}

		/// <summary>
		/// Property for the settings name
		/// </summary>
		public string Name
		{
			get
			{
				return settingNode.Name;
			}
		}

		/// <summary>
		/// property for the collection of configuration attributes
		/// </summary>
		public ConfigurationattributeCollection ConfigurationAttributes
		{
			get
			{
				return configurationAttributes;
			}
		}
	}
}
