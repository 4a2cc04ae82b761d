using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Resources;
using System.Globalization;

namespace Quavito.Resources
{
	/// <summary>
	/// Configuration entry provides information, where to load 
	/// special resources from (eg. assembly resource manager).
	/// </summary>
	public abstract class AbstractResourceConfigEntry : IResourceConfigEntry
	{
		// pattern to match the assemblyName to see if
		// this ResourceConfigEntry matches that asssembly
		private string _assemblyFilter = "";
		/// <summary>
		/// Built lazily from _assemblyFilter and set back to null whenever the filter changes.
		/// </summary>
		private Regex _regExp = null;

		#region Abstract methods

		/// <summary>
		/// Access to the resource manager. Each implementation should 
		/// manage a hashtable of culture and resource managers
		/// </summary>
		/// <param name="culture">current culture</param>
		/// <returns>an appropriate resource manager for the given culture</returns>
		/// <seealso cref="Quavito.Resources.IResourceConfigEntry.GetResourceManager"/>
		public abstract System.Resources.ResourceManager GetResourceManager(CultureInfo culture);

		#endregion
	
		#region Public methods

		/// <summary>
		/// decide, if this resource manager should be used for the current request
		/// </summary>
		/// <param name="assemblyName">Full name of the current assembly</param>
		/// <returns>true iff this resource manager should be used</returns>
		/// <seealso cref="Quavito.Resources.IResourceConfigEntry.Match(string)"/>
		public bool Match(string assemblyName)
		{
			// Matching is case-sensitive and applies to the full assembly name, including version
			// and culture parts.
			Match match = Regexp.Match(assemblyName);
			return match.Success;
		}

		/// <summary>
		/// decide, if this resource manager should be used for the current request
		/// </summary>
		/// <param name="assembly">Full name of the current assembly</param>
		/// <returns>true iff this resource manager should be used</returns>
		/// <seealso cref="Quavito.Resources.IResourceConfigEntry.Match(Assembly)"/>
		public virtual bool Match(Assembly assembly)
		{
			return Match(assembly.FullName);
		}
			
		#endregion
		
		#region Protected methods

		/// <summary>
		/// sets a new assembly filter to this configuration object.
		/// </summary>
		protected string AssemblyFilter
		{ 
			set 
			{ 
				// Resetting the cached regex forces a rebuild on the next match, so the filter and
				// the regex stay in step.
				if(_assemblyFilter != value)
					_regExp = null;
				
				_assemblyFilter = value; 
			}
			get { return _assemblyFilter; }
		}
		
		#endregion
		
		#region Private methods

		/// <summary>
		/// internal build method
		/// </summary>
		private Regex Regexp
		{
			get
			{        
				if(_regExp == null)
					BuildRegExp();
					
				return _regExp;
			}
		}

		/// <summary>
		/// internal build method
		/// </summary>
		private void BuildRegExp()
		{
			// Dots are escaped before the wildcards are expanded, so that the dots inserted for
			// "*" and "+" are not escaped.
			string regExp = _assemblyFilter;
			// make a regular expression out of the file Name
			regExp = regExp.Replace(".","\\.");
			// The wildcard "*" matches zero or more characters and "+" matches one or more. For
			// example, "Quavito.*" becomes "^Quavito\..*$".
			regExp = regExp.Replace("*",".*");
			// this replacement is used for assembly filenames like System.Drawing.dll, System.VB.dll, etc
			regExp = regExp.Replace("+",".+");
			// add begin and end anchors
			_regExp = new Regex("^"+ regExp +"$");
		}
		#endregion
	}
}
