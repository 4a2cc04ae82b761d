/*
 * Persistent container, owned by a Node, that groups the file type recognizers, entity analyzers,
 * object readers and writers, entity types and containerizers configured for that node. Every
 * property reads and writes through the IData store in _data, using a string key that matches the
 * Fields constants and the persistent field names. The class attributes map the type to the
 * TypeRepository table. Each Create method asks the application to create a part for this instance
 * and then adds it to the matching relation in _data.Relations, which the collection properties
 * expose as IReadSet. Name orders repositories through CompareTo and is the describing field for
 * display.
 */
using System;
using System.Drawing;

using ixneVio.Api;
using ixneVio.BaseLib;

using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
   [ResourceAttribute("SingleIcon", ResourceType.Icon, "TypeRepositorySingleIcon")]
   [TableAttribute("TypeRepository", typeof(TypeRepository))]
   [FormatterAttribute(typeof(DefaultClassFormatter), "DescribingField=Name")]
   [ManagedClass(Application=typeof(ixneVio.Data.Application))]
   [PersistentClassAttribute("TypeRepository", typeof(Quavito.Goma.InstanceTable))]
   public class TypeRepository : IComparable
   {
      /// <summary>
      /// Backing store for every property. No other field holds state, so each getter reads the
      /// current value from here rather than from a cached copy.
      /// </summary>
      [DataField]
      IData _data;

      #region Fields 
      /// <summary>
      /// Key names identical to the strings the properties pass to the _data indexer and to
      /// PersistentFieldAttribute, so renaming a field means changing both places. Oid is internal,
      /// so only this assembly can address the identity field by name.
      /// </summary>
      public class Fields
      {
         internal const string Oid = "Oid";
         public const string Node = "Node";
         public const string Recognizers = "Recognizers";
         public const string EntityTypes ="EntityTypes";
         public const string Analyzers = "Analyzers";
         public const string Containerizers = "Containerizers";
         public const string ObjectReader = "ObjectReader";
         public const string ObjectWriter = "ObjectWriter";
         public const string Name = "Name";
		   public const string IsPublic = "IsPublic";
      }
      
      /// <summary>
      /// Identity of the record, mapped to the Oid column. The getter unboxes the stored value, so
      /// it has to be a Guid.
      /// </summary>
      [ColumnAttribute("Oid", Oid = true, Mandatory = true)] 
      [PersistentFieldAttribute("Oid")]
      [ManagedFieldAttribute(Mandatory = true)] 
      Guid Oid 
      {
         get	{	return (Guid)_data["Oid"];	}
         set 	{	_data["Oid"] = value;	}
      }
      #endregion 

      #region Properties 
      public ixneVio.Data.Application Application
      {
         // Casts the store's application to the data-layer Application type; a different runtime
         // type makes the cast throw InvalidCastException.
         get { return (ixneVio.Data.Application)_data.Application; } 
      }
      
      /// <summary>
      /// Die Node, der diese TypeRepository gehört.
      /// </summary>
	[ColumnAttribute("Node_oid", Mandatory = true)] 
      [ReferenceAttribute("TypeRepositoryRepositoriesNodeNode", typeof(Node), 
         Part = true)] 
   [PersistentFieldAttribute("Node")] 
   [ManagedFieldAttribute(Mandatory = true)] 
   [RelationshipAttribute(typeof(Node), Part = true, Reference = true, 
         PairField = "Repositories")]
      public Node Node 
      {
         // Mandatory part reference paired with the node's Repositories collection. CanDelete
         // dereferences it, so it must be set before a deletion check.
         get	{	return (Node)_data["Node"];	}
         set 	{	_data["Node"] = value;	}
      }

      ///<summary>
      /// Gibt an, welche FileTypeRecognizer zu dieser TypeRepository gehören
      ///</summary>
      ///<returns>Gibt an, welche FileTypeRecognizer zu dieser TypeRepository gehören; type: Quavito.Collections.IReadSet</returns>
      [RelationAttribute("FileTypeRecognizerRecognizersTypeRepositoryTypeRepository", typeof(FileTypeRecognizer), 
         Aggregation = true)] 
   [PersistentFieldAttribute("Recognizers")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(FileTypeRecognizer), Container = true, Relation = true, 
         PairField = "TypeRepository")]
   [VisibilityContextAttribute("Default.TreeNode", 1)]
      public Quavito.Collections.IReadSet Recognizers
      {
         // The six collection properties take positions 1 to 6 in the "Default.TreeNode"
         // visibility context, and this one has 1. The Create methods add items through
         // _data.Relations rather than through this property.
         get	{	return (Quavito.Collections.IReadSet)_data["Recognizers"];	}
         set 	{		}
      }

      /// <summary>
      /// Creates a new filetyperecognizer and links it to this repository.
      /// </summary>
      /// <returns>New recognizer.</returns>
      [ManagedMethodAttribute(MethodType.Create, Property="Recognizers")]
      public ixneVio.Data.FileTypeRecognizer CreateRecognizer()
      {
         // Passes this repository along to CreatePart so the recognizer is created as a part of
         // it, before it is added to the relation below.
         FileTypeRecognizer recognizer = (FileTypeRecognizer)_data.Application.CreatePart(typeof(ixneVio.Data.FileTypeRecognizer), this);
         // Count is read before the Add on the next line, so the name reflects the recognizers
         // already present: with two in the set the new one becomes "Recognizer 2". After a
         // deletion, a later name can repeat an existing one.
         recognizer.Name = "Recognizer " + Recognizers.Count;
         // Registers the recognizer in the Recognizers relation, whose pair field on the
         // recognizer side is TypeRepository.
         _data.Relations["Recognizers"].Add(recognizer);
         return recognizer;
      } 

      ///<summary>
      ///Gibt an, welche EntityType zu dieser TypeRepository gehören
      ///</summary> 
      [VisibilityContextAttribute("Default.TreeNode", 5)]
      [RelationAttribute("EntityTypeEntityTypesTypeRepositoryRepository", typeof(EntityType), 
         Aggregation = true)] 
   [PersistentFieldAttribute("EntityTypes")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(EntityType), Container = true, Relation = true, 
         PairField = "Repository")]
      public Quavito.Collections.IReadSet EntityTypes
      {
         get	{	return (Quavito.Collections.IReadSet)_data["EntityTypes"];	}
         set 	{	}
      }
      
      /// <summary>
      /// Erzeugt ein neues EntityType und verbindet es mit diesem TypeRepository. 
      /// </summary>
      /// <returns>Neuer EntityType.</returns>
      [ManagedMethodAttribute(MethodType.Create, Property = "EntityTypes")]
      public ixneVio.Data.EntityType CreateEntityType()
      {
         // Unlike recognizers and analyzers, entity types get no generated name here.
         EntityType entityType = (EntityType)_data.Application.CreatePart(typeof(ixneVio.Data.EntityType),this);
         _data.Relations["EntityTypes"].Add(entityType);
         return entityType;
      }

      /// <summary>
      /// Erzeugt ein neues EntityAnalyzer und verbindet es mit diesem TypeRepository. 
      /// </summary>
      /// <returns>Neuer EntityAnalyzer.</returns>
      [ManagedMethodAttribute(MethodType.Create, Property = "Analyzers")]
      public ixneVio.Data.EntityAnalyzer CreateEntityAnalyzer()
      {
         EntityAnalyzer analyzer = (EntityAnalyzer)_data.Application.CreatePart(typeof(ixneVio.Data.EntityAnalyzer), this);
         // Same numbering as for recognizers: Analyzers.Count is taken before the Add, so an empty
         // set yields "Analyzer 0".
         analyzer.Name = "Analyzer " + Analyzers.Count;
         _data.Relations["Analyzers"].Add(analyzer);
         return analyzer;
      }

      ///<summary>
      ///Gibt an, welche EntityAnalyzer zu dieser TypeRepository gehören
      ///</summary>
      [RelationAttribute("EntityAnalyzerAnalyzersTypeRepositoryRepository", typeof(EntityAnalyzer), 
         Aggregation = true)] 
   [PersistentFieldAttribute("Analyzers")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(EntityAnalyzer), Container = true, Relation = true, 
         PairField = "Repository")]
   [VisibilityContextAttribute("Default.TreeNode", 2)]
      public Quavito.Collections.IReadSet Analyzers
      {
         get	{	return (Quavito.Collections.IReadSet)_data["Analyzers"];	}
         set 	{	}
      }
      
      ///<summary>
      ///Gibt an, welche EntityContainerizer zu dieser TypeRepository gehören
      ///</summary>
      [VisibilityContextAttribute("Default.TreeNode", 6)]   
      [RelationAttribute("EntityContainerizerContainerizersTypeRepositoryRepository", typeof(EntityContainerizer), 
         Aggregation = true)] 
   [PersistentFieldAttribute("Containerizers")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(EntityContainerizer), Container = true, Relation = true, 
         PairField = "Repository")]
      public Quavito.Collections.IReadSet Containerizers
      {
         get	{	return (Quavito.Collections.IReadSet)_data["Containerizers"];	}
         set 	{	}
      }
      
      /// <summary>
      /// Erzeugt ein neues EntityContainerizer und verbindet es mit diesem TypeRepository. 
      /// </summary>
      /// <returns>Neuer EntityContainerizer.</returns>
      [ManagedMethodAttribute(MethodType.Create, Property = "Containerizers")]
      public ixneVio.Data.EntityContainerizer CreateContainerizer()
      {
         // Containerizers, like entity types, receive no name in this method.
         EntityContainerizer containerizer = (EntityContainerizer)_data.Application.CreatePart(typeof(ixneVio.Data.EntityContainerizer), this);
         _data.Relations["Containerizers"].Add(containerizer);
         return containerizer;
      }

      /// <summary>
      /// Gibt die vollständigen Namen aller Typen zurück, die die angegebene Schnittstelle implementieren.
      /// </summary>
      /// <param name="interfaceName">Name der Schnittstelle</param>
      /// <returns>Quavito.Collections.IReadSet</returns>
      public IReadSet GetTypeSetByInterface(string interfaceName)
      {
         // Looks up the plugin types implementing the named interface. Only their full names go
         // into the result, not the Type objects.
         Type[] types = PluginManager.GetTypesByInterface(interfaceName);
         Set set = new Set(); 
         // An empty type array yields an empty set.
         foreach(Type t in types) 
         { 
            set.Insert(t.FullName); 
         } 
         return set;
      }
      
      ///<summary>
      ///Gibt an, welche ObjectReader zu dieser TypeRepository gehören
      ///</summary>
      [VisibilityContextAttribute("Default.TreeNode", 3)]
      [RelationAttribute("CoreObjectReaderObjectReaderTypeRepositoryRepository", typeof(CoreObjectReader), 
         Aggregation = true)] 
   [PersistentFieldAttribute("ObjectReader")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(CoreObjectReader), Container = true, Relation = true, 
         PairField = "Repository")]
      public Quavito.Collections.IReadSet ObjectReader
      {
         get	{	return (Quavito.Collections.IReadSet)_data["ObjectReader"];	}
         set 	{	}
      }

      /// <summary>
      /// Erzeugt ein neues ObjectReader und verbindet es mit diesem TypeRepository. 
      /// </summary>
      /// <returns>Neuer ObjectReader.</returns>
      [ManagedMethodAttribute(MethodType.Create, Property="ObjectReader")]
      public ixneVio.Data.CoreObjectReader CreateObjectReader(System.Type readerType)
      {
         // Hands readerType to CreatePart together with this owner, and adds the result to the
         // ObjectReader relation without naming it.
         CoreObjectReader reader = (CoreObjectReader)_data.Application.CreatePart(typeof(ixneVio.Data.CoreObjectReader), this, readerType);
         _data.Relations["ObjectReader"].Add(reader);
         return reader;
      } 
      
      ///<summary>
      ///Gibt an, welche ObjectWriter zu dieser TypeRepository gehören
      ///</summary>
	[RelationAttribute("CoreObjectWriterObjectWriterTypeRepositoryRepository", typeof(CoreObjectWriter), 
         Aggregation = true)] 
   [PersistentFieldAttribute("ObjectWriter")] 
   [ManagedFieldAttribute] 
   [RelationshipAttribute(typeof(CoreObjectWriter), Container = true, Relation = true, 
         PairField = "Repository")]
   [VisibilityContextAttribute("Default.TreeNode", 4)]
      public Quavito.Collections.IReadSet ObjectWriter
      {
         get	{	return (Quavito.Collections.IReadSet)_data["ObjectWriter"];	}
         set 	{	}
      }

      /// <summary>   
      /// Erzeugt ein neues ObjectWriter und verbindet es mit diesem TypeRepository. 
      /// </summary>
      /// <returns>Neuer ObjectWriter.</returns>
      [ManagedMethodAttribute(MethodType.Create, Property = "ObjectWriter")]
      public ixneVio.Data.CoreObjectWriter CreateObjectWriter(Type writerType)
      { 
         // Same pattern as CreateObjectReader, with writerType passed on to CreatePart.
         CoreObjectWriter writer = (CoreObjectWriter)_data.Application.CreatePart(typeof(ixneVio.Data.CoreObjectWriter), this, writerType);
        
         _data.Relations["ObjectWriter"].Add(writer);
         return writer;
      }
      
      /// <summary>
      /// Der Name des Repecitory
      /// </summary>
      [VisibilityContextAttribute("Default", 10)]
      [ColumnAttribute("Name", Mandatory = true)] 
   [PersistentFieldAttribute("Name", DefaultValue = "Repository")] 
   [ManagedFieldAttribute(Mandatory = true)]
      public string Name
      {
         // Persisted with "Repository" when no value is given. It is the key CompareTo sorts by
         // and the field DefaultClassFormatter shows.
         get	{	return (string)_data["Name"];	}
         set 	{	_data["Name"] = value;	}
      }
      
      [ColumnAttribute("IsPublic")] 
      [PersistentFieldAttribute("IsPublic")] 
   [ManagedFieldAttribute]
   [VisibilityContextAttribute("Default", 20)]
      public bool IsPublic
      {
         // Persisted flag listed in the Default context after Name (position 20 versus 10).
         get	{	return (bool)_data["IsPublic"];	}
         set 	{	_data["IsPublic"] = value;	}
      }
		#endregion 

      #region Methods 
      [ManagedMethodAttribute(MethodType.CanDelete)]
      public bool CanDelete()
      {
         // Deletion permission comes from the owning node's "CanDeleteRepository" right, not from
         // the repository itself. A null Node makes this line throw NullReferenceException.
         if (Node.HasRight("CanDeleteRepository")) 
         {
            return true;
         }
          return false;         

      }
      
      /// <summary>
      /// Löscht den TypeRepository.
      /// </summary>
      [ManagedMethodAttribute(MethodType.Delete)]
      public void Delete()
      {
         // Removes the record through the data store. It is marked as the Delete managed method,
         // alongside CanDelete above.
         _data.Delete();
      }
      #endregion 
      
      public int CompareTo(object obj)
      {
         // Anything that is not a TypeRepository, not only null, makes this instance compare
         // greater, so such entries sort first. Otherwise String.Compare orders
         // culture-sensitively by Name, placing a null name before any other; "Alpha" against
         // "Beta" gives a negative result.
         TypeRepository tr = obj as TypeRepository;
         //Wenn der Wert NULL vergleicht >> größer.
         if (tr == null)
            return 1;
         else
            return String.Compare(Name, tr.Name);
       }
   }
}
