/*
 * Stores the settings for watching files, as a persisted managed record linked to a
 * CoreEventListener row. The directory name is reached through that linked record, the file mask
 * is kept here, and committing this object stamps the linked record as changed.
 */
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Collections;
using Quavito.Goma.Attributes;
using Quavito.Goma;
using Quavito.Eva.Core;
using System;
using Quavito.Eva.Core.Formatters;

namespace ixneVio.Data
{
   [ManagedClass(Application = typeof(Application))]
   [Table("FileEventListener", typeof(FileEventListener))]
   [PersistentClass("FileEventListener", typeof(InstanceTable))]    
   public class FileEventListener : IEventListener
   {

      /// <summary>
      /// Field-name strings matching the _data keys and PersistentField names of this class.
      /// </summary>
      public class Fields
      {

         #region Definitionen

         internal const string Oid = "Oid";

         public const string CoreEventListener = "CoreEventListener";

         public const string Name = "Name";

         public const string WatchMask = "WatchMask";
         #endregion
      }

      /// <summary>
      /// Framework-supplied record that backs every property of this class.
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
         get { return (System.Guid)_data["Oid"]; }
         set { _data["Oid"] = value; }
      }
      ///<summary>
      /// Die Applikation, die für dieses Objekt verantwortlich ist.
      ///</summary>
      public Application Application
      {
         get { return (Application)_data.Application; }
      }
      /// <summary>
      /// Verweis auf die CoreEventListener Tabelle
      /// </summary>
      [Column("CoreEventListener_oid")]
      [PersistentField("CoreEventListener")]
      [ManagedField()]
      [Reference("FileEventListenerFileEventListenerCoreEventListenerCoreEventListener", typeof(CoreEventListener), Association = true, First = true, Bidirectional = false)]
      [Relationship(typeof(CoreEventListener), Reference = true)]
      public CoreEventListener CoreEventListener
      {
         // Link to the shared listener row; OnCommit writes its LastChanged, so it must be set
         // before a commit.
         get { return (CoreEventListener)_data["CoreEventListener"]; }
         set { _data["CoreEventListener"] = value; }
      }

      /// <summary>
      /// Bezeichnung des zu überwachenden Verzeichnisses
      /// </summary>
      [VisibilityContext("Default", 1)]
      [VisibilityContext("Detailed", 1)]
      [ManagedField(ViewedField="Name", ReferenceField="CoreEventListener")]
      public string Name
      {
         // Has no Column or PersistentField of its own; the ManagedField attribute points it at
         // the Name field reached through CoreEventListener.
         get { return (System.String)_data["Name"]; }
         set { _data["Name"] = value; }
      }
      /// <summary>
      /// Maske mit der Dateien gefiltert werden
      /// </summary>
      [VisibilityContext("Default", 2)]
      [VisibilityContext("Detailed", 2)]
      [Column("WatchMask", Mandatory = true)]
      [PersistentField("WatchMask")]
      [ManagedField(Mandatory = true)]
      public string WatchMask
      {
         // Mandatory pattern used to filter the watched files.
         get { return (System.String)_data["WatchMask"]; }
         set { _data["WatchMask"] = value; }
      }

      [ManagedMethod(MethodType.OnCommit)]
      public void OnCommit()
      {
         // Runs on each commit of this listener and sets the linked record's LastChanged to local
         // time, so a change to the mask shows up as a change of the core listener.
         this.CoreEventListener.LastChanged = DateTime.Now;
      }

   }
}
