using System.Collections;
using ixneVio.Api;

namespace ixneVio.ImportExport
{
	/// <summary>
	/// Serialize objects for valueproviders
	/// </summary>
	public class ExternalValueProvider : IMapObjectRoot, IMapObjectItem
	{
		/// <summary>
		/// This is both the root and an item, so it can be serialized on its own. The attribute
		/// tells the mapper that each element is a ValueProviderDump.
		/// </summary>
		[MapListType(typeof(ValueProviderDump))]
		public ArrayList ValueProviderListe;
	}

	/// <summary>
	/// Serialize object for valuprovider
	/// </summary>
	public class ValueProviderDump : IMapObjectItem 
	{
		public string Name; 
		public string BackendLookupProviderTypeName;
		public string BackendLookupProviderRefrenceName;

		/// <summary>
		/// The entries are nested per provider. The mapper needs the element type to rebuild them.
		/// </summary>
		[MapListType(typeof(ValueProviderEntryDump))]
		public ArrayList ValueProviderEntryListe;
	}

	/// <summary>
	/// Serialize valueprovider entries
	/// </summary>
	public class ValueProviderEntryDump : IMapObjectItem 
	{
		public string Val;
		public string Description;
		/// <summary>
		/// The owning provider is repeated by name in each entry.
		/// </summary>
		public string ValueProviderName;
	}
}
