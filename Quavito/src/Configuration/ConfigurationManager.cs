using System;
using System.Xml;
using System.Reflection;
using System.Collections.Specialized;

namespace Quavito.Configuration
{
	/// <summary>
	/// Summary description for ConfigurationManager.
	/// </summary>
	public class ConfigurationManager
	{
		//Keeps the reference to the xml document
		private XmlDocument xmlDoc = new XmlDocument();
		// Keeps the reference to the app settings collection
		private NameValueCollection appSettings;
		// Keeps the reference to the sections collection
		private ConfigurationSectionCollection configurationSections = new ConfigurationSectionCollection();
		//Construct the ConfigurationManager by providing the parent assembly running
		public ConfigurationManager(Assembly assembly)
		{
			// The configuration file sits beside the assembly with its extension replaced by
			// .config.
			if (assembly == null) 
				throw new ArgumentNullException("assembly");
			// Replace the extension of the assembly codebase
			// with .config to get the name of the configuration file
			int index = assembly.CodeBase.LastIndexOf(".");
			// CodeBase is a URI; for example a code base ending in Tool.dll becomes Tool.config.
			string path = assembly.CodeBase.Substring(0,index) + ".config";
			//now Load the XmlDoc
			xmlDoc.Load(path);
			//Get the node for configuration
			IterateSections(path);
		}
		/// <summary>
		/// Construct the ConfigurationManager by providing the parent assembly
		/// running, and a path to where the configuration file can be found.
		/// </summary>
		/// <param name="assembly">Assembly</param>
		/// <param name="path">String</param>
		public ConfigurationManager(Assembly assembly, string path)
		{
			if (assembly == null)
				throw new ArgumentNullException("assembly");
			// The simple name is the part of the full name before the first comma, so Tool,
			// Version=... gives Tool.config in the given folder.
			int index = assembly.FullName.IndexOf(",");
			path = path + "\\" + assembly.FullName.Substring(0,index) + ".config";
			//now Load the XmlDoc
			xmlDoc.Load(path);
			//Get the node for configuration
            IterateSections(path);
		}
		/// <summary>
		/// Construct the ConfigurationManager by providing the name of an 
		/// xml configuration file
		/// </summary>
		/// <param name="configurationFile">string</param>
		public ConfigurationManager(string configurationFile)
		{
			xmlDoc.Load(configurationFile);
			IterateSections(configurationFile);
		}
		/// <summary>
		/// Separate the elements in the configuration file into sections
		/// </summary>
		private void IterateSections(string path)
		{
            //get the parent node for configuration
            XmlNode configuration = xmlDoc.SelectSingleNode("configuration");
			//for each node under the configuration node put it in its own config section
			foreach(XmlNode section in configuration.ChildNodes)
			{
				// Every child node becomes a section, including comments and whitespace nodes if
				// the document keeps them.
				ConfigurationSection configSection = new ConfigurationSection(section,xmlDoc,path);
				configurationSections.Add(configSection);
				//if this is the appsettings section, make a reference so it can
				//be retrieved directly
				if (configSection.Name == "appSettings")
					appSettings = configSection.AppSettings;
			}
		}

		/// <summary>
		/// Provides a reference to the configuration file's appsettings collection
		/// </summary>
		public NameValueCollection AppSettings
		{
			// Null when the file has no appSettings section.
			get { return appSettings; }
		}
		
		/// <summary>
		/// Provides a reference to the configuration file's section collection
		/// </summary>
		public ConfigurationSectionCollection ConfigurationSections
		{
			get { return configurationSections; }
		}
	}
}
