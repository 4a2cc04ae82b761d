/*
 * Persisted description of an object reader owned by a TypeRepository. It stores a display name, a
 * character-encoding label and the type name of a separately stored reader configuration.
 * Properties read and write named slots in _data, and the attributes map those slots to columns
 * and managed fields. Initialize creates the configuration and links it both ways, and the
 * ReaderConfig getter later finds it again by querying the recorded type. GetEncoding turns the
 * label into a System.Text.Encoding, and Delete removes the configuration before the reader.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Goma;
using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using System.Text;

namespace ixneVio.Data
{
/// <summary>
/// This class describes a concrete type of object reader
/// </summary>
[Table("CoreObjectReader", typeof(CoreObjectReader))]
[PersistentClass("CoreObjectReader", typeof(Quavito.Goma.InstanceTable))]
[Resource("SingleIcon", Quavito.Eva.ResourceType.Image, "CoreObjectReaderSingleIcon")]
[ManagedClass(Application = typeof (Application))]
[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
public class CoreObjectReader
{
	/// <summary>
	/// Holds every persisted value; each property casts whatever is stored under its field name.
	/// </summary>
	[DataField]
	private IData _data;

	#region Properties
	[Column("Oid", Oid=true, Mandatory=true)]
	[PersistentField("Oid")]
	[ManagedField(Mandatory=true)]
	private Guid Oid
	{
		get { return (Guid) _data["Oid"]; }
		set { _data["Oid"] = value; }
	}


	public Application Application
	{
		get { return (Application) _data.Application; }
	}
	[Reference("CoreObjectReaderObjectReaderTypeRepositoryRepository", typeof(TypeRepository), Part=true)] 
	[Column("Repository_oid", Mandatory=true)]
	[PersistentField("Repository")]
	[ManagedField(Mandatory=true)]
	[Relationship(typeof(TypeRepository), Reference=true, Part=true, PairField="ObjectReader")]
	public TypeRepository Repository
	{
		get { return (TypeRepository) _data["Repository"]; }
		set	{ _data["Repository"] = value; }
	}
	[ValueSet("GetValidEncodings", ImplicitValidation=false)]
	[Column("CharacterEncoding")]
	[PersistentField("CharacterEncoding")]
	[ManagedField(Default="ascii")]
	[VisibilityContext("Default", 2)]
	public string CharacterEncoding
	{
		get { return (string) _data["CharacterEncoding"]; }
		set { _data["CharacterEncoding"] = value; }
	}

	/// <summary>
	/// Builds a new set on each call. The last label puts a code page number before its
	/// description, and GetEncoding handles it by reading only the number.
	/// </summary>
	public Quavito.Collections.IReadSet GetValidEncodings()
	{
		Quavito.Collections.Set results = new Quavito.Collections.Set();

		results.Insert("ascii");
		results.Insert("utf-7");
		results.Insert("utf-8");
		results.Insert("windows-1252");
		results.Insert("utf-16");
		results.Insert("10000 - MAC Roman");

		return results;
	}
	/// <summary>
	/// Null or empty labels give null. Only the text before the first space counts: "10000 - MAC
	/// Roman" yields "10000", which starts with a digit and is looked up as code page 10000, while
	/// "utf-8" is looked up by name.
	/// </summary>
	public System.Text.Encoding GetEncoding()
	{
		if(CharacterEncoding == null || CharacterEncoding == string.Empty)
			return null;
		string[] info = CharacterEncoding.Split(' ');
		if(info.Length == 0)
			return null;
		string enc = info[0];
		int x = 0;
		if(enc != null && enc.Length > 0 && Char.IsDigit(enc[0]))
		{
			// A failed parse or code page lookup is swallowed, and the same token is then tried as
			// a name below, where a failure is not caught.
			try
			{
				x = Int32.Parse(enc);
				return System.Text.Encoding.GetEncoding(x);
			}
			catch
			{
			}
		}
		return System.Text.Encoding.GetEncoding(enc);
	}
	
	[Column("Name")]
	[PersistentField("Name")]
	[ManagedField()]
	[VisibilityContext("Default", 1)]
	public string Name
	{
		get { return (string) _data["Name"]; }
		set { _data["Name"] = value; }
	}


	[PersistentField("ReaderConfigTypeName")]
	[Column("ReaderConfigTypeName", Mandatory=true)]
	[ManagedField(Mandatory=true)]
	[VisibilityContext("Default", 3)]
	public string ReaderConfigTypeName
	{
		get { return (string) _data["ReaderConfigTypeName"]; }
		set { _data["ReaderConfigTypeName"] = value; }
	}
	[ManagedField(ProxyField=true)]
	public Type ReaderConfigSystemType
	{
		get { return Type.GetType(ReaderConfigTypeName); }
	}
	[ManagedField()]
	[Relationship(typeof (IReaderConfig), Reference=true, PairField="CoreObjectReader")]
	public IReaderConfig ReaderConfig
	{
		// When nothing is cached, query instances of ReaderConfigSystemType whose CoreObjectReader
		// is this reader and cache the first match; with no match, null is returned.
		get 
		{
 			IReaderConfig result = (IReaderConfig) _data["ReaderConfig"];
			if(result == null)
			{
				Quavito.Goma.Query query = Application.CreateQuery(ReaderConfigSystemType);
				query.Criterion = query.Field("CoreObjectReader") == this;
				IReadSet set = query.Execute();
				if(set.Count > 0)
				{
					result = set[0] as IReaderConfig;
					_data["ReaderConfig"] = result;
				}
			}
			return result;
		}
		set
		{
			_data["ReaderConfig"] = value;
			// value must be non-null, because its runtime type name is recorded for the getter's
			// later query.
			ReaderConfigTypeName = value.GetType().FullName;
		}
	}
	#endregion

	#region Managed Methods
	[ManagedMethodAttribute(MethodType.Initialize)]
	public void Initialize(Type readerType)
	{
		// Assigning through the property records the type name, so the following read returns the
		// cached instance to set its back-reference.
		ReaderConfig = Application.CreateInstance(readerType) as IReaderConfig;
		ReaderConfig.CoreObjectReader = this;
	}
	[ManagedMethodAttribute(MethodType.CanDelete)]
	public bool CanDelete()
	{
		// Permission is checked on the owning repository's node, not on this object.
		if(this.Repository.Node.HasRight("CanDeleteRepository"))
			return true;

		return false;
	}

	[ManagedMethodAttribute(MethodType.Delete)]
	public void Delete()
	{
		// The configuration is a separate instance, so it is deleted explicitly before this
		// reader's own data.
		if(ReaderConfig != null)
			Application.DeleteInstance(ReaderConfig);
		_data.Delete();
	}
	#endregion

	#region Incoming References
	[PersistentField("EntityAnalyzer")]
	[ManagedField()]
	[Relationship(typeof(EntityAnalyzer), Relation=true, PairField="CoreObjectReader")]
	[Relation("EntityAnalyzerEntityAnalyzerCoreObjectReaderCoreObjectReader", typeof (EntityAnalyzer), Association=true, Second=true)]
	public Quavito.Collections.IReadSet EntityAnalyzer
	{
		get { return (Quavito.Collections.IReadSet) _data["EntityAnalyzer"]; }
		set { }
	}
	#endregion

	public class Fields
	{
		internal const string Oid = "Oid";
		public const string Repository = "Repository";
		public const string CharacterEncoding = "CharacterEncoding";
		public const string Name = "Name";
		public const string ReaderConfigTypeName = "ReaderConfigTypeName";
		public const string ReaderConfigSystemType = "ReaderConfigSystemType";
		public const string ReaderConfig = "ReaderConfig";
		public const string EntityAnalyzer = "EntityAnalyzer";
	}
}
}
