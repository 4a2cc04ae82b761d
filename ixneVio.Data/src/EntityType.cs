/*
 * Describes, as a persisted managed record, one entity type registered in a type repository, along
 * with the default containerizer, object reader, object writer and analyzers to use for it. All
 * values live in the injected _data record and are read and written under the names kept in
 * Fields. The unique constraint is split over Repository, EntityTypeName and DocumentSubType, so
 * one repository may hold a type name several times only with different sub types. The
 * Get…Candidates and GetEntityTypeNames methods are named by ValueSet attributes and supply the
 * choices offered for their fields, each limited to this type's own repository.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Goma.Attributes;
using Quavito.Goma;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
   [ManagedClass(Application = typeof(Application))]
   [Resource("SingleIcon", ResourceType.Icon, "EntityTypeSingleIcon")]
   [Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
   [Table("EntityType", typeof(EntityType))]
   [PersistentClass("EntityType", typeof(InstanceTable))]    
   public class EntityType
   {

      /// <summary>
      /// Field names as strings; they match the keys used on _data and the PersistentField names,
      /// so queries such as those in the candidate methods can refer to fields without typos.
      /// </summary>
      public class Fields
      {

         #region Definitionen

         internal const string Oid = "Oid";

         public const string Repository = "Repository";

         public const string Name = "Name";

         public const string EntityTypeName = "EntityTypeName";

         public const string DefaultContainerizer = "DefaultContainerizer";

         public const string Analyzers = "Analyzers";

         public const string DefaultObjectWriter = "DefaultObjectWriter";

         public const string DefaultObjectReader = "DefaultObjectReader";

         public const string DocumentSubType = "DocumentSubType";
         #endregion
      }

      /// <summary>
      /// Backing record supplied by the framework; every property below reads and writes through it
      /// by field name, so a property only works once this has been set.
      /// </summary>
      [DataField]
      IData _data;
      /// <summary>
      /// Der Key dieses Eintrags in der Datenbank. Wird vom Datenbanksystem generiert.
      /// </summary>
      [Column("Oid", Oid = true, Mandatory = true)]
      [PersistentField("Oid")]
      [ManagedField(Mandatory = true)]
      Guid Oid
      {
         // The value is unboxed straight to Guid, so it must already hold a Guid when read.
         get { return (System.Guid)_data["Oid"]; }
         set { _data["Oid"] = value; }
      }
      ///<summary>
      /// Die Applikation, die für dieses Objekt verantwortlich ist.
      ///</summary>
      public Application Application
      {
         // Taken from the data record rather than stored, so it is always the application that
         // loaded this object.
         get { return (Application)_data.Application; }
      }
      /// <summary>
      /// Das Repository, zu dem dieser Typ gehört.
      /// </summary>
      [Column("Repository_oid", Mandatory = true)]
      [PersistentField("Repository")]
      [ManagedField(Mandatory = true)]
      [Relationship(typeof(TypeRepository), Reference = true, Part = true, PairField = "EntityTypes")]
      [Constraint("UNIQUE_EntityType_Types", ConstraintTypes.Unique, Position = 1)]
      [Reference("EntityTypeEntityTypesTypeRepositoryRepository", typeof(TypeRepository), Part = true)]
      public TypeRepository Repository
      {
         // Mandatory owning repository; it is position 1 of the UNIQUE_EntityType_Types constraint
         // and is also the filter used by every candidate query below.
         get { return (TypeRepository)_data["Repository"]; }
         set { _data["Repository"] = value; }
      }
      /// <summary>
      /// Der lesbare Name
      /// </summary>
      [VisibilityContext("Default", 1)]
      [VisibilityContext("Lookup", 1)]
      [Column("Name", Mandatory = true)]
      [PersistentField("Name")]
      [ManagedField(Mandatory = true)]
      public string Name
      {
         get { return (System.String)_data["Name"]; }
         set { _data["Name"] = value; }
      }
      /// <summary>
      /// Position 2 of the unique constraint; its choices come from GetEntityTypeNames, and
      /// GetEntitySystemType resolves this string to a runtime type.
      /// </summary>
      [ValueSet("GetEntityTypeNames", ImplicitValidation = false)]
      [VisibilityContext("Default", 20)]
      [VisibilityContext("Lookup", 2)]
      [Column("EntityTypeName", Mandatory = true)]
      [PersistentField("EntityTypeName")]
      [ManagedField(Mandatory = true, LookupField = true)]
      [Constraint("UNIQUE_EntityType_Types", ConstraintTypes.Unique, Position = 2)]
      public string EntityTypeName
      {
         get { return (System.String)_data["EntityTypeName"]; }
         set { _data["EntityTypeName"] = value; }
      }
      /// <summary>
      /// Rückgabe aller von den PlugIns und aus dem Repository gemeldeten Typen. 
      /// </summary>
      /// <returns></returns>
      public IReadSet GetEntityTypeNames()
      {
         // Asks the owning repository for every type it knows under the interface name
         // IMapObjectRoot; throws if Repository is not yet set.
         IReadSet result = Repository.GetTypeSetByInterface("IMapObjectRoot");

         return result;
      }

      /// <summary>
      /// Deletion is allowed only when the repository's node grants the CanDeleteRepository right;
      /// any other case returns false.
      /// </summary>
      [ManagedMethod(MethodType.CanDelete)]
      public bool CanDelete()
     {
        if (Repository.Node.HasRight("CanDeleteRepository"))
        {
           return true;
        }                     
       return false;
     }


      [ManagedMethod(MethodType.Delete)]
      public void Delete()
      {
         // Removes the underlying data record; the framework decides what happens to related
         // parts.
         _data.Delete();
      }

      /// <summary>
      /// rückgabe der abgelegten Type
      /// </summary>
      /// <returns></returns>
      public Type GetEntitySystemType()
      {
         // Looks up the stored type name through the plugin manager, so the result depends on
         // which plugins are loaded at the time of the call.
         return PluginManager.GetTypeByName(this.EntityTypeName);
      }

      /// <summary>
      /// Der bevorzugte Containerizer
      /// </summary>
      [VisibilityContext("Default", 40)]
      [Reference("EntityTypeDefaultForTypesEntityContainerizerDefaultContainerizer", typeof(EntityContainerizer), Association = true, First = true)]
      [Column("DefaultContainerizer_oid")]
      [ManagedField()]
      [PersistentField("DefaultContainerizer")]
      [Relationship(typeof(EntityContainerizer), Reference = true, PairField = "DefaultForTypes")]
      [ValueSet("GetContainerizerCandidates", ImplicitValidation = false)]
      public EntityContainerizer DefaultContainerizer
      {
         // Optional; its choices come from GetContainerizerCandidates, so only containerizers of
         // the same repository are offered.
         get { return (EntityContainerizer)_data["DefaultContainerizer"]; }
         set { _data["DefaultContainerizer"] = value; }
      }

      /// <summary>
      /// Eine Liste der zur Verfügung stehenden Analyzer zu diesem Entity Typ. 
      /// </summary>
      [ManagedField]
      [Relation("EntityAnalyzerAnalyzersEntityTypeTypes", typeof(EntityAnalyzer), "EntityAnalyzer_EntityType", Association = true, Second = true)]
      [Relationship(typeof(EntityAnalyzer), Relation = true, PairField = "Types")]
      [PersistentField("Analyzers")]
      public IReadSet Analyzers
      {
         // The set is read from the relation in _data; the setter discards any value assigned to
         // it.
         get { return (IReadSet)_data["Analyzers"]; }
         set { }
      }        
      
      /// <summary>
      /// Zu benutzender ObjektWriter
      /// </summary>
      [ManagedField]
      [Reference("EntityTypeEntityTypeCoreObjectWriterDefaultObjectWriter", typeof(CoreObjectWriter), Association = true, First = true, Bidirectional = false)]
      [VisibilityContext("Default", 60)]
      [Column("DefaultObjectWriter_oid")]
      [Relationship(typeof(CoreObjectWriter), Reference = true)]
      [ValueSet("GetWriterCandidates", ImplicitValidation = false)]
      [PersistentField("DefaultObjectWriter")]
      public CoreObjectWriter DefaultObjectWriter
      {
         // Optional; choices come from GetWriterCandidates, i.e. writers of the same repository.
         get { return (CoreObjectWriter)_data["DefaultObjectWriter"]; }
         set { _data["DefaultObjectWriter"] = value; }
      }  

      [ManagedField]
      [Reference("CoreObjectReaderDefaultObjectReaderEntityTypeEntityType", typeof(CoreObjectReader), Association = true, Second = true, Bidirectional = false)]
      [VisibilityContext("Default", 50)]
      [Relationship(typeof(CoreObjectReader), Reference = true)]
      [Column("DefaultObjectReader_oid")]
      [PersistentField("DefaultObjectReader")]
      [ValueSet("GetReaderCandidates", ImplicitValidation = false)]
      public CoreObjectReader DefaultObjectReader
      {
         // Optional; choices come from GetReaderCandidates, i.e. readers of the same repository.
         get { return (CoreObjectReader)_data["DefaultObjectReader"]; }
         set { _data["DefaultObjectReader"] = value; }
      }         

      /// <summary>
      /// Position 3 of the unique constraint; together with Repository and EntityTypeName it must
      /// be unique.
      /// </summary>
      [VisibilityContext("Default", 30)]
      [Column("DocumentSubType")]
      [PersistentField("DocumentSubType")]
      [ManagedField]
      [Constraint("UNIQUE_EntityType_Types", ConstraintTypes.Unique, Position = 3)]
      public string DocumentSubType
      {
         get { return (System.String)_data["DocumentSubType"]; }
         set { _data["DocumentSubType"] = value; }
      }  

      /// <summary>
      /// No DOC: dieser Datentyp liefert alle Readerobjekts fürs gegebene Respository
      /// </summary>
      /// <returns></returns>
      public IReadSet GetReaderCandidates()
      {
         // The criterion uses this class's Fields.Repository string, so it depends on
         // CoreObjectReader having a field named Repository as well.
         Query q = Application.CreateQuery(typeof(CoreObjectReader));
         q.Criterion = q.Field(Fields.Repository) == Repository;
         return q.Execute();
      }
      /// <summary>
      /// No DOC: dieser Datentyp liefert alle Writerobjekts fürs gegebene Respository
      /// </summary>
      /// <returns></returns>
      public IReadSet GetWriterCandidates()
      {
         // Same pattern as the reader query: all CoreObjectWriter objects whose Repository equals
         // this type's repository.
         Query q = Application.CreateQuery(typeof(CoreObjectWriter));
         q.Criterion = q.Field(Fields.Repository) == Repository;
         return q.Execute();
      }
      /// <summary>
      /// No DOC: dieser Datentyp liefert alle Containerizer fürs gegebene Respository
      /// </summary>
      /// <returns></returns>
      public IReadSet GetContainerizerCandidates()
      {
         // Same pattern again for EntityContainerizer; an unset Repository compares against null.
         Query q = Application.CreateQuery(typeof(EntityContainerizer));
         q.Criterion = q.Field(Fields.Repository) == Repository;
         return q.Execute();
      }
   }
}
