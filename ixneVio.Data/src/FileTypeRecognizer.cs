/*
 * Persists one file type recognition rule: its name, active flag, message direction, file mask,
 * match string, character encoding and the name of a plugin type that performs recognition. Each
 * property reads or writes a keyed entry in the injected data record. GetRecognizerTypeNames and
 * GetValidEncodings supply the choices for two string fields. GetRecognizerInstance and
 * GetEncoding then turn those fields into a plugin object and a System.Text.Encoding. Deletion
 * depends on a right held by the owning repository's node.
 */
using System;
using System.Text;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;

namespace ixneVio.Data
{
	[FormatterAttribute(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=Name")]
	[Resource("SingleIcon", ResourceType.Image, "FileTypeRecognizerSingleIcon")]
	[Table("FileTypeRecognizer", typeof(FileTypeRecognizer))]
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("FileTypeRecognizer", typeof(Quavito.Goma.InstanceTable))]
	public class FileTypeRecognizer : IComparable
	{
		[Quavito.Goma.Attributes.DataField]
		private IData _data;
		
		[ManagedField(Mandatory = true)]
		[PersistentField("Oid")]
		[Column("Oid", Oid = true, Mandatory = true)]
		private Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set	{ _data["Oid"] = value; }
		}
		public Application Application
		{
			get { return (Application)_data.Application; }
		}

		[Relationship(typeof(TypeRepository), Part = true, Reference = true, PairField = "Recognizers")]
		[ManagedField(Mandatory = true)]
		[Reference("FileTypeRecognizerRecognizersTypeRepositoryTypeRepository", typeof(TypeRepository), Part = true)]
		[PersistentField("TypeRepository")]
		[Column("TypeRepository_oid", Mandatory = true)]
		public TypeRepository TypeRepository
		{
			get { return (TypeRepository)_data["TypeRepository"]; }
			set	{ _data["TypeRepository"] = value; }
		}

		[ManagedField(Mandatory = true)]
		[VisibilityContext("Default", 1)]
		[PersistentField("Name")]
		[Column("Name", Mandatory = true)]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set	{ _data["Name"] = value; }
		}

		[ManagedField(Mandatory = true, Default = true)]
		[VisibilityContext("Default", 2)]
		[Column("Active", Mandatory = true)]
		[PersistentField("Active")]
		public bool Active
		{
			get { return (bool)_data["Active"]; }
			set	{ _data["Active"] = value; }
		}

		[ManagedField()]
		[Column("RecognizerTypeName")]
		[VisibilityContext("Default", 4)]
		[PersistentField("RecognizerTypeName")]
		[ValueSet("GetRecognizerTypeNames", ImplicitValidation=false)]
		public string RecognizerTypeName
		{
			get { return (string)_data["RecognizerTypeName"]; }
			set	{ _data["RecognizerTypeName"] = value; }
		}
		
		/// <summary>
		/// Collects the FullName of every type PluginManager returns for the IFileTypeRecognizer
		/// interface name; this set is the value list declared for RecognizerTypeName.
		/// </summary>
		public Quavito.Collections.IReadSet GetRecognizerTypeNames()
		{
			Type[] types = PluginManager.GetTypesByInterface("IFileTypeRecognizer");
			
			Quavito.Collections.Set set = new Quavito.Collections.Set();
			foreach(Type t in types)
			{
				set.Insert(t.FullName);
			}
			return set;
		}
		
		public object GetRecognizerInstance()
		{
			// Null or empty means no recognizer is configured, so no plugin lookup happens.
			if( RecognizerTypeName == null || RecognizerTypeName == string.Empty ) return null;
			// The instance is created from the stored name with an empty argument array and
			// returned as object, so callers must cast it.
			return PluginManager.CreateInstance(RecognizerTypeName, new object[0]);
		}

		[ManagedField(Mandatory = true, Default = ixneVio.Api.MessageDirection.Both )]
		[VisibilityContext("Default", 3)]
		[Column("Direction", Mandatory = true)]
		[PersistentField("Direction")]
		public ixneVio.Api.MessageDirection Direction
		{
			get { return (ixneVio.Api.MessageDirection)_data["Direction"]; }
			set	{ _data["Direction"] = value; }
		}

		/// <summary>
		/// Sorts by Name with string.Compare; null or an object that is not a recognizer returns 1,
		/// which places this instance after it.
		/// </summary>
		public int CompareTo(object obj)
		{
			FileTypeRecognizer ftr = obj as FileTypeRecognizer;
			if ( ftr == null ) return 1;
			
			return string.Compare(Name, ftr.Name);
		}

		[ManagedField()]
		[Relation("FileTypeRecognizerRecognizerEntityAnalyzerAnalyzers", typeof(EntityAnalyzer), Association = true, First = true)]
		[Relationship(typeof(EntityAnalyzer), Relation = true, PairField = "Recognizer")]
		[PersistentField("Analyzers")]
		public Quavito.Collections.IReadSet Analyzers
		{
			get { return (Quavito.Collections.IReadSet)_data["Analyzers"]; }
		}

		[ManagedMethod(MethodType.CanDelete)]
		public bool CanDelete() 
		{
			// The right is checked on the owning TypeRepository's node, so removing a recognizer
			// needs the right named for deleting the repository.
			if ( this.TypeRepository.Node.HasRight("CanDeleteRepository") ) 
			{
				return true;
			}
			return false;
		}

		[ManagedMethod(MethodType.Delete)]
		public void Delete() 
		{
			_data.Delete();
		}

		[ManagedField()]
		[Column("FileMask")]
		[VisibilityContext("Default", 5)]
		[PersistentField("FileMask")]
		public string FileMask
		{
			get { return (string)_data["FileMask"]; }
			set	{ _data["FileMask"] = value; }
		}

		[ManagedField()]
		[Column("MatchString", DimensionOne = 100)]
		[VisibilityContext("Default", 6)]
		[PersistentField("MatchString")]
		public string MatchString
		{
			get { return (string)_data["MatchString"]; }
			set	{ _data["MatchString"] = value; }
		}

		[ManagedField(Default = "ascii")]
		[Column("CharacterEncoding")]
		[VisibilityContext("Default", 7)]
		[PersistentField("CharacterEncoding")]
		[ValueSet("GetValidEncodings", ImplicitValidation = false)]
		public string CharacterEncoding
		{
			get { return (string)_data["CharacterEncoding"]; }
			set	{ _data["CharacterEncoding"] = value; }
		}
		
		/// <summary>
		/// Choices for CharacterEncoding; the first space-separated token of each must resolve in
		/// GetEncoding as either a name or a numeric code page.
		/// </summary>
		public Quavito.Collections.IReadSet GetValidEncodings()
		{
			Quavito.Collections.Set set = new Quavito.Collections.Set();
			set.Insert("ascii");
			set.Insert("utf-7");
			set.Insert("utf-8");
			set.Insert("windows-1252");
			set.Insert("utf-16");
			set.Insert("10000 - MAC Roman");
			return set;
		}
		
		public System.Text.Encoding GetEncoding()
		{
			if( CharacterEncoding == null || CharacterEncoding == string.Empty ) return null;

			// Only the first space-separated token is used, so a label may follow it: "10000 - MAC
			// Roman" yields "10000".
			string[] parts = CharacterEncoding.Split(' ');
			if ( parts.Length == 0 ) return null;

			string name = parts[0];
		
			int code = 0;
			
			//determine if the first token is an int codepage value
			if ( name != null && name.Length > 0 && Char.IsDigit(name[0]) )
			{
				try
				{
					code = int.Parse(name);
					return System.Text.Encoding.GetEncoding(code);
				}
				catch {}
			}
			// Names like "utf-8" are looked up directly; an unknown name makes
			// Encoding.GetEncoding throw, and that exception is not caught here.
			return System.Text.Encoding.GetEncoding(name);	
		}

		/// <summary>
		/// Key strings for the data record; each must equal the literal used in the matching
		/// property.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string TypeRepository = "TypeRepository";
			public const string Name = "Name";
			public const string Active = "Active";
			public const string RecognizerTypeName = "RecognizerTypeName";
			public const string Direction = "Direction";
			public const string Analyzers = "Analyzers";
			public const string FileMask = "FileMask";
			public const string MatchString = "MatchString";
			public const string CharacterEncoding = "CharacterEncoding";
		}
	}
}
