/*
 * A stored, framework-managed record that configures how entities are grouped into containers.
 * Like the analyzer record, every property is backed by a named slot on `_data`. The containerizer
 * type is chosen from plugins implementing `IEntityContainerizer`, and `Scope` defaults to
 * `Global`. The file name and subject generators are composite parts reached only through getters.
 * The writer choices are taken from the owning repository, and deleting depends on a right held on
 * that repository's node.
 */
using System;
using Quavito;
using Quavito.Eva;
using Quavito.Goma;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Formatters;
using Quavito.Collections;
using Set = Quavito.Collections.Set;

using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.Data
{
	[Formatter( typeof( DefaultClassFormatter ), "DescribingField=Name" )]
	[Table( "EntityContainerizer", typeof( EntityContainerizer ) )]
	[Resource( "SingleIcon", ResourceType.Icon, "EntityContainerizerSingleIcon" )]
	[ManagedClass( Application = typeof( Application ) )]
	[PersistentClass( "EntityContainerizer", typeof( Quavito.Goma.InstanceTable ) )]
	public class EntityContainerizer : IComparable
	{
		/// <summary>
		/// Holds all field values for this record. It is never assigned in this class, so it must
		/// be populated before use.
		/// </summary>
		[DataField]
		private Quavito.Eva.Core.IData _data;

		[ ManagedField( Mandatory = true ) ]
		[ Column( "Oid", Oid = true, Mandatory = true ) ]
		[ PersistentField( "Oid" ) ]
		private Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			get { return (Application)_data.Application; }
		}

		[ Relationship( typeof( TypeRepository ), Part = true, Reference = true, PairField = "Containerizers" ) ]
		[ Column( "Repository_oid", Mandatory = true ) ]
		[ ManagedField( Mandatory = true ) ]
		[ Reference( "EntityContainerizerContainerizersTypeRepositoryRepository", typeof( TypeRepository ), Part = true ) ]
		[ PersistentField( "Repository" ) ]
		public TypeRepository Repository
		{
			get { return (TypeRepository)_data["Repository"]; }
			set { _data["Repository"] = value; }
		}

		[ VisibilityContext( "Default", 3 ) ]
		[ ValueSet( "GetContainerizerTypeNames", ImplicitValidation = false ) ]
		[ VisibilityContext( "Lookup", 3 ) ]
		[ PersistentField( "ContainerizerTypeName" ) ]
		[ ManagedField( Mandatory = true, LookupField = true ) ]
		[ Column( "ContainerizerTypeName", Mandatory = true ) ]
		public string ContainerizerTypeName
		{
			get { return (string)_data["ContainerizerTypeName"]; }
			set { _data["ContainerizerTypeName"] = value; }
		}

		/// <summary>
		/// New records start with `Global` scope. Both this field and its column are marked
		/// mandatory.
		/// </summary>
		[ ManagedField( Mandatory = true, Default = Api.ContainerizationScope.Global ) ]
		[ Column( "Scope", Mandatory = true ) ]
		[ VisibilityContext( "Lookup", 2 ) ]
		[ PersistentField( "Scope" ) ]
		[ VisibilityContext( "Default", 2 ) ]
		public ContainerizationScope Scope
		{
			get { return (ContainerizationScope)_data["Scope"]; }
			set { _data["Scope"] = value; }
		}

		/// <summary>
		/// Supplies the pick list for `ContainerizerTypeName`, named by its `ValueSet` attribute.
		/// It gathers the full name of each plugin type implementing `IEntityContainerizer`, and is
		/// empty when none exist.
		/// </summary>
		public Quavito.Collections.IReadSet GetContainerizerTypeNames()
		{
			Type[] types = PluginManager.GetTypesByInterface( "IEntityContainerizer" );
			Set set = new Set();
			foreach( Type type in types )
			{
				set.Insert( type.FullName );
			}

			return set;
		}

		[ PersistentField( "Name" ) ]
		[ VisibilityContext( "Lookup", 1 ) ]
		[ VisibilityContext( "Default", 1 ) ]
		[ ManagedField( Mandatory = true ) ]
		[ Column( "Name", Mandatory = true ) ]
		public string Name
		{
			get { return (string)_data["Name"]; }
			set { _data["Name"] = value; }
		}

		#region IComparable Members

		/// <summary>
		/// Sorts containerizers by `Name`. A null or non-containerizer argument returns 1, which
		/// places this instance after it.
		/// </summary>
		public int CompareTo( object obj )
		{
			EntityContainerizer containerizer = obj as EntityContainerizer;
			if( containerizer == null )
			{
				return 1;
			}
			return Name.CompareTo( containerizer.Name );
		}

		#endregion

		[ PersistentField( "DefaultForTypes" ) ]
		[ Relationship( typeof( EntityType ), Relation = true, PairField = "DefaultContainerizer" ) ]
		[ Relation( "EntityTypeDefaultForTypesEntityContainerizerDefaultContainerizer", typeof( EntityType ), Association = true, Second = true ) ]
		[ ManagedField ]
		public IReadSet DefaultForTypes
		{
			get { return (IReadSet)_data["DefaultForTypes"]; }
			// Assignments are discarded. This side is the partner of
			// `EntityType.DefaultContainerizer`, so the set reflects which types name this
			// containerizer as their default.
			set { }
		}

		/// <summary>
		/// Delegates to the owning repository for the type names of its `IObjectWriter`
		/// implementations. `Repository` must be set first.
		/// </summary>
		public Quavito.Collections.IReadSet GetWriterTypeNames()
		{
			return Repository.GetTypeSetByInterface( "IObjectWriter" );
		}

		[ ManagedMethod( MethodType.CanDelete ) ]
		public bool CanDelete()
		{
			// Allows deletion only when the repository's node grants "CanDeleteRepository".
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

		/// <summary>
		/// Optional link: unlike the other references, neither the field nor the column is marked
		/// mandatory. The reference is declared one-way, so the writer keeps no link back to this
		/// containerizer.
		/// </summary>
		[ PersistentField( "CoreObjectWriter" ) ]
		[ Reference( "EntityContainerizerEntityContainerizerCoreObjectWriterCoreObjectWriter", typeof( CoreObjectWriter ), Association = true, First = true, Bidirectional = false ) ]
		[ Column( "CoreObjectWriter_oid" ) ]
		[ VisibilityContext( "Default", 4 ) ]
		[ Relationship( typeof( CoreObjectWriter ), Reference = true ) ]
		[ ManagedField ]
		public CoreObjectWriter CoreObjectWriter
		{
			get { return (CoreObjectWriter)_data["CoreObjectWriter"]; }
			set { _data["CoreObjectWriter"] = value; }
		}

		/// <summary>
		/// Has no setter. The composite's fields are stored on this record under the "FNameGen"
		/// prefix and are not marked mandatory.
		/// </summary>
		[ PersistentField( "FilenameGenerator" ) ]
		[ ManagedField ]
		[ Relationship( typeof( FilenameGenerator ), Composition = true, Container = true, Reference = true ) ]
		[ Composite( typeof( FilenameGenerator ), Mandatory = false, Prefix = "FNameGen" ) ]
		public FilenameGenerator FilenameGenerator
		{
			get{ return (FilenameGenerator)_data["FilenameGenerator"]; }
		}

		/// <summary>
		/// A getter-only composite part like `FilenameGenerator`, with its fields stored under the
		/// "SNameGen" prefix.
		/// </summary>
		[ Composite( typeof( SubjectGenerator ), Mandatory = false, Prefix = "SNameGen" ) ]
		[ PersistentField( "SubjectGenerator" ) ]
		[ ManagedField ]
		[ Relationship( typeof( SubjectGenerator ), Composition = true, Container = true, Reference = true ) ]
		public SubjectGenerator SubjectGenerator
		{
			get { return (SubjectGenerator)_data["SubjectGenerator"]; }
		}

		/// <summary>
		/// String keys matching the `_data` slot names. `Oid` is kept internal to this assembly.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Repository = "Repository";
			public const string ContainerizerTypeName = "ContainerizerTypeName";
			public const string Scope = "Scope";
			public const string Name = "Name";
			public const string DefaultForTypes = "DefaultForTypes";
			public const string CoreObjectWriter = "CoreObjectWriter";
			public const string FilenameGenerator = "FilenameGenerator";
			public const string SubjectGenerator = "SubjectGenerator";
		}

	}
}
