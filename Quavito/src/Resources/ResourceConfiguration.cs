/*
 * Keeps resource configuration entries in the order they were added. For an assembly's simple
 * name, it returns the first entry whose Match accepts that name and caches the result by name.
 */
#region Using Directives

using System;
using System.Collections;
using System.Reflection;

#endregion Using Directives

namespace Quavito.Resources
{
	/// <summary>
	/// Summary description for ResourceConfiguration.
	/// </summary>
	public class ResourceConfiguration
	{
		internal ResourceConfiguration()
		{
		}

		public IResourceConfigEntry FindConfig(string assemblyName) {
			IResourceConfigEntry config = null;
			if(_configByName.ContainsKey(assemblyName)) {
				config = _configByName[assemblyName] as IResourceConfigEntry;
			}
			else {
				foreach(IResourceConfigEntry entry in _configs) {
					if(entry.Match(assemblyName)) {
						config = entry;
						// Only hits are cached, so a name with no match is checked against every
						// entry again on each call. A cached hit is kept even if entries are added
						// later.
						_configByName[assemblyName] = config;
						break;
					}
				}
			}
			return config;
		}

		public IResourceConfigEntry FindConfig(Assembly assembly) {
			string name = assembly.FullName;
			int commaIndex = name.IndexOf(',');
			if(commaIndex > 0) name = name.Substring(0, commaIndex);
			return FindConfig(name);
		}


		public void Add(IResourceConfigEntry entry) {
			if(entry != null) {
				_configs.Add(entry);
			}
		}

		// Fields
		private Hashtable _configByName = new Hashtable();
		private ArrayList _configs = new ArrayList();
	}
}
