namespace Quavito.Resources
{
	/// <summary>
	/// internal constants in location services
	/// </summary>
	internal class ResourceConstants
	{
		/// <summary>
		/// root resource tag
		/// </summary>
		public const string cResourceTag = "resources";

		/// <summary>
		/// configuration tag
		/// </summary>
		public const string cConfiguration = "configuration";

		//---------------------------------
		// <assemblyresources> tag and attributes

		/// <summary>
		/// assembly resource tag
		/// </summary>
		public const string cAssemblyResourceTag = "assemblyresource";

		/// <summary>
		/// assembly attribute used to match assemblies
		/// </summary>
		public const string cAssemblyResourceAssemblyAttr = "assembly";

		/// <summary>
		/// resourceassembly attribute used to find the resource assembly
		/// </summary>
		public const string cAssemblyResourceResAssemblyAttr = "resourceassembly";

		/// <summary>
		/// child tag of assemblyresource capturing culture information
		/// </summary>
		public const string cCultureNode = "culture";

		/// <summary>
		/// attribute value of the two-letter ISO country and country code
		/// </summary>
		public const string cCultureIsoAttr = "iso";

		/// <summary>
		/// attribute with the basename of the resource class
		/// </summary>
		public const string cCultureBaseNameAttr = "basename";

		//---------------------------------
		// <fileresource> tag and attributes

		/// <summary>
		/// tagname of the tag providing a simple, file based resource manager.
		/// </summary>
		public const string cFileResourceTag = "fileresource";
		
		/// <summary>
		/// attribute containing the string to match the assembly name against 
		/// </summary>
		public const string cFileResourceAssemblyAttr = "assembly";

		/// <summary>
		/// attribute containing the resource path: This is a directory where 
		/// the resource files are stored.
		/// </summary>
		public const string cFileResourcePathAttr = "resourcepath";
	}
}
