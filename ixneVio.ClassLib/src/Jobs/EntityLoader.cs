/*
 * Turns a selection of stored documents into entity objects and hands them on through two workflow
 * events. EntitiesSelected visits the documents in order and loads each one with LoadEntity, which
 * relies on a cache of the current interchange: its open attachment stream, the frame bytes before
 * the first document, and its document list. SetupReader joins that frame with the document's byte
 * range into one stream and gives it to the configured object reader. Each object loaded is raised
 * on OnEntityObject at once; when OnMultiEntityObjects has a handler, the objects are also
 * gathered and raised together at the end. The cache is cleared before and after each selection,
 * and a document that fails to load is recorded as a task while the loop goes on.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;

using ixneVio.ClassLib.Analyzers;
using ixneVio.ClassLib.Maps;

using Quavito.Eva.Core;
using Quavito.Services;

namespace ixneVio.ClassLib.Jobs
{
    [ Serializable, LazySerialize() ]
    public class EntityLoader : WorkflowBox
    {
        public EntityLoader()
		{
		}

		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event EntityObjectHandler OnEntityObject;
        /// <summary>
        /// Not serialized, so after deserialization it is null and the property below rebuilds it
        /// from Job.Environment on first use.
        /// </summary>
        [field: NonSerialized()] private LogContext __lc;
		[Browsable(false)]
		private LogContext _logContext
		{
			get
			{
				if(__lc == null)
				{
                    __lc = Job.Environment.CreateLogContext("EntityLoader", string.Empty);
                }
				return __lc;
			}
        }

		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event MultiEntityObjectHandler OnMultiEntityObjects;

		[WorkflowMethod(typeof(EntitiesSelected))]
		public void EntitiesSelected(object selector, EntitySelectionArgs args)
		{
            // A null document list only logs a warning and returns before the cache is touched.
            _logContext.Enter("EntitiesSelected");

			if(args.Documents == null)
			{
				_logContext.Warning("No Selection");
				return;
			}
			// Clears any stream left over from an earlier call, so reads always start from a
			// freshly opened attachment.
			Initialize();
			ArrayList multiDocArgs = new ArrayList(); ;

			// The list of objects is filled only if a multi-object handler is attached when the
			// call starts.
			bool hasMultiDocEvent = false;
			if(OnMultiEntityObjects != null)
				hasMultiDocEvent = true;
			
			try
			{
                _logContext.Trace("{0} Document(s) selected", args.Documents.Count);
				foreach(Document d in args.Documents)
				{
					try
					{
						IMapObjectDocument idoc = null;
						// Only the load runs inside the read transaction; HandleDocument runs
						// after it has ended.
						using(App.ReadTransaction())
						{
							_logContext.Trace("Document: {0}[{1}]: {2}", d.DocType, d.DocSubType, d.DocNumber);
							idoc = LoadEntity(d);
							if(idoc != null)
								_logContext.Debug("HandleDocument: Document: {0}/{1}", d.DocType, d.DocSubType);
						}
						if(idoc != null)
						{
							HandleDocument(d, idoc);
							if(hasMultiDocEvent)
								multiDocArgs.Add(new EntityObjectArgs(d, idoc));
 					}
                    }
                    catch (Exception _ex)
					{
						_logContext.Exception(_ex);
						// The failure is stored as a task linked to this document in its own
						// committed write transaction, then the loop moves on to the next
						// document.
						using ( ITransaction tx = Job.LocalApp.WriteTransaction())
						{
							Job.Environment.AddTask(TaskMessage.CannotLoadDocument, "Unable to load object: " + _ex.Message, d);
							tx.Commit();
						}
					}
				}
				// The batched event fires even when nothing loaded, and then carries an empty
				// list.
				if(OnMultiEntityObjects != null)
				{
					try
					{
                        _logContext.Trace("Firing MultiDoc Event ({0} docs)", multiDocArgs.Count);
                        MultiEntityObjectArgs args2 = new MultiEntityObjectArgs(multiDocArgs);
						OnMultiEntityObjects(this, args2);
					}
                    catch (Exception _ex)
					{
						_logContext.Exception(_ex);
						using ( ITransaction tx = Job.LocalApp.WriteTransaction())
						{
							Job.Environment.AddTask(TaskMessage.CannotLoadDocument, "Unable to fire multi object event");
							tx.Commit();
						}
					}
				}
			}
			finally
			{
				// Runs on every exit from the try, closing the cached attachment stream.
				Finalize();	
                _logContext.Leave();
			}
		}

		/// <summary>
		/// The cache is rebuilt only when the document belongs to a different interchange or no
		/// stream is open. The reader then reads one object of the entity type's system type, and
		/// frame variables are filled from the interchange and message for later steps.
		/// </summary>
		IMapObjectDocument LoadEntity(Document d)
		{			
			// Check Reader
			if(CheckCache(d) == false)
			{
				ClearCache();
				InitCache(d);
			}
			IObjectReader reader = SetupReader(d);
			IMapObjectDocument idoc = reader.ReadNextObject(d.EntityType.GetEntitySystemType());
            
			// Add Basic Variables
            idoc.DocumentFrameVariables[DocumentVars.FileName] = d.Interchange.Attachment.Filename;
            idoc.DocumentFrameVariables[DocumentVars.Subject] = d.Message.Subject;
            idoc.DocumentFrameVariables[DocumentVars.TradingPartner] = d.Interchange.Partner;
            idoc.DocumentFrameVariables[DocumentVars.SystemPartner] = d.Interchange.OwnLocation;
            idoc.DocumentFrameVariables[DocumentVars.Sender] = d.Interchange.Sender;
            idoc.DocumentFrameVariables[DocumentVars.Recipient] = d.Interchange.Recipient;
			return idoc;
		}

		/// <summary>
		/// The frame is rewound because earlier reads moved its position. SequenceNumber serves as
		/// a zero-based index into the cached list. For example, a document at offset 100 whose
		/// successor starts at 250 gets a 150-byte slice. The last document, or a difference of
		/// zero or less, reads to the end of the stream.
		/// </summary>
		IObjectReader SetupReader(Document d)
		{
			CompoundStream cs = new CompoundStream();
			if(_interchangeFrame != null)
			{
				_interchangeFrame.Seek(0, SeekOrigin.Begin);
				cs.AddStream(_interchangeFrame);
			}
			int currentOffset = d.StartOffset;
			int thenextOffset = 0;
			int i = d.SequenceNumber;
			if(i < (_numDocsInInterchange-1))
				thenextOffset = ((Document)_interchangeDocuments[i+1]).StartOffset - currentOffset;

			_curStream.Seek(currentOffset, SeekOrigin.Begin);
			if(thenextOffset > 0)
				cs.AddStream(_curStream, thenextOffset);
			else
				cs.AddStream(_curStream);
			
			CoreObjectReader readerType = d.Interchange.Attachment.EntityAnalyzer.CoreObjectReader;
			return Utils.GetConfiguredReader(readerType, cs);
		}
        
		/// <summary>
		/// Cache for the interchange read last. It is not serialized and is valid only while
		/// _curStream is open.
		/// </summary>
		[NonSerialized]
		Stream _curStream = null;
		[NonSerialized]
		Interchange _lastInterchange = null;
		[NonSerialized]
		ArrayList _interchangeDocuments = null;
		/// <summary>
		/// -1 means no interchange is cached.
		/// </summary>
		[NonSerialized]
		int _numDocsInInterchange = -1;
		[NonSerialized]
		MemoryStream _interchangeFrame = null;

        /// <summary>
        /// The frame is the bytes from the interchange start up to the first document. With an
        /// interchange at 0 and a first document at 80, 80 bytes are copied into memory. A short
        /// read throws, and the caller's per-document catch handles it. With no bytes before the
        /// first document, no frame is kept.
        /// </summary>
        void InitCache(Document d)
		{
			Attachment att = d.Interchange.Attachment;
			Interchange ich = d.Interchange;
			
			int interchangeStartOffset = ich.StartOffset;
			Document firstDocument = (Document) ich.Documents.Head;
			
			int frameLength = firstDocument.StartOffset - interchangeStartOffset;
			_curStream = att.OpenReadStream();
			if(frameLength > 0)
			{
				byte[] buff = new byte[frameLength];
				_curStream.Seek(interchangeStartOffset, SeekOrigin.Begin);
				int i = _curStream.Read(buff, 0, frameLength);
				if(i != frameLength)
					throw new Exception("Cannot read interchange frame");
				_interchangeFrame = new MemoryStream(buff);
			}
			_lastInterchange = ich;
			_interchangeDocuments = new ArrayList(ich.Documents);	
			_numDocsInInterchange = _interchangeDocuments.Count;
		}

        # region cache functions

        /// <summary>
        /// Interchanges are compared by reference, so another object for the same interchange also
        /// forces a rebuild.
        /// </summary>
        bool CheckCache(Document d)
		{
			if(_lastInterchange == d.Interchange)
			{
				if(_curStream != null)
					return true;
			}
			return false;
		}

		void ClearCache()
		{
			if(_curStream != null)
				_curStream.Close();
			_curStream = null;
			_lastInterchange = null;
			_interchangeFrame = null;
			_interchangeDocuments = null;
			_numDocsInInterchange = -1;
        }

        # endregion cache functions

        #region events and firing of events

        void Initialize()
		{
			ClearCache();
		}

		void Finalize()
		{
			ClearCache();
		}

		/// <summary>
		/// The handler is run through ExecutionHelper rather than invoked directly.
		/// </summary>
		void HandleDocument(Document doc, IMapObjectDocument idoc)
		{
			if(OnEntityObject != null)
			{
				EntityObjectArgs args = new EntityObjectArgs(doc, idoc);
                ExecutionHelper.Execute(this, OnEntityObject, args);
			}
		}

		#endregion
	}
}
