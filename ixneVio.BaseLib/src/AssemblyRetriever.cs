using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// Finds assembly files in extra search paths that are not part of the AppDomain's probing
	/// paths. PluginManager asks it when an assembly cannot be resolved otherwise.
	/// </summary>
	public class AssemblyRetriever
	{
		private ArrayList _searchPaths = new ArrayList();

		public AssemblyRetriever()
		{
		}

		/// <summary>
		/// Adds the ';'-separated paths; null, empty entries and missing directories are skipped.
		/// </summary>
		public void AddSeatchPaths(string paths)
		{
			if (paths == null)
				return;
			foreach (string path in paths.Split(';'))
			{
				if (path.Trim().Length > 0 && Directory.Exists(path.Trim()))
					_searchPaths.Add(Path.GetFullPath(path.Trim()));
			}
		}

		/// <summary>
		/// Returns the full path of the file named after the assembly (.dll or .exe) whose
		/// assembly name matches fullName, or null. A fullName without version matches any
		/// version.
		/// </summary>
		public string FindAssembly(string fullName)
		{
			AssemblyName wanted = new AssemblyName(fullName);
			foreach (string path in _searchPaths)
			{
				foreach (string ext in new string[] { ".dll", ".exe" })
				{
					string file = Path.Combine(path, wanted.Name + ext);
					if (!File.Exists(file))
						continue;
					AssemblyName found = AssemblyName.GetAssemblyName(file);
					if (wanted.Version == null || found.FullName == wanted.FullName)
						return file;
				}
			}
			return null;
		}
	}
}
