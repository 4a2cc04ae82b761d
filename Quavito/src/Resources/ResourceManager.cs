using System;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections;

namespace Quavito.Resources {
	/// <summary>
	/// ResourceManager extends the creating on ResourceSets to support reading of a commen .net configuration file
	///	containing informations about not proper compiled resources.
	///	Sample configuration entry:
	///	<configuration>
	///	  <configSections>
	///		<section 
	///			name="resources"
	///			type="Quavito.Util.ResourceSectionHandler, Quavito.Util" />
	///	  </configSections>
	///	  <resources>
	///		<resource 
	///			resourcePath="c:\\resources\\main"
	///			culture="de-DE" />
	///		<resource 
	///			resourceFile="c:\\resources\\others\\flavour"
	///			culture="de-DE" />
	///	  </resources>
	///	</configuration>
	///									
	/// </summary>
	public class ResourceManager : System.Resources.ResourceManager {

		#region private members

		/// <summary>
		/// Maps a resourceFile path to the ResourceSet loaded from it, or to null when loading
		/// failed, so each file is loaded once.
		/// </summary>
		Hashtable _assemblyResourceCache = new Hashtable();

		/// <summary>
		/// Culture of the current request.
		/// </summary>
		CultureInfo cInfo = null;

		/// <summary>
		/// Maps a culture name to the ResourceSet read from the config for it, or to null.
		/// </summary>
		Hashtable _configResourceCache = new Hashtable();

		/// <summary>
		/// Serialises resource set lookups between threads.
		/// </summary>
		private readonly object _syncRoot = new object();

		System.Resources.ResourceSet _resSet = null;  

		/// <summary>
		/// The base call can re-enter this method. A re-entrant call returns the _resSet field as
		/// it stands instead of recursing.
		/// </summary>
		bool _internalGuard = false;
		#endregion

		#region constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public ResourceManager(Type resourceSource):base(resourceSource) {
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public ResourceManager(string baseName, Assembly assembly, Type usingResourceSet):base(baseName, assembly, usingResourceSet) {
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public ResourceManager(string baseName, Assembly assembly):base(baseName, assembly) {
		}
		#endregion
		#region protected methods
		/// <summary>
		/// Gets the resource set from the compiled resources or, if none is found, from the resource configuration.
		/// </summary>
		protected override System.Resources.ResourceSet InternalGetResourceSet( CultureInfo cultureInfo, bool createIfNotExists, bool tryParents ) {

			// Avoid Reentrency!!!
			lock(_syncRoot) {
			if(!_internalGuard) {
				_internalGuard = true;
				try {
					_resSet = null;

					cInfo = cultureInfo;

					//system.resources
					try {
						// Any exception from the compiled lookup is swallowed, and the config file
						// is used instead.
						_resSet = base.InternalGetResourceSet(cInfo, createIfNotExists, tryParents);
					}
						//nothing found, try to read resources from config file (external satelitte resources)
					catch {
					}
					finally {
						if(_resSet == null) {
							_resSet = CreateResourceSetByConfig();
						}
					}
				} finally {
					_internalGuard = false;
				}
			}
			return _resSet;
			}
		}
		#endregion
		#region private methods
		/// <summary>
		/// Creates a ResourceSet by the information located in the resource configuration (app.config).
		/// Possible config settings are
		/// resourcePath + culture info  => location of flat resx files
		/// resourceFile + culture info  => location of non compiled resource assemblies
		///	Creating a ResourceSet from a file fails if the file cannot found. That implies, when the method
		/// returns null the resource configuration is faulty.
		/// </summary>
		/// <returns>Returns a ResourceSet if a valid configuration setting was located. Otherwise null.</returns>
		private ResourceSet CreateResourceSetByConfig() {
			
			// The config lookup runs once per culture. Its result, even null, is reused for later
			// requests of that culture.
			if ( this._configResourceCache.ContainsKey(cInfo.Name) ) {
				this._resSet = (ResourceSet)this._configResourceCache[cInfo.Name];
			}
			else {
				try {
					ResourceReader resReader = null;

					XmlDocument doc          = new XmlDocument();
					doc.XmlResolver          = null;
					// appName is the main assembly's simple name. The config is the application's
					// configuration file, and the resources file is expected as "appName.resources".
					int pos                  = this.MainAssembly.FullName.IndexOf (",");
					string appName           = this.MainAssembly.FullName.Substring(0, pos);
					doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

					// Now read in the needed information from the configurationFile
					XmlNode resourcesNode    = doc.GetElementsByTagName("resources")[0];
					// The first entry whose culture equals the full name or the two-letter name
					// and that yields a set wins. An entry that throws is skipped.
					foreach(XmlNode resourceNode in resourcesNode) {
						try {
							// look for flat resource file structure
							if(resourceNode.Attributes["resourcePath"] != null && resourceNode.Attributes["culture"] != null) {
								string resourcePath = resourceNode.Attributes["resourcePath"].Value;

								// Now read in all that is set in attributes
								if(resourceNode.Attributes["culture"].Value == cInfo.Name) {
									resReader = new System.Resources.ResourceReader(resourcePath + "\\" + appName + ".resources");
								}
								else if(resourceNode.Attributes["culture"].Value == cInfo.TwoLetterISOLanguageName) {
									resReader = new System.Resources.ResourceReader(resourcePath + "\\" + appName + ".resources");
								}

								if(resReader != null) {
									this._resSet = new ResourceSet(resReader);					
								}
							}
								// now look for complete compiled resource assemblies
							else if(resourceNode.Attributes["resourceFile"] != null && resourceNode.Attributes["culture"] != null) {
								string resourceFile = resourceNode.Attributes["resourceFile"].Value;

								// matching of the culture info
								if(resourceNode.Attributes["culture"].Value == cInfo.Name) {
									this._resSet = CreateResourceSetByAssembly(resourceFile, appName);
							
								}
								else if(resourceNode.Attributes["culture"].Value == cInfo.TwoLetterISOLanguageName) {
									this._resSet = CreateResourceSetByAssembly(resourceFile, appName);
								}
							}
							// if a resource set could be created, leave the loop!
							if(this._resSet != null) {
								break;
							}
						}
						catch {
							// A problem while reading in a configuration. Jump to the next one!
						}
					}
				}
				catch {
					// A problem while reading the configuration file!
				}
				// The result is cached even when loading failed, so a broken config is not retried.
				this._configResourceCache[cInfo.Name] = this._resSet;
			}
			return this._resSet;
		}
		/// <summary>
		/// Creates a resourceSet from a external not compiled resource file. 
		/// If a preloaded satellite assembly could be found, the reading of this assembly is perfromed.
		/// </summary>
		/// <param name="resourceFile">The not compiled resource file holding resource informations</param>
		private ResourceSet CreateResourceSetByAssembly(string resourceFile, string fileName) {

			Assembly assembly = null;
			// check if the assembly was already readed....
			if(this._assemblyResourceCache.ContainsKey(resourceFile)) {
				this._resSet = (ResourceSet)this._assemblyResourceCache[resourceFile];
			}
			else {
				try {
					try {
						// ".dll" is tried first, and ".exe" only when that load throws and the
						// file exists.
						assembly = Assembly.LoadFrom(resourceFile + ".dll");
					}
					catch {
						string fileNameExe = resourceFile + ".exe";
						if(File.Exists(fileNameExe)) {
							assembly = Assembly.LoadFrom(fileNameExe);
						}
					}
				}
				finally {
					if(assembly != null) {
						// the resource base name must consist of the framework namespace and the assembly name
						int pos         = assembly.FullName.IndexOf (",");
						string appName  = assembly.FullName.Substring(0, pos);
						// The stream name is "LoadedAssemblyName.fileName.resources". A null
						// stream makes the ResourceSet constructor throw, and the caller skips
						// that config entry.
						Stream stream   = assembly.GetManifestResourceStream( appName + "." + fileName + ".resources"  );
						this._resSet    = new ResourceSet(stream);
					}
				}
				// Failures are cached as null too, keyed by the path without extension.
				this._assemblyResourceCache[resourceFile] = this._resSet;
			}

			return this._resSet;
		}
		#endregion
	}
}
