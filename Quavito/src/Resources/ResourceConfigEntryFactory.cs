/*
 * Builds resource configuration entries from XML nodes. The node's tag name selects a registered
 * type, which is created by reflection with the node as its only constructor argument.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;

namespace Quavito.Resources
{
	public class ResourceConfigEntryFactory
	{
		private static Hashtable _configTypes;
		
		static ResourceConfigEntryFactory()
		{
			_configTypes = new Hashtable();
			
			AddConfigType("assemblyresource", typeof(AssemblyResourceConfigEntry));
		}
		
		/**
		 * factory method
		 */
		public static IResourceConfigEntry CreateResourceConfigEntry(XmlNode node)
		{
			IResourceConfigEntry config = null;
			Type configType;
			
			// An unregistered tag name yields a null type, so the method returns null instead of
			// throwing.
			configType = _configTypes[node.Name] as Type;
			
			if (configType != null) 
			{
				config = (IResourceConfigEntry) configType.Assembly.CreateInstance(
								configType.FullName, 
								false, 
								BindingFlags.CreateInstance,
								null,
								new object[] { node }, 
								null, 
								new object[ 0 ]);
			}
			
			return config;
		}
		
		/**
		 * register a resource type.
		 */
		private static void AddConfigType(string tag, Type type)
		{
			// Hashtable.Add throws if the same tag is registered twice.
			_configTypes.Add(tag, type);
		}
	}
}
