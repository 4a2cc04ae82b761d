/*
 * Persisted description of an object writer owned by a TypeRepository, holding a name, an encoding
 * label and the type name of a separately stored writer configuration, all kept in _data.
 * Initialize creates the configuration and links it back. The WriterConfig getter re-finds it by
 * querying the recorded type, and Delete removes it before the writer itself. GetEncoding converts
 * the label with its own parsing rules.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using System.Text;
using Quavito.Collections;

namespace ixneVio.Data
{
[Table("CoreObjectWriter", typeof(CoreObjectWriter))]
[PersistentClass("CoreObjectWriter", typeof(Quavito.Goma.InstanceTable))]
[Resource("SingleIcon", Quavito.Eva.ResourceType.Image, "CoreObjectWriterSingleIcon")]
[ManagedClass(Application = typeof (Application))]
[Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
public class CoreObjectWriter
{
	[DataField]
	private IData _data;

	[PersistentField("Oid")]
	[ManagedField(Mandatory=true)]
	[Column("Oid", Oid=true, Mandatory=true)]
	private Guid Oid
	{
		get { return (Guid) _data["Oid"]; }
		set { _data["Oid"] = value; }
	}
	public Application Application
	{
		get { return (Application) _data.Application; }
	}
	[ManagedField()]

	[Relationship(typeof (IWriterConfig), Reference=true, PairField="CoreObjectWriter")]
	public IWriterConfig WriterConfig
	{
		get 
		{
 			// Lazy lookup: when nothing is cached, query WriterConfigSystemType for an instance
 			// whose CoreObjectWriter is this writer and cache the first hit; otherwise return
 			// null.
 			IWriterConfig result = (IWriterConfig) _data["WriterConfig"];
			if(result == null)
			{
				Quavito.Goma.Query query = Application.CreateQuery(WriterConfigSystemType);
				query.Criterion = query.Field("CoreObjectWriter") == this;
				IReadSet set = query.Execute();
				if(set.Count > 0)
				{
					result = set[0] as IWriterConfig;
					_data["WriterConfig"] = result;
				}
			}
			return result;
		}
		set
		{
			_data["WriterConfig"] = value;
			// Needs a non-null value; the recorded full type name is what WriterConfigSystemType
			// resolves for the getter's query.
			WriterConfigTypeName = value.GetType().FullName;
		}
	}
	[Reference("CoreObjectWriterObjectWriterTypeRepositoryRepository", typeof(TypeRepository), Part=true)] 
	[Column("Repository_oid", Mandatory=true)]
	[PersistentField("Repository")]
	[ManagedField(Mandatory=true)]
	[Relationship(typeof(TypeRepository), Reference=true, Part=true, PairField="ObjectWriter")]
	public TypeRepository Repository
	{
		get { return (TypeRepository) _data["Repository"]; }
		set	{ _data["Repository"] = value; }
	}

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
	/// Empty or null labels give null. The first space-separated token is tried as an integer, and
	/// a failed parse leaves x at 0. So "10000 - MAC Roman" gives code page 10000, while "utf-16"
	/// or "0" falls through to name lookup. Exceptions from either lookup are not caught.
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
		try
		{
			x = Int32.Parse(enc);
		}
		catch{}
		if(x > 0)
			return Encoding.GetEncoding(x);
		return System.Text.Encoding.GetEncoding(enc);
	}

	[ManagedMethodAttribute(MethodType.Initialize)]
	public void Initialize(Type writerType)
	{
		// Assigning first records the type name and caches the instance, so the next read returns
		// it for the back-reference.
		WriterConfig = Application.CreateInstance(writerType) as IWriterConfig;
		WriterConfig.CoreObjectWriter = this;
	}
	[ManagedMethodAttribute(MethodType.CanDelete)]
	public bool CanDelete()
	{
		// Permission comes from the node of the owning repository.
		if(this.Repository.Node.HasRight("CanDeleteRepository"))
			return true;

		return false;
	}

	[ManagedMethodAttribute(MethodType.Delete)]
	public void Delete()
	{
		// The configuration is deleted before this writer's own data; reading WriterConfig here
		// may run the lazy query.
		if(WriterConfig != null)
			Application.DeleteInstance(WriterConfig);
		_data.Delete();
	}


	[ManagedField()]
	[PersistentField("Name")]
	[Column("Name")]
	[VisibilityContext("Default", 1)]
	public string Name
	{
		get { return (string) _data["Name"]; }
		set { _data["Name"] = value; }
	}

	[PersistentField("WriterConfigTypeName")]
	[ManagedField(Mandatory=true)]
	[Column("WriterConfigTypeName", Mandatory=true)]
	[VisibilityContext("Default", 3)]
	public string WriterConfigTypeName
	{
		get { return (string) _data["WriterConfigTypeName"]; }
		set { _data["WriterConfigTypeName"] = value; }
	}


	[ManagedField(ProxyField=true)]
	public Type WriterConfigSystemType
	{
		// Resolved from the stored name on every read; Type.GetType returns null if the name is
		// not found.
		get { return Type.GetType(WriterConfigTypeName); }
	}
	[Column("CharacterEncoding")]
	[PersistentField("CharacterEncoding")]
	[ValueSet("GetValidEncodings", ImplicitValidation=false)]
	[ManagedField(Default="ascii")]
	[VisibilityContext("Default", 2)]
	public string CharacterEncoding
	{
		get { return (string) _data["CharacterEncoding"]; }
		set { _data["CharacterEncoding"] = value; }
	}
	public class Fields
	{
		internal const string Oid = "Oid";
		public const string WriterConfig = "WriterConfig";
		public const string Repository = "Repository";
		public const string Name = "Name";
		public const string WriterConfigTypeName = "WriterConfigTypeName";
		public const string WriterConfigSystemType = "WriterConfigSystemType";
		public const string CharacterEncoding = "CharacterEncoding";
	}
}
}
