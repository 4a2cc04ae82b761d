using System.Collections;
using ixneVio.Api;
using ixneVio.Data;

namespace ixneVio.ImportExport
{
	/// <summary>
	/// Serialize object for vardef
	/// </summary>
	public class ExternalVarDef : IMapObjectRoot, IMapObjectItem
	{
		/// <summary>
		/// Root object for variable exports. The attribute gives the mapper the element type.
		/// </summary>
		[MapListType(typeof(VarDefDump))]
		public ArrayList VarDefListe;
	}

	/// <summary>
	/// Serialize object for an vardef entry
	/// </summary>
	public class VarDefDump : IMapObjectItem 
	{
		public string Name;
		public VariableDefinition.VarType VarType;
		public string Description;
		public string DefaultValue;
		public bool IsSystemLocationBindable;
		public bool IsTradingPartnerLocationBindable;
		/// <summary>
		/// The lookup provider is referenced by name, so it must match a value provider known on
		/// the target.
		/// </summary>
		public string LookupTableValueProvider;
	}
}
