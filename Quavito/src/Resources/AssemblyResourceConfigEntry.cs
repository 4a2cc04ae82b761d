using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Xml;

namespace Quavito.Resources
{
	/**
	 * AssemblyResourceConfigEntry
	 */
	public class AssemblyResourceConfigEntry : AbstractResourceConfigEntry
	{
		private string _resourceAssemblyName = "";
		private Assembly _resourceAssembly = null;
		private Hashtable _resourceManager = new Hashtable();
		private ArrayList _cultureConfigs = new ArrayList();
		
		/**
		 * constructor
		 */
		public AssemblyResourceConfigEntry(XmlNode tag)
		{
			// Only the "assembly" and "resourceassembly" attributes are accepted. Any other
			// attribute aborts the configuration with an XmlException.
			foreach (XmlAttribute attribute in tag.Attributes)
			{
				switch(attribute.Name)
				{
					case ResourceConstants.cAssemblyResourceAssemblyAttr:
						AssemblyFilter = attribute.Value;
						break;
					case ResourceConstants.cAssemblyResourceResAssemblyAttr:
						_resourceAssemblyName = attribute.Value;
						break;
					default:
						throw new XmlException("Unexpected attribute \""+attribute.Name+"\"in tag \""+tag.Name+"\"");
				}
			}
			
			// Both attributes are required. An empty value is treated the same as a missing one.
			if (AssemblyFilter.Length == 0)
			{
				throw new XmlException("missing attribute \"assembly\"");
			}
			if (_resourceAssemblyName.Length == 0)
			{
				throw new XmlException("missing attribute \"resourceassembly\"");
			}
			
			ReadCultures( tag );
		}
		
		/**
		 * Name of the resource assemly
		 */
		public string ResourceAssemblyName 
		{ 
			get 
			{ 
				return _resourceAssemblyName; 
			} 
		}
		
		/**
		 * the real resource assembly
		 */
		public Assembly ResourceAssembly
		{
			// The assembly is loaded on first access and then kept. If loading yields null, it is
			// attempted again on the next access.
			get
			{
				// get the resource assembly 
				if( _resourceAssembly == null )
				{
					// create!
					LoadAssembly();
				}

				return _resourceAssembly;
			}
		}
		
		/**
		 * @see Quavito.Resources.IResourceConfigEntry
		 */
		public override System.Resources.ResourceManager GetResourceManager( CultureInfo culture )
		{
			// default culture resource manager
			ResourceManager result = null;
			
			// A cached null manager is returned as null here, because the key exists even though
			// its value is null.
			if (_resourceManager.ContainsKey(culture.Name))
			{
				result = _resourceManager[culture.Name] as ResourceManager;
			}
			else
			{
				// now create a resource manager for that culture
				result = CreateResourceManager( culture );
			}
		
			return result;
		}
		
		//-----------------------------------------------------
		
		private ResourceManager CreateResourceManager( CultureInfo culture )
		{
			// default culture resource manager
			ResourceManager result = null;
			
			ResourceManager twoLetterISO = null;
			ResourceManager invariant = null;
			// Culture resolution order is exact name, then two-letter language, then invariant,
			// then the assembly's simple name. For "de-AT", an entry "de-AT" wins, otherwise "de",
			// otherwise "".
			if (_resourceManager.ContainsKey(culture.Name))
			{
				result = _resourceManager[culture.Name] as ResourceManager;
			}
			else
			{
				//first try, search for the culture name
				foreach(ResourceCulture ci in _cultureConfigs)
				{
					// The first exact match ends the search. For the fallbacks only the first
					// matching entry is kept.
					if (ci.Culture == culture.Name)
					{
						result = new ResourceManager( ci.BaseName, ResourceAssembly );
						break;
					}
					else if (twoLetterISO == null && ci.Culture == culture.TwoLetterISOLanguageName)
					{
						twoLetterISO = new ResourceManager(ci.BaseName, ResourceAssembly);
					}
					else if (invariant == null && ci.Culture == CultureInfo.InvariantCulture.Name)
					{
						invariant = new ResourceManager(ci.BaseName, ResourceAssembly);
					}
				}
				
				if (result == null)
				{
					result = twoLetterISO; //if twoLetterISO is null, result is null, too.
					if (result == null)
						result = invariant;
				
					//last try: use the simple name of the resource
					//assembly as base name.
					if (result == null && invariant == null)
					{
						string baseName = ResourceAssembly.FullName;
						// The full name is "Name, Version=..., ...". Cutting at the first comma
						// leaves the simple name, which becomes the base name.
						baseName = baseName.Substring(0, baseName.IndexOf(","));
						
						result = new ResourceManager( baseName, ResourceAssembly );
					}
				}
				
				//associate search result for culture with
				//the culture. This allows us a fast search
				//next time a manager for the same culture is
				//needed.
				_resourceManager[culture.Name] = result;
			}
			
			return result;
		}
		
		private void ReadCultures(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				// Child nodes with other names, including comments and whitespace, are ignored.
				if (child.Name == ResourceConstants.cCultureNode)
				{
					AddCulture(new ResourceCulture(child));
				}
			}
		}
				
		private void AddCulture(ResourceCulture resculture)
		{
			_cultureConfigs.Add(resculture);
		}
		
		
		/**
		 * load the assembly
		 */
		private void LoadAssembly()
		{
			_resourceAssembly = Assembly.LoadWithPartialName( _resourceAssemblyName );
		}
	}
}
