/*
 * A stored, framework-managed record that configures one entity analyzer. Every property reads and
 * writes a named slot on the `_data` object, and its attributes declare the column, whether it is
 * mandatory, its display order and its links to other records. Analyzer and object reader plugins
 * are offered by full type name and later created from the stored name through `PluginManager`.
 * The recognizer, core reader and entity type pick lists are queries filtered by this record's own
 * `Repository`, so `Repository` must be set before any of them is requested. Deleting depends on a
 * right held on the repository's node.
 */
using System;
using Quavito;
using Quavito.Eva;
using Quavito.Goma;
using Query = Quavito.Eva.Core.Persistence.Query;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Formatters;
using Quavito.Collections;
using Set = Quavito.Collections.Set;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
	[Table( "EntityAnalyzer", typeof( EntityAnalyzer ) )]
	[PersistentClass( "EntityAnalyzer", typeof( Quavito.Goma.InstanceTable ) )]
	[Resource( "SingleIcon", ResourceType.Icon, "EntityAnalyzerSingleIcon" )]
	[Formatter( typeof( DefaultClassFormatter ), "DescribingField=Name" )]
	[ManagedClass( Application = typeof( Application ) )]
	public class EntityAnalyzer : IComparable
	{
		/// <summary>
		/// The only storage for this record: every property below goes through this object's
		/// indexer. Nothing in this class assigns it, so it must be populated before any property
		/// or method is used.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;

		[ Column( "Oid", Oid = true, Mandatory = true ) ]
		[ PersistentField( "Oid" ) ]
		[ ManagedField( Mandatory = true ) ]
		private Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			// Supplies the query factory used by the three candidate methods below.
			get { return (Application)_data.Application; }
		}

		[ PersistentField( "Name" ) ]
		[ Column( "Name", Mandatory = true ) ]
		[ VisibilityContext( "Default", 1 ) ]
		[ ManagedField( Mandatory = true ) ]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set { _data["Name"] = value; }
		}

		[ ManagedField( Mandatory = true ) ]
		[ Column( "AnalyzerTypeName", Mandatory = true ) ]
		[ PersistentField( "AnalyzerTypeName" ) ]
		[ ValueSet( "GetAnalyzerTypeNames", ImplicitValidation = false ) ]
		[ VisibilityContext( "Default", 2 ) ]
		public string AnalyzerTypeName
		{
			get { return (string)_data["AnalyzerTypeName"]; }
			set { _data["AnalyzerTypeName"] = value; }
		}

		/// <summary>
		/// Named by the `ValueSet` on `AnalyzerTypeName`, so these are the values offered for that
		/// field. It collects the full name of each plugin type implementing `IEntityAnalyzer`;
		/// with no such plugins the set is empty.
		/// </summary>
		public IReadSet GetAnalyzerTypeNames()
		{
			Type[] types = PluginManager.GetTypesByInterface( "IEntityAnalyzer" );
			Set res = new Set();
			foreach( Type type in types )
			{
				res.Insert( type.FullName );
			}

			return res;
		}

		/// <summary>
		/// Creates the plugin named by `AnalyzerTypeName`. The result is returned untyped, so
		/// callers must cast it to the interface they need.
		/// </summary>
		public object GetAnalyzerrInstance()
		{
			return PluginManager.CreateInstance( AnalyzerTypeName );
		}

		[ Reference( "EntityAnalyzerAnalyzersTypeRepositoryRepository", typeof( TypeRepository ), Part = true ) ]
		[ Column( "Repository_oid", Mandatory = true ) ]
		[ Relationship( typeof( TypeRepository ), Part = true, Reference = true, PairField = "Analyzers" ) ]
		[ ManagedField( Mandatory = true ) ]
		[ PersistentField( "Repository" ) ]
		public TypeRepository Repository
		{
			get { return (TypeRepository)_data["Repository"]; }
			set { _data["Repository"] = value; }
		}

		[ Relationship( typeof( FileTypeRecognizer ), Reference = true, PairField = "Analyzers" ) ]
		[ Column( "Recognizer_oid", Mandatory = true ) ]
		[ VisibilityContext( "Default", 3 ) ]
		[ ManagedField( Mandatory = true ) ]
		[ Reference( "FileTypeRecognizerRecognizerEntityAnalyzerAnalyzers", typeof( FileTypeRecognizer ), Association = true, Second = true ) ]
		[ PersistentField( "Recognizer" ) ]
		[ ValueSet( "GetRecognizerCandidates", ImplicitValidation = false ) ]
		public FileTypeRecognizer Recognizer
		{
			get { return (FileTypeRecognizer)_data["Recognizer"]; }
			set { _data["Recognizer"] = value; }
		}

		#region IComparable Members

		/// <summary>
		/// Orders analyzers by `Name` using string comparison. Any argument that is not an
		/// `EntityAnalyzer`, including null, returns 1, which sorts this instance after it; for
		/// example, "Alpha" compared with "Beta" gives a negative result.
		/// </summary>
		public int CompareTo( object obj )
		{
			EntityAnalyzer analyzer = obj as EntityAnalyzer;
			if( analyzer == null )
			{
				return 1;
			}
			return Name.CompareTo( analyzer.Name );
		}

		#endregion

		[ PersistentField( "ObjectReaderTypeName" ) ]
		[ ManagedField( LookupField = true ) ]
		[ Column( "ObjectReaderTypeName" ) ]
		public string ObjectReaderTypeName
		{
			get { return (string)_data["ObjectReaderTypeName"]; }
			set { _data["ObjectReaderTypeName"] = value; }
		}

		/// <summary>
		/// Same pattern as `GetAnalyzerTypeNames`, but for plugins implementing `IObjectReader`.
		/// The result holds their full type names.
		/// </summary>
		public Quavito.Collections.IReadSet GetObjectReaderTypeNames()
		{
			string interfaceName = "IObjectReader";
			Type[] types = PluginManager.GetTypesByInterface( interfaceName );
			Set res = new Set();
			foreach( Type type in types )
			{
				res.Insert( type.FullName );
			}

			return res;
		}

		[ ManagedMethod( MethodType.CanDelete ) ]
		public bool CanDelete()
		{
			// Returns true only when the owning repository's node grants "CanDeleteRepository".
			// `Repository` must therefore be set, because it is dereferenced directly.
			if( Repository.Node.HasRight( "CanDeleteRepository" ) == true )
			{
				return true;
			}
			return false;
		}

		[ ManagedMethod( MethodType.Delete ) ]
		public void Delete()
		{
			_data.Delete();
		}

		public ixneVio.Api.IObjectReader GetObjectReaderInstance()
		{
			// The `as` cast yields null when the created instance does not implement
			// `IObjectReader`, so callers must check the result.
			return PluginManager.CreateInstance( ObjectReaderTypeName ) as ixneVio.Api.IObjectReader;
		}

		[ PersistentField( "CoreObjectReader" ) ]
		[ ValueSet( "GetReaderCandidates", ImplicitValidation = false ) ]
		[ Column( "CoreObjectReader_oid", Mandatory = true ) ]
		[ VisibilityContext( "Default", 4 ) ]
		[ Relationship( typeof( CoreObjectReader ), Reference = true, PairField = "EntityAnalyzer" ) ]
		[ ManagedField( Mandatory = true ) ]
		[ Reference( "EntityAnalyzerEntityAnalyzerCoreObjectReaderCoreObjectReader", typeof( CoreObjectReader ), Association = true, First = true ) ]
		public CoreObjectReader CoreObjectReader
		{
			get { return (CoreObjectReader)_data["CoreObjectReader"]; }
			set { _data["CoreObjectReader"] = value; }
		}

		[ Relationship( typeof( EntityType ), Relation = true, PairField = "Analyzers" ) ]
		[ ManagedField ]
		[ ValueSet( "GetTypeCandidates", ImplicitValidation = false ) ]
		[ Relation( "EntityAnalyzerAnalyzersEntityTypeTypes", typeof( EntityType ), "EntityAnalyzer_EntityType", Association = true, First = true ) ]
		[ PersistentField( "Types" ) ]
		public IReadSet Types
		{
			get { return (IReadSet)_data["Types"]; }
			// Assignments are ignored. Membership changes only through `AddEntityType` and
			// `RemoveEntityType`, which edit `_data.Relations["Types"]` directly.
			set { }
		}

		[ ManagedMethod( MethodType.Add, Property = "Types" ) ]
		public void AddEntityType( EntityType param )
		{
			_data.Relations["Types"].Add( param );
		}

		/// <summary>
		/// Offers only entity types whose `Repository` equals this record's `Repository`. This
		/// keeps the `Types` relation within one repository.
		/// </summary>
		public IReadSet GetTypeCandidates()
		{
			Query query = Application.CreateQuery( typeof( EntityType ) );
			query.Criterion = query.Field( "Repository" ) == Repository;
			return query.Execute();
		}

		public IReadSet GetReaderCandidates()
		{
			Query query = Application.CreateQuery( typeof( CoreObjectReader ) );
			query.Criterion = query.Field( "Repository" ) == Repository;
			return query.Execute();
		}

		public IReadSet GetRecognizerCandidates()
		{
			Query query = Application.CreateQuery( typeof( FileTypeRecognizer ) );
			// `FileTypeRecognizer` exposes its repository under the field name "TypeRepository",
			// unlike the other two candidate queries, so the criterion names that field.
			query.Criterion = query.Field( "TypeRepository" ) == Repository;
			return query.Execute();
		}

		[ ManagedMethod( MethodType.Remove, Property = "Types" ) ]
		public void RemoveEntityType( EntityType param )
		{
			_data.Relations["Types"].Remove( param );
		}

		[ PersistentField( "PartnerIdentification" ) ]
		[ Column( "PartnerIdentification" ) ]
		[ ManagedField( Default = Api.PartnerIdentificationType.SubjectBased ) ]
		public Api.PartnerIdentificationType PartnerIdentification
		{
			get { return (Api.PartnerIdentificationType)_data["PartnerIdentification"]; }
			set { _data["PartnerIdentification"] = value; }
		}


		[ PersistentField( "UseDifferentIdentificationForSystemPartner" ) ]
		[ ManagedField ]
		[ Column( "UseDifferentIdentificationForSystemPartner" ) ]
		public bool UseDifferentIdentificationForSystemPartner
		{
			get { return (bool)_data["UseDifferentIdentificationForSystemPartner"]; }
			set { _data["UseDifferentIdentificationForSystemPartner"] = value; }
		}

		[ Column( "SystemPartnerIdentification" ) ]
		[PersistentField( "SystemPartnerIdentification" ) ]
		[ ManagedField( Default = Api.PartnerIdentificationType.SubjectBased ) ]
		public Api.PartnerIdentificationType SystemPartnerIdentification
		{
			get { return (Api.PartnerIdentificationType)_data["SystemPartnerIdentification"]; }
			set { _data["SystemPartnerIdentification"] = value; }
		}

		/// <summary>
		/// `SystemPartnerIdentification` is editable only while
		/// `UseDifferentIdentificationForSystemPartner` is true. When the flag is false, the
		/// framework treats the field as unchangeable.
		/// </summary>
		[ ManagedMethod( MethodType.CanChange, Property = "SystemPartnerIdentification" ) ]
		public bool CanChangeSystemPartnerIdentification()
		{
			return UseDifferentIdentificationForSystemPartner;
		}

		/// <summary>
		/// String keys matching the slot names used with `_data`, for use in queries and field
		/// references. `Oid` is internal, so it is visible only within this assembly.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Name = "Name";
			public const string AnalyzerTypeName = "AnalyzerTypeName";
			public const string Repository = "Repository";
			public const string Recognizer = "Recognizer";
			public const string ObjectReaderTypeName = "ObjectReaderTypeName";
			public const string CoreObjectReader = "CoreObjectReader";
			public const string Types = "Types";
			public const string PartnerIdentification = "PartnerIdentification";
			public const string UseDifferentIdentificationForSystemPartner = "UseDifferentIdentificationForSystemPartner";
			public const string SystemPartnerIdentification = "SystemPartnerIdentification";
		}
	}
}
