/*
 * Loads a database adapter assembly by name and creates its connection object. Create checks the
 * name and then runs two steps. LoadAssembly first tries a DLL of that name beside this assembly,
 * then falls back to a load by a long name built from this assembly's version, culture and key.
 * CreateConnectionObject takes the connection type from an assembly attribute or by scanning for a
 * single IConnection class, then instantiates it. Failures are traced through the startup switch
 * and end in the Quavito exception type, which the alias makes the Exception used throughout.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

using Quavito.Eva.Core.Persistence.Common;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Quavito.Reflection;
using Quavito.Services.Exceptions;
using Quavito.Services.Tracing;

using Exception = Quavito.Services.Exceptions.Exception;

namespace Quavito.Eva.Core.Persistence {
    /// <summary>
    /// Static-only holder; the private constructor prevents instances.
    /// </summary>
    public sealed class DbAdapterFactory {
        private DbAdapterFactory() {}

        /// <summary>
        /// Creates the connection of the named database adapter.
        /// </summary>
        /// <param name="adapterName">Name of the adapter.</param>
        public static IConnection Create(string adapterName) {
            IConnection connection = null;
            // Null and empty names are rejected before any loading, but whitespace-only names
            // pass.
            if (adapterName == null || adapterName == string.Empty) {
                throw new ArgumentException("Expected valid adapter name", "adapterName");
            }
            using (new ScopeTrace(GomaTrace.StartupSwitch.TraceVerbose, "Persistence.DbAdapterFactory.Create")) {
                Assembly assembly = LoadAssembly(adapterName);
                connection = CreateConnectionObject(assembly);
            }
            return connection;
        }

        private static Assembly LoadAssembly(string adapterName) {
            AssemblyName localAssemblyName = typeof (DbAdapterFactory).Assembly.GetName();
            Assembly assembly = null;
            // Keeps the last caught error so the final exception can carry it as the inner cause.
            Exception ex = null;
            try {
                String file = typeof (DbAdapterFactory).Assembly.Location;
                String path = Path.GetDirectoryName(file);
                // For example, with this assembly in directory D and the name SqlAdapter, the
                // probe file is SqlAdapter.dll inside D.
                String newFile = (path) + Path.DirectorySeparatorChar + adapterName + ".dll";

                // A missing file is not an error here; it only leads to the fallback load below.
                if (File.Exists(newFile)) {
                    if (GomaTrace.StartupSwitch.TraceInfo) {
                        GomaTrace.WriteLine("Try to load assembly: " + newFile);
                    }
                    assembly = Assembly.LoadFile(newFile);
                } else {
                    if (GomaTrace.StartupSwitch.TraceInfo) {
                        GomaTrace.WriteLine("The following file does not exists: " + newFile);
                    }
                }
            } catch (Exception e) {
                // Only the aliased exception type is caught. The error is recorded and the
                // fallback still runs.
                ex = e;
                if (GomaTrace.StartupSwitch.TraceError) {
                    GomaTrace.WriteLine("Error during load adapter: " + (adapterName));
                    GomaTrace.WriteLine((e).ToString());
                }
            }


            String adapterNameLong = adapterName;
            if (null == assembly) {
                adapterNameLong = (adapterName);
                adapterNameLong = adapterNameLong + ", Version=" + (localAssemblyName.Version.Major).ToString(CultureInfo.CurrentCulture);
                adapterNameLong = adapterNameLong + "." + (localAssemblyName.Version.Minor).ToString(CultureInfo.CurrentCulture);
                adapterNameLong = adapterNameLong + "." + (localAssemblyName.Version.Build).ToString(CultureInfo.CurrentCulture);
                adapterNameLong = adapterNameLong + "." + (localAssemblyName.Version.Revision).ToString(CultureInfo.CurrentCulture);

                // The tail of this assembly's full name, from just before "Culture=", is appended,
                // so the adapter is looked up with the same culture and public key token.
                string fullName = localAssemblyName.FullName;
                int indx = fullName.IndexOf("Culture=");
                fullName = fullName.Substring(indx-1);
                adapterNameLong =(adapterNameLong) + ", " + (fullName);

                if (GomaTrace.StartupSwitch.TraceInfo) {
                    GomaTrace.WriteLine("Try to load assembly: " + (adapterNameLong));
                }
                try {
                    // LoadWithPartialName searches by this long name and returns null when nothing
                    // is found, which the check below handles.
                    assembly = Assembly.LoadWithPartialName(adapterNameLong);
                } catch (Exception e) {
                    ex = e;
                    if (GomaTrace.TraceSwitch.TraceError) {
                        GomaTrace.WriteLine("Error during load adapter: " + (adapterNameLong));
                        GomaTrace.WriteLine((e).ToString());
                    }
                }
            }

            // Reached with no assembly when both attempts failed. The last recorded error, if any,
            // becomes the inner exception.
            if (null == assembly) {
                throw new Exception("Could not load adapter '" + adapterNameLong + "'", ex);
            }

            return assembly;
        }

        private static IConnection CreateConnectionObject(Assembly assembly) {
            IConnection connection = null;

            using (new ScopeTrace(GomaTrace.StartupSwitch.TraceVerbose, "Persistence.DbAdapterFactory.CreateConnectionObject")) {
                if (GomaTrace.StartupSwitch.TraceInfo) {
                    GomaTrace.WriteLine("Try to create object of IConnection in the loaded assembly.");
                }

                IConnection result = null;
                Exception exception = null;

                // A single ConnectionTypeAttribute on the assembly names the type directly; zero
                // or several such attributes lead to scanning instead.
                object[] attributes = assembly.GetCustomAttributes(typeof(ConnectionTypeAttribute), false);

                Type connectionType = null;
                if(attributes.Length == 1){
                    ConnectionTypeAttribute attribute = (ConnectionTypeAttribute)attributes[0];
                    connectionType = attribute.Type;
                }else {
                    AssemblyReflector reflector = new AssemblyReflector(assembly);

                    // The scan must find exactly one class implementing IConnection, otherwise
                    // loading fails.
                    Type[] connectionTypes = reflector.GetClassesOfType(typeof(IConnection));
                    if (connectionTypes.Length == 0) {
                        throw new Exception("Could not find a type of IConnection in assembly '" + assembly.FullName + "'");
                    }
                    if (connectionTypes.Length > 1) {
                        throw new Exception("Find more than one type of IConnection in assembly '" + assembly.FullName + "', expect to find only one type of this interface.");
                    }

                    connectionType = connectionTypes[0];
                }

                
                try {                    
                    // Creates the type by its full name through its default constructor. A result
                    // that does not implement IConnection becomes null through the cast.
                    result = assembly.CreateInstance(connectionType.FullName) as IConnection;
                }
                catch (Exception e) {
                    result = null;
                    exception = e;
                }

                // Null means creation failed or the cast did not apply. A caught error is attached
                // as the inner exception; otherwise a system exception is thrown.
                if (null == result) {
                    String assemblyVersion = assembly.GetName().Version.ToString();
                    String msg = "Could not create object of type '" + (connectionType.FullName) + "' in '" + (assembly.GetName()) + "' (" +
                                 (assembly.GetName()) + " Version: " + (assemblyVersion) +")";
                    if (null != exception) {
                        throw new Exception(msg, exception);
                    } else {
                        throw new Exception(ExceptionType.SYSTEM, msg);
                    }
                }

                connection = result;
            }
            return connection;
        }
    }
}
