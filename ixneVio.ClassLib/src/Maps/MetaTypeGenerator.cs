/*
 * Builds runtime types with Reflection.Emit from MapObjectMeta descriptions into a dynamic
 * assembly that can be saved to disk. GenerateType defines the root class, and
 * GenerateTypeAndField turns each meta item into a public field. For items with sub items, it
 * first builds the nested class through GenerateSubType, which recurses the same way, and
 * GenerateAttributes then attaches custom attributes matching the item's flags. Every created type
 * is recorded in _BuiltTypes, and ResolveTypeName searches that list, so a base type or shared sub
 * type is reused only if this instance generated it earlier.
 */
namespace ixneVio.ClassLib.Maps
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Reflection;
	using System.Reflection.Emit;

	using ixneVio.Api;
	using ixneVio.Api.Segments;
	using ixneVio.BaseLib;

	public class MetaTypeGenerator
	{
		AssemblyBuilder	_BuildAssembly   = null;
		ModuleBuilder	_BuildModule     = null;
		ArrayList       _BuiltMetaObjects= new ArrayList();
		ArrayList		_BuiltTypes		 = new ArrayList();

		MetaTypeGenerator()
		{
		}

		public MetaTypeGenerator(AssemblyBuilder ab, ModuleBuilder mb)
		{
			_BuildAssembly	= ab;
			_BuildModule	= mb;
		}

		public
		MetaTypeGenerator(string assemblyNameString, string AssemblyPath)
			: this(assemblyNameString, AssemblyPath, "1.0")
		{
		}

		/// <summary>
		/// Creates a RunAndSave dynamic assembly in the current domain, with a module named after
		/// it plus ".dll" that emits symbol information. A key file, when given, is read as a
		/// strong name key pair, the directory path is made absolute first, and the version string
		/// must parse as a System.Version, such as "1.0".
		/// </summary>
		public
		MetaTypeGenerator(string assemblyNameString, string AssemblyPath, string version, string keyFileName)
		{
			AppDomain	domain		   = System.Threading.Thread.GetDomain();
			AssemblyName assemblyName  = new AssemblyName();
			assemblyName.Name			= assemblyNameString;
			assemblyName.Version		= new System.Version(version);
			// write strong name
			if(keyFileName!=null && keyFileName!=String.Empty)
			{
				assemblyName.HashAlgorithm = System.Configuration.Assemblies.AssemblyHashAlgorithm.SHA1;
				assemblyName.Flags = AssemblyNameFlags.PublicKey;
				assemblyName.KeyPair = new StrongNameKeyPair(System.IO.File.Open (keyFileName,System.IO.FileMode.Open,System.IO.FileAccess.Read));
			}

			if (AssemblyPath != null && AssemblyPath.Length>0)
			{	System.IO.DirectoryInfo	di = new System.IO.DirectoryInfo(AssemblyPath);
				AssemblyPath = di.FullName;
			}

			AssemblyBuilder	dasm	= domain.DefineDynamicAssembly (assemblyName, AssemblyBuilderAccess.RunAndSave, AssemblyPath);
			dasm.DefineVersionInfoResource("ixneVio", assemblyName.Version.ToString(), "Galdevik GmbH", "Galdevik GmbH", string.Empty);
			_BuildAssembly	= dasm;
			ModuleBuilder	mod			= dasm.DefineDynamicModule (assemblyNameString, assemblyNameString+".dll", true);
			_BuildModule	= mod;

		}

		public
		MetaTypeGenerator(string assemblyNameString, string AssemblyPath, string version)
			: this(assemblyNameString, AssemblyPath, version, null)
		{
		}

		public void Save(string filename)
		{	_BuildAssembly.Save (filename);
		}

		/// <summary>
		/// Joins namespace and type name with one dot: ("A.B", "C") and ("A.B.", "C") both give
		/// "A.B.C", and an empty namespace gives ".C".
		/// </summary>
		public string MkTypeName(string ns, string tn)
		{	string	tstr	= ns;
			if (!tstr.EndsWith("."))
				tstr	+= ".";
			tstr		+= tn;
			return tstr;
		}

		public Type GenerateType(MapObjectMeta mom, bool dummy_class)
		{
			TypeBuilder	tb	= null;
			// A dummy class is non-public, derives from object and ignores any configured base
			// type; otherwise the base is MapObjectRoot unless SubTypeBaseName resolves, first
			// among built types and then through PluginManager.
			if (dummy_class)
			{
				tb	= _BuildModule.DefineType (MkTypeName(mom.NameSpace, mom.Name),
											   TypeAttributes.NotPublic,
											   typeof(object));
			}
			else
			{
				Type	baseType	= typeof(MapObjectRoot);
				if (mom.Root.SubTypeBaseName!=null && mom.Root.SubTypeBaseName.Length>0)
				{	Type	bt	= ResolveTypeName(mom.Root.SubTypeBaseName, mom.NameSpace);
					if (bt==null)
						bt	= PluginManager.GetTypeByName (mom.Root.SubTypeBaseName);
					if (bt!=null)
						baseType= bt;
				}

				tb	= _BuildModule.DefineType (MkTypeName(mom.NameSpace, mom.Name),
											   TypeAttributes.Public,
											   baseType);
			}
			foreach (MetaItem mi in mom.Root.Items)
				GenerateTypeAndField (mi, tb);

			_BuiltMetaObjects.Add (mom);
			// CreateType finishes the type, so no members can be added to it after this point.
			return RegisterAndCreate (tb);
		}

		internal Type RegisterAndCreate (TypeBuilder tb)
		{	Type	ct	= tb.CreateType();
			_BuiltTypes.Add (ct);
			return ct;
		}

		internal Type ResolveTypeName (string name, string default_ns)
		{	Type	secmatch	= null;
			foreach (Type t in _BuiltTypes)
			{	if (t.FullName == name)
					return t;

				if (t.FullName == MkTypeName(default_ns, name))
					secmatch	= t;
			}

			if (secmatch == null)
			{	if (name=="ixneVio.Api.Segments.UNH" ||
					name=="ixneVio.Api.Segments.UNB" ||
					name=="ixneVio.Api.Segments.UNS" ||
					name=="ixneVio.Api.Segments.UNT")
					secmatch	= PluginManager.GetTypeByName(name);
			}
			return secmatch;
		}

		public Type GenerateSubType(MetaItem mi)
		{	string		tn	= mi.SubTypeName;
			if (tn==null || tn.Length==0)
				tn	= mi.Name;

			mi.SubTypeName= tn;
			Type	ctype	= ResolveTypeName(mi.SubTypeName, mi.MOMeta.NameSpace);
			// A type already built under that name is returned as it is, so items sharing a sub
			// type name share one class and the later items' sub items are not used.
			if (ctype != null)
				return ctype;

			Type	baseType	= typeof(MapObjectItem);
			if (mi.SubTypeBaseName!=null && mi.SubTypeBaseName.Length>0)
			{	Type	bt	= ResolveTypeName(mi.SubTypeBaseName, mi.MOMeta.NameSpace);
				if (bt==null)
					bt	= PluginManager.GetTypeByName (mi.SubTypeBaseName);
				if (bt!=null)
					baseType= bt;
			}
			TypeBuilder	tb	= _BuildModule.DefineType (MkTypeName(mi.MOMeta.NameSpace, mi.SubTypeName),
														   TypeAttributes.Public,
														   baseType);
			foreach (MetaItem subI in mi.SubItems)
				GenerateTypeAndField(subI, tb);

			return RegisterAndCreate (tb);
		}

		public void GenerateTypeAndField(MetaItem mi, TypeBuilder tb)
		{
			FieldBuilder	fb	= null;

			if (mi.HasSubItems)
			{	Type	subT	= GenerateSubType(mi);
				mi.SubType		= subT;

				// List fields are typed ArrayList; their element type is carried only by
				// MapListType.
				if (mi.IsList)
					fb	= tb.DefineField (mi.Name,
										  typeof(ArrayList),
										  FieldAttributes.Public);
				else
					fb	= tb.DefineField (mi.Name,
										  subT,
										  FieldAttributes.Public);
			}
			else
				fb	= tb.DefineField (mi.Name,
									  mi.DataType,
									  FieldAttributes.Public);

			if (fb == null)
				throw new Exception(mi.Name + " cannot be defined");

			GenerateAttributes (mi, fb);
		}

		public void GenerateAttributes(MetaItem mi, FieldBuilder fb)
		{
			if (mi.Ignore)
				ApplyAttribute (fb, typeof(MapIgnoreAttribute));

			if (mi.Trigger)
				ApplyAttribute (fb, typeof(MapTriggerAttribute));

			if (mi.MinOccurs != -1)
				ApplyAttribute (fb, typeof(MapMinOccursAttribute), mi.MinOccurs);

			if (mi.MaxOccurs != -1)
				ApplyAttribute (fb, typeof(MapMaxOccursAttribute), mi.MaxOccurs);

			if (mi.IsList)
				ApplyAttribute (fb, typeof(MapListTypeAttribute), mi.SubType);

			if (mi.Description !=null && mi.Description.Length>0)
				ApplyAttribute (fb, typeof(DescriptionAttribute), mi.Description);

			if (mi.SizeAttribute != null)
				ApplyAttribute (fb, typeof(MapSizeAttribute), mi.SizeAttribute.Size, mi.SizeAttribute.Overflow);

			if (mi.IsInterchangeRecord)
				ApplyAttribute (fb, typeof(MapInterchangeRecordAttribute), true);

			if (mi.ExternalName !=null)
				ApplyAttribute (fb, typeof(MapExternalNameAttribute), mi.ExternalName);

			if (mi.XmlHandling != MapXmlHandlingAttribute.HandlingType.Normal)
				ApplyAttribute (fb, typeof(MapXmlHandlingAttribute), mi.XmlHandling);
		}


		protected void ApplyAttribute(FieldBuilder fb,Type at, params object[] args)
		{	Type[]	argT	= new Type[args.Length];
			for (int i=0; i<args.Length; i++)
				argT[i]	= args[i].GetType();
			ConstructorInfo  ci = at.GetConstructor(argT);
			CustomAttributeBuilder	cb	= new CustomAttributeBuilder(ci, args);
			fb.SetCustomAttribute(cb);
		}
	}
}
