/*
 * Maps a batch of entity documents in one mapping run and passes the results on. HandleEntities
 * takes the partner, message direction and map object type from the first argument, looks up a map
 * definition, and runs Transform over the batch inside a write transaction. On success,
 * FireEntitiesTransformed passes each result on singly and, when subscribers exist, raises one
 * OnMultiEntityObjects event for the whole set. When no definition is found or the mapping fails,
 * AddTask logs the error and creates a task for each input document.
 */
using System;
using System.Collections;
using Quavito.Eva.Core.Persistence;
using Exception = System.Exception;
using Quavito.Eva.Core;
using Quavito.Collections;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Jobs
{
	[Serializable]
	[LazySerialize]
	public class MultiEntityTransformer : ixneVio.ClassLib.Jobs.EntityTransformer
	{
		/// <summary>
		/// Backing delegate for OnMultiEntityObjects. The event accessors change it under a lock on
		/// this instance, and FireEntitiesTransformed invokes it directly.
		/// </summary>
		private MultiEntityObjectHandler OnMultiEntityObjectsEvent;
		
		public MultiEntityTransformer()
		{
		}

		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event MultiEntityObjectHandler OnMultiEntityObjects
		{
			add
			{
				lock (this)
				{
					OnMultiEntityObjectsEvent += value;
				}
			}
			remove
			{
				lock (this)
				{
					OnMultiEntityObjectsEvent -= value;
				}
			}
		}

		[WorkflowMethod(typeof(MultiEntityObjectHandler))]
		public void HandleEntities(object sender, MultiEntityObjectArgs args)
		{
			// The first entry decides the document and the map object type for the whole batch. So
			// the list must not be empty, and the first entry's DocObject must be a
			// MapObjectDocument.
			Document document = (args.EntityObjectArgs[0] as EntityObjectArgs).Document;
						
			Type objType = ((args.EntityObjectArgs[0] as EntityObjectArgs).DocObject as MapObjectDocument).RootMeta.MapObjectType;
			
			LogContext.Enter("HandleEntities");
			try
			{
				LogContext.Trace("{0} input documents", args.EntityObjectArgs.Count);
				
				MapDef maDef;
				Partner partner = null;
				MessageDirection messageDirection = MessageDirection.Unknown;
				// Without a document, the lookup runs with a null partner and
				// MessageDirection.Unknown.
				if (document != null)
				{
					partner = document.Interchange.Partner;
					messageDirection = document.Message.Direction;
				}
				
				maDef = FindMapDef(partner, messageDirection, objType.FullName);
				if (maDef == null)
				{
					AddTask(TaskMessage.TransformationException, "cannot find mapping", args.EntityObjectArgs);
					return;
				}

				// CurMapDef is only reassigned when the definition found differs, so an unchanged
				// definition stays in place across batches.
				if (maDef != CurMapDef)
				{
					CurMapDef = maDef;
				}

				MapObjectDocumentSet transformedDocSet = null;

				MapObjectDocumentSet sourceSet = new MapObjectDocumentSet();
				foreach (EntityObjectArgs entityObjectArgs in args.EntityObjectArgs)
				{
					// Entries without a DocObject are left out of the mapping, but they still
					// receive a task if the mapping fails.
					if (entityObjectArgs.DocObject != null) 
						sourceSet.Add(entityObjectArgs.DocObject as MapObjectDocument);
				}
				bool res = Transform(CurMapDef, sourceSet, out transformedDocSet, document);
				if (!res)
				{
					Mapping mapping = CurMapDef.Mapping as Mapping;
					// The failure text combines the map name with the issues the mapping
					// collected.
					string info = "Mapping " + maDef.Name + " failed: \r\n\r\n" + mapping.Issues.ToString();
					object hotObj = mapping.Issues.WorstResolvObject;
					if (hotObj == null) hotObj = CurMapDef;
					AddTask(TaskMessage.TransformationException, info, args.EntityObjectArgs, hotObj);
				}
				else
					if (transformedDocSet != null && transformedDocSet.Count > 0)
						FireEntitiesTransformed(args, transformedDocSet);

			}
			finally
			{
				LogContext.LogLeave();
			}
		}

		private bool Transform(MapDef md, MapObjectDocumentSet sourceSet, out MapObjectDocumentSet transformedDocSet, Document d)
		{
			bool res = false;
			transformedDocSet = null;
			// The transaction is committed after a successful run and after a failed or throwing
			// one alike. An exception is logged and leaves the result false.
			using (ITransaction transaction = Job.LocalApp.WriteTransaction())
			{
				try
				{
					Mapping mapping = md.Mapping as Mapping;
					MappingContext mappingContext = new MappingContext(mapping);
					mappingContext.App = this.Job.Environment.App;
					mappingContext.ProcessEnvironment = Job.Environment;
					mappingContext.Doc = d;
					
					mapping.Context = mappingContext;
					mapping.LogContext = this.LogContext;
					// InitializeExecute gets the source set after Context and LogContext are
					// assigned and before Execute runs.
					mapping.InitializeExecute(sourceSet);
					
					if (mapping.Execute())
					{
						transformedDocSet = mapping.TargetDocumentSet;
						res = true;
					}

					else
					{
						LogContext.Error("MapDocument failed");
					}
				}
				catch (Exception e)
				{
					LogContext.Exception(e);
				}
				transaction.Commit();
			}
			return res;
		}


		private void FireEntitiesTransformed(MultiEntityObjectArgs args, MapObjectDocumentSet transformedDocSet)
		{

			Document document = (args.EntityObjectArgs[0] as EntityObjectArgs).Document;
			bool doFireMulti = false;
			ArrayList entityObjectArgs = new ArrayList();
			// Arguments for the combined event are only collected when a subscriber exists before
			// the loop starts.
			if (OnMultiEntityObjectsEvent != null)
				doFireMulti = true;
			foreach (MapObjectDocument mapObjDoc in transformedDocSet)
			{
				// Every transformed document is passed on singly, whether or not the combined
				// event is raised.
				FireOneEntityTransformed(document, mapObjDoc);
				if (doFireMulti)
				{
					EntityObjectArgs e = new EntityObjectArgs(document, mapObjDoc);
					entityObjectArgs.Add(e);
				}
			}

			if (OnMultiEntityObjectsEvent != null)
			{
				MultiEntityObjectArgs e = new MultiEntityObjectArgs(entityObjectArgs);
				OnMultiEntityObjectsEvent(this, e);
			}
			
		}

		private void AddTask(TaskMessage tm, string info, ArrayList entityObjectArgs)
		{
			AddTask(tm, info, entityObjectArgs, null);
		}

			/// <summary>
			/// Logs the text once, then adds one task for each argument that carries a Document,
			/// using that Document for both task references; entries without a Document get no
			/// task. All tasks share one transaction, committed at the end.
			/// </summary>
			private void AddTask(TaskMessage tm, string info, ArrayList entityObjectArgs, object resolvObject)
		{
			LogContext.Error("{0}", info); 
			
			ITransaction iTransaction = Job.LocalApp.WriteTransaction();
			try
			{
				foreach (EntityObjectArgs entityObjectArgs1 in entityObjectArgs)
				{
					if (entityObjectArgs1.Document != null)
						Job.Environment.AddTask(tm, info, entityObjectArgs1.Document, entityObjectArgs1.Document);
				}
				iTransaction.Commit();
			}
			finally
			{
				if (iTransaction != null) iTransaction.Dispose();
			}

		}


	}

}
