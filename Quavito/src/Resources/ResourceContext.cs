using System;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Xml;
using System.IO;

using Quavito.Reflection;
using Quavito.Resources;

namespace Quavito.Resources {
	/// <summary>
	/// ResourceContext is a central class for all resources of an assembly or an application.
	///	A ResourceContext can hold several ResourceManagers.
	///	The ResourceContext needs a configuration entry to find out where the resource files are strored.
	///	If there is no configuration present the ResourceContext will find the resources in the assembly directory
	///	and the main applications directory. 
	///	<seealso cref="IResourceDispatcher"/>
	///	Sample configuration entry:
	///	<configuration>										<br/>
	///	  <configSections>										<br/>
	///		<section name="resources"							
	///			 type="Quavito.Util.ResourceSectionHandler, Quavito.Util"/>	<br/>
	///	  </configSections>										<br/>
	///	  <resources>											<br/>
	///		<resource											<br/>
	///			resourcePath="c:\\resources\\main"				<br/>
	///			culture="de-DE" />								<br/>
	///		<resource											
	///			resourceFile="c:\\resources\\others\\flavour4.dll"
	///			culture="de-DE" />								<br/>
	///	  </resources>											<br/>
	///	</configuration>										<br/>
	///									
	/// </summary>
	public class ResourceContext : IResourceDispatcher {

		#region private members

		/// <summary>
		/// Type whose assembly is searched first for resources; its namespace and assembly name
		/// also form the embedded resource base name.
		/// </summary>
		private Type _type                = null;
		private ResourceConfiguration _resourceConfig = null;
		/// <summary>
		/// Null means "follow CurrentUICulture", which is read lazily on the first access to
		/// Culture.
		/// </summary>
		private CultureInfo _culture      = null;
		/// <summary>
		/// Ids whose lookup threw MissingManifestResourceException; they are not looked up again
		/// until Culture changes.
		/// </summary>
		private Hashtable   _invalidIDs   = new Hashtable();
		/// <summary>
		/// Maps each Assembly to its ResourceManager, or to null once a lookup has failed, so an
		/// assembly is probed only once per culture.
		/// </summary>
		private Hashtable   _manager      = new Hashtable();

		#endregion

		#region constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="app">Instance of the current application. The class of the application is used to find the main assembly.</param>
		public ResourceContext( object app ) : this( app.GetType() ) {
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">A class of the application. The class is used to find the main assembly.</param>
		public ResourceContext( Type type ) {
			_type = type;
			ReadConfig();
		}

		/// <summary>
		/// The entry assembly's config file wins; the assembly of the given type is read only when
		/// the entry assembly yields no resources section.
		/// </summary>
		private void ReadConfig() {
			if( !ReadConfig( System.Reflection.Assembly.GetEntryAssembly() ) ) {
				ReadConfig( _type.Assembly );
			}
		}

		/// <summary>
		/// Uses the simple assembly name, the part of FullName before the first comma, to build the
		/// file name in the application's base directory, tried first as "name.exe.config" and then
		/// as "name.dll.config". Returns false when assembly is null, as it can be from
		/// GetEntryAssembly.
		/// </summary>
		private bool ReadConfig( Assembly assembly ) {
			bool ok = false;
			if( assembly != null ) {
				string name = assembly.FullName;

				int pos = name.IndexOf( "," );
				if( pos >= 0 ) {
					name = name.Substring( 0, pos );
				}
				name = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, name );

				ok = this.ReadConfig( name + ".exe.config" );

				if( !ok ) {
					ok = this.ReadConfig( name + ".dll.config" );
				}
			}

			return ok;
		}


		/// <summary>
		/// A relative path resolves against the current directory. Returns true once any config has
		/// been read, including one read by an earlier call.
		/// </summary>
		private bool ReadConfig( string configFileName ) {
			if( File.Exists( configFileName ) ) {
				try {
					XmlDocument config = new XmlDocument();
					// With no resolver, external DTDs and entities are not fetched while loading.
					config.XmlResolver = null;
					config.Load( configFileName );

					// Walks down into "configuration" and across siblings until the first
					// "resources" element. Other sections are skipped, not searched.
					XmlNode node = config.FirstChild;

					while( node != null ) {
						if( node.LocalName == "resources" ) {
							this._resourceConfig = new ResourceSectionHandler().Create( null, null, node ) as ResourceConfiguration;
							break;
						}
						else if( node.LocalName == "configuration" ) {
							node = node.FirstChild;
						}
						else {
							node = node.NextSibling;
						}
					}
				}
				catch( Exception e ) {
					// A malformed file is only traced. The caller then tries the next candidate
					// file.
					System.Diagnostics.Trace.WriteLine( e.Message, "ResourceContext" );
				}
			}

			return _resourceConfig != null;
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets or sets the CultureInfo used to find the right ResourceManager by the method GetResourceMangager.
		/// </summary>
		public CultureInfo Culture {
			get {
				if( this._culture == null ) {
					this._culture = CultureInfo.CurrentUICulture;
				}
				return _culture;
			}
			set {
				// A new culture can resolve ids that failed before, so the negative cache is
				// cleared. Managers cached in _manager are dropped as well.
				_culture = value;
				_invalidIDs.Clear();
				_manager.Clear();
			}
		}

		#endregion

		#region IResourceDispatcher implementation

		/// <summary>
		/// Gets a base resource dispatched by type.
		/// </summary>
		public object GetResource( ResourceType type, string resourceId ) {
			object retVal = null;
			System.Resources.ResourceManager manager;

			if( resourceId != null ) {
				// Ids that failed before skip the lookup and go straight to the fallback below.
				if( !this._invalidIDs.ContainsKey( resourceId ) ) {
					try {
						manager = this.GetResourceManager();
						if( manager != null ) {
							switch( type ) {
								case ResourceType.String:
									retVal = manager.GetString( resourceId, this.Culture );
									break;
								default:
									retVal = manager.GetObject( resourceId, this.Culture );
									break;
							}
						}
					}
					catch( MissingManifestResourceException ) {
						// Only this exception marks the id as invalid. Other exceptions propagate
						// to the caller.
						this._invalidIDs.Add( resourceId, resourceId );
					}
				}

				// A missing string falls back to its own id, so a string lookup never returns null
				// for a non-null id. Every other resource type yields null.
				if( retVal == null ) {
					switch( type ) {
						case ResourceType.String:
							retVal = resourceId;
							break;
						case ResourceType.Binary:
							retVal = null;
							break;
						case ResourceType.Image:
							retVal = null;
							break;
						case ResourceType.Icon:
							retVal = null;
							break;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gets the resource identified by resourceId.
		/// </summary>
		/// <param name="variables">Variable list used to create a formated string.</param>
		/// <returns>The found string. If no string with resourceId can found resourceId is returned.</returns>
		public string GetResourceString( string resourceId, params object[] variables ) {
			string retVal = (string)this.GetResource( ResourceType.String, resourceId );

			// Formatting runs only when arguments are given, so a text containing braces is
			// returned unchanged when there are none. A malformed format string throws
			// FormatException.
			if( retVal != null && variables != null && variables.Length > 0 ) {
				retVal = string.Format( retVal, variables );
			}
			return retVal;
		}

		/// <summary>
		/// The interface overload bypasses formatting altogether.
		/// </summary>
		string IResourceDispatcher.GetResourceString( string resourceId ) {
			return (string)this.GetResource( ResourceType.String, resourceId );
		}

		/// <summary>
		/// Gets the resource identified by resourceId.
		/// </summary>
		public byte[] GetResourceBinary( string resourceId ) {
			return (byte[])this.GetResource( ResourceType.Binary, resourceId );
		}
		/// <summary>
		/// Gets the resource identified by resouceId.
		/// </summary>
		public Image GetResourceImage( string resourceId ) {
			return (Image)this.GetResource( ResourceType.Image, resourceId );
		}
		/// <summary>
		/// Gets the resource identified by resouceId.
		/// </summary>
		public Icon GetResourceIcon( string resourceId ) {
			return (Icon)this.GetResource( ResourceType.Icon, resourceId );
		}

		/// <summary>
		/// Gets the ResourceManager of the assembly of the application class.
		/// </summary>
		public System.Resources.ResourceManager GetResourceManager() {
			return GetResourceManager( this._type.Assembly );
		}
		/// <summary>
		/// Gets the ResourceManager for the given assembly.
		/// </summary>
		public System.Resources.ResourceManager GetResourceManager( Assembly assembly ) {
			// Lookup order is satellite assembly, then embedded
			// "Namespace.AssemblyName.culture.resources" with the full culture name and then the
			// two-letter name, then the config entry. For example, with culture de-DE the embedded
			// names tried are "...de-DE.resources" and then "...de.resources".
			System.Resources.ResourceManager manager = null;

			if( this._manager.ContainsKey( assembly ) ) {
				manager = (System.Resources.ResourceManager)this._manager[ assembly ];
			}
			else {
				// Versuchen, die Satellitenassemblies der Mainassembly zu finden.
				try {
					Assembly satelliteAssembly = assembly.GetSatelliteAssembly( this.Culture );
					if( satelliteAssembly != null ) {
						// The manager is built on the assembly whose satellite was found.
						manager = new System.Resources.ResourceManager( this._type.FullName, assembly );
					}
				}
				catch( System.IO.FileNotFoundException ex ) {
					System.Diagnostics.Trace.Write( "ResourceContext - probing satelite assemblies: \n" + ex.Message );
				}
				catch( System.IO.FileLoadException ex ) {
					System.Diagnostics.Trace.Write( "ResourceContext - probing satelite assemblies: \n" + ex.Message );
				}

				string baseName;
				Stream resourceStream;
				if( manager == null ) {
					// The streams are probed in the given assembly, and the manager is created on
					// that same assembly.
					baseName = this._type.Namespace + "." + this._type.Assembly.GetName().Name + "." + Culture.Name;
					resourceStream = assembly.GetManifestResourceStream( baseName + ".resources" );
					if( resourceStream != null ) {
						manager = new System.Resources.ResourceManager( baseName, assembly );
					}
					else {
						baseName = this._type.Namespace + "." + this._type.Assembly.GetName().Name + "." + Culture.TwoLetterISOLanguageName;
						resourceStream = assembly.GetManifestResourceStream( baseName + ".resources" );
						if( resourceStream != null ) {
							manager = new System.Resources.ResourceManager( baseName, assembly );
						}
					}
				}

				if( manager == null ) {
					IResourceConfigEntry entry = null;
					if( this._resourceConfig != null ) {
						entry = this._resourceConfig.FindConfig( assembly );
					}
					if( entry != null ) {
						manager = entry.GetResourceManager( Culture );
					}
				}

				// Null is cached as well, so a failed assembly is not probed again until
				// Culture changes.
				this._manager[ assembly ] = manager;
			}

			return manager;
		}

		#endregion

	}
}
