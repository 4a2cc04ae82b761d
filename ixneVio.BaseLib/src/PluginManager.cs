using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Configuration;

#pragma warning disable 1591

namespace ixneVio.BaseLib
{
    /// <summary>
    /// Loads plugin assemblies and offers type lookup utilities.
    /// </summary>
    public class PluginManager
    {
        /// <summary>
        /// Set only after every step below has completed, so an exception from LoadPlugins leaves
        /// this false.
        /// </summary>
        private static           bool                _Initialized = false;
        private static           AssemblyRetriever   _assemblyRetriever;

        public static string PluginPath = "./Plugins";

        /// <summary>
        /// List of all Assemblies that we know were loaded
        /// </summary>
        private static Hashtable _loadedAssemblies = new Hashtable();
        /// <summary>
        /// Keyed by the short assembly name only, so when two versions share a name the first one
        /// registered is the one kept here.
        /// </summary>
        private static Hashtable _loadedAssembliesSimpleLookup = new Hashtable();
        private static Hashtable _dynamicAssemblies;

        // to speed up type look up, we try to build internal table with type's full names as keys
        private static Hashtable _faqTypesByName;

        #region Main code to run at the end of a module's configuration

        /// <summary>
        /// This function is called by the application to optionally activate the Plugin Manager.
        /// The Plugin Manager uses callbacks to automatically recognize new assemblies, so all
        /// we must do is load the assmeblies we require.
        /// </summary>
        /// <returns></returns>
        public static void Initialize()
        {
            // no dual initializing
            if (_Initialized) return;

            // Every step below works on the current domain, so plugins become visible to all code
            // running in it.
            AppDomain ad = AppDomain.CurrentDomain;

            // override default plugin path
            string pluginPath = ConfigurationSettings.AppSettings["PluginManager.PluginPath"];
            // An empty or missing setting keeps the default "./Plugins".
            if (pluginPath != null && pluginPath.Length > 0)
                PluginPath = pluginPath;

            // attach private path to app domain
            ad.AppendPrivatePath(PluginPath);

            // register AssemblyResolve and AssemblyLoad Event Handlers
            ad.AssemblyResolve += new ResolveEventHandler(appDomain_AssemblyResolve);
            // Attached before LoadPlugins runs so that every plugin loaded next is recorded in the
            // lookup tables by the load event.
            RegisterLoadAssembly(ad);

            // set AssemblyResolve's Plugin directory
            RegisterConfigPluginSearchPaths(ad);

            // load all available Plugin Assemblies into AppDomain
            LoadPlugins(ad);

            _Initialized = true;
        }

        private static void RegisterLoadAssembly(AppDomain ad)
        {
            ad.AssemblyLoad += new AssemblyLoadEventHandler(ad_AssemblyLoad);

            // Assemblies loaded before the handler was attached never raise the event, so they are
            // registered here by hand.
            foreach (Assembly a in ad.GetAssemblies())
                RegisterAssembly(a);
        }

        private static void ad_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            RegisterAssembly(args.LoadedAssembly);
		}


        /// <summary>
        /// The first assembly registered under a name wins and later duplicates are ignored. The
        /// Hashtable indexer returns null for a missing key, so no exception is thrown here.
        /// </summary>
        private static void RegisterAssembly(Assembly a)
        {
            AssemblyName an = a.GetName();

            // register them in full name lookup table
            if (_loadedAssemblies[an.FullName] == null)
                _loadedAssemblies.Add (an.FullName, a);

            // register them in simple lookup table
            if (_loadedAssembliesSimpleLookup[an.Name] == null)
                _loadedAssembliesSimpleLookup.Add(an.Name, a);
        }

        /// <summary>
        /// Assemblies in the plugin folder are loaded first, then those listed in
        /// DynamicLoadPlugins.
        /// </summary>
        private static void LoadPlugins(AppDomain ad)
        {
            // load all plugin assemblies contained in the Plugin path location
            DirectoryInfo di = new DirectoryInfo(PluginPath);
            // A missing plugin folder is skipped silently.
            if (di != null && di.Exists)
            {
                foreach (FileInfo fi in di.GetFiles("*.dll"))
                {
                    // load the assembly in a relative context (required for relative paths) by
                    // calling into the appdomain.
                    try
                    {
                        // Loads by assembly name, not by path, so the file is found through the
                        // private path probing set up in Initialize. For example, "Orders.dll" is
                        // loaded as "Orders".
                        ad.Load(fi.Name.Replace(".dll", ""));
                    }
                    catch(Exception e) {
                        // A failing file in the folder is logged and the loop goes on with the
                        // next file.
                        LogMan.LogError("Unable to load Assembly {0}", fi.FullName);
                        LogMan.LogError("  load said: {0}", e.Message);
                    }
                }
            }

            // load additional plugins from DynamicLoadPlugins setting
            string assemblyLoad = ConfigurationSettings.AppSettings["PluginManager.DynamicLoadPlugins"];
            // Entries are separated by ';' and resolved against the current directory.
            if (assemblyLoad != null && assemblyLoad.Length > 0)
            {
                // Split and remove any empty entries from list
                string[] assemblies = assemblyLoad.Split(';');

                // now load each defined assembly explicitly
                foreach (string assembly in assemblies)
                {
                    // Skips the empty entries that come from input like "a.dll;;b.dll" or from a
                    // trailing ';'.
                    if (assembly == null || assembly == string.Empty)
                        continue;

                    // Unlike the folder scan, a failure here is logged and then rethrown, which
                    // stops Initialize before _Initialized is set.
                    try
                    {
                        // relative pathname relative to currend directory
                        Assembly.LoadFile(System.IO.Path.GetFullPath(assembly));
                    }
                    catch(Exception e) 
                    {
                        LogMan.LogError("Unable to load Assembly {0}", assembly);
                        LogMan.LogError("  load said: {0}", e.Message);
                        throw new Exception("Unable to load Assembly " + assembly + ": " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Registers any config search paths with the current AppDomains's AssemblyResolve event.
        /// You can call ad.AppendPrivatePath directly, but this function makes use of config settings.
        /// </summary>
        /// <param name="ad">App Domain</param>
        public static void RegisterConfigPluginSearchPaths(AppDomain ad)
        {
            // assign any static path places
            string searchPaths = ConfigurationSettings.AppSettings["PluginManager.ModuleSearchPath"];
            // Each entry is appended as is; empty entries from repeated ';' are passed on
            // unchanged.
            if (searchPaths != null && searchPaths.Length > 0)
            {
                // Split and remove any empty entries from list
                string[] paths = searchPaths.Split(';');

                // now append each of the search paths
                foreach (string path in paths)
                {
                    // contains expand path.  AppendPrivatePath supports wildcards
                    ad.AppendPrivatePath(path);
                }
            }

            // A new retriever is created on every call and replaces any earlier one, together with
            // its search paths.
            _assemblyRetriever = new AssemblyRetriever();

            // search paths for dynamic components (no App Domain)
            _assemblyRetriever.AddSeatchPaths(
							ConfigurationSettings.AppSettings["PluginManager.DynamicModuleSearchPaths"]);
        }

        /// <summary>
        /// Runs only when normal probing has failed to find an assembly.
        /// </summary>
        private static Assembly appDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // first let's check whether the assembly was loaded during this session
            Assembly a = _loadedAssemblies[args.Name] as Assembly;
            if (a != null)
                return a;
            
            // Null or empty means the retriever found nothing; the resolve then returns null and
            // the load fails as usual.
            string assemblyName = _assemblyRetriever.FindAssembly (args.Name);
            if (assemblyName != null && assemblyName != string.Empty)
            {
                a = Assembly.LoadFile( assemblyName );
                return a;
            }

            return null;
        }
        #endregion

        #region Utility Functions

        /// <summary>
        /// Returns concrete subclasses of ts only; abstract types are left out. Assemblies whose
        /// types cannot be listed are skipped silently.
        /// </summary>
        public static Type[] GetTypes(Type ts)
		{
			AppDomain ad = AppDomain.CurrentDomain;

			Assembly[] assemblies = ad.GetAssemblies();
			ArrayList coll = new ArrayList();

			foreach (Assembly a in assemblies)
			{
				try 
				{
					// GetTypes can throw for an assembly whose dependencies cannot be loaded; the
					// catch below drops that whole assembly.
					Type[] typesInAssembly = a.GetTypes();
						
					foreach (Type t in typesInAssembly)
					{
						if(t.IsSubclassOf(ts) && !t.IsAbstract) 
						{
							coll.Add(t);
						}
					}
				}
				catch {}
			}
			return (Type[])coll.ToArray(typeof(Type));
		}

        /// <summary>
        /// Returns a type based on the full name of a type (string). This
        /// Method does NOT require the full name qualification. If the fullname
        /// is not fully qualifing the first matching type found is returned.
        /// 
        /// This method does not require you to provide the full assembly name.
        /// </summary>
        /// <param name="name">Full type name (namespace and class. Not assembly!)</param>
        /// <returns></returns>
        public static Type GetTypeByName(string name)
        {
            // check for null parms
            if ( name == null || name == String.Empty)
                return null;

            // check for cache in the hashtable and add it if it is missing
            if (_faqTypesByName == null)
                _faqTypesByName = new Hashtable(500);

            // ContainsKey is used instead of a null test so that misses are cached too. A name
            // that was not found once keeps returning null, even if an assembly containing it is
            // loaded later.
            if (_faqTypesByName.ContainsKey(name))
                return _faqTypesByName[name] as Type;

            Type t = DoGetTypeByName(name);
            // The cache is a plain Hashtable and holds both hits and nulls.
            _faqTypesByName[name] = t;

            return t;
        }
        /// <summary>
        /// Tries Type.GetType first, case-insensitively, then scans every loaded assembly for an
        /// exact, case-sensitive full name match.
        /// </summary>
        internal static Type DoGetTypeByName(string name)
        {
            // check for null parms
            if (name == null || name == String.Empty)
                return null;

            // check whether this type is already instantiated
            Type t = Type.GetType(name,false,true);    // ignore case!

            // if we found a type we can just return it
            if (t != null)
                return t;

            // go through each assembly and try and find the type with the given name
            AppDomain ad = AppDomain.CurrentDomain;
            // The scan follows the domain's load order, and the first match is returned.
            Assembly[] assemblies = ad.GetAssemblies();

            foreach(Assembly a in assemblies)
            {
                try {
                    Type[] typesInAssembly = a.GetTypes();
						
                    foreach(Type type in typesInAssembly) 
                    {
                        // if we found it - return 
                        if (type.FullName == name)
                            return type;
                    }
                } catch {}
            }

            // no type found...
            return null;
        }

		public static Type[] GetTypesByInterface(string interface_name)
		{
			AppDomain ad = AppDomain.CurrentDomain;

			Assembly[] assemblies = ad.GetAssemblies();
			ArrayList coll = new ArrayList();

			foreach(Assembly a in assemblies)
			{
				try
                {
					Type[] typesInAssembly = a.GetTypes();
						
					foreach(Type t in typesInAssembly)
					{
                        // Matches by interface name with case ignored. A simple or full name can
                        // be passed.
                        Type i = t.GetInterface(interface_name, true);
						if (i != null)
						{
                            coll.Add(t);
						}
					}
				} catch(Exception e) {
                    // Unlike the other scans, assemblies that fail here are logged rather than
                    // skipped silently.
                    LogMan.LogError(e.Message);
                }
			}
			return (Type[])coll.ToArray(typeof(Type));
		}

		public static Type[] GetTypesByBaseClass(string base_class_name)
		{
			// GetTypeByName also searches every loaded assembly, plugins included. A name it
			// cannot resolve gives null, and the IsSubclassOf check then throws in the catch
			// below, so the result is an empty array.
			Type t = GetTypeByName(base_class_name);
			return GetTypesByBaseClass(t);
		}

		public static Type[] GetTypesByBaseClass(Type base_type)
		{
			AppDomain ad = AppDomain.CurrentDomain;

			Assembly[] assemblies = ad.GetAssemblies();
			ArrayList coll = new ArrayList();

			foreach(Assembly a in assemblies)
			{
				try 
                {
					Type[] typesInAssembly = a.GetTypes();
						
					foreach(Type t in typesInAssembly)
					{
                        // Abstract subclasses are included here, unlike in GetTypes.
                        if (t.IsSubclassOf(base_type))
                        {
                            coll.Add(t);
                        }
					}
				} catch {}
			}
			return (Type[])coll.ToArray(typeof(Type));
		}

        public static Type GetFullyQualifiedType(string assemblyName, string typeName)
        {
            // Builds a name like "Namespace.Class, AssemblyName"; returns null instead of throwing
            // when the type is not found.
            return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName),false,true); // ignore case!
        }

        public static Object CreateInstance(string fullTypeName, params Object[] args)
        {
            // An unknown name yields null rather than an exception, through the null check below.
            return CreateInstance(PluginManager.GetTypeByName(fullTypeName), args);
        }

        public static Object CreateInstance(Type t, params Object[] args)
        {
            if (t == null)
                return null;

            // args must match a public constructor, otherwise Activator throws.
            return Activator.CreateInstance(t, args);
        }

        #endregion
    }

    #region Utility classes

    /// <summary>
    /// Utility class for reflection helpers.
    /// </summary>
    public class ReflectionTools
    {
        /// <summary>
        /// Utility Function that returns the first attribute of the given type
        /// found on a member, or null if there is none.
        /// </summary>
        /// <param name="mi">Type typeof() for an object</param>
        /// <param name="attribType">type of the attribute</param>
        /// <param name="inherit">whether to search the inheritance chain</param>
        /// <returns></returns>
        public static object GetAttribute(MemberInfo mi, Type attribType, bool inherit)
        {
            object[] atts = mi.GetCustomAttributes(attribType,inherit);
            if (atts == null || atts.Length == 0)
                return null;

            // Only the first match is returned; the order of GetCustomAttributes results is not
            // defined.
            return atts[0];
        }
    }
    #endregion
}
