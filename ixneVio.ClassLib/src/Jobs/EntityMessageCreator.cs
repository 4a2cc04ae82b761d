/*
 * Receives entity objects one at a time and writes each into an outgoing message in the configured
 * MessageBox. For each object it finds the entity type, the sender and recipient, and the
 * containerizer configuration. It then reuses an open ActiveContainerizer that matches or creates
 * a new message, attachment and interchange. The object is appended to the attachment stream by a
 * containerizer plug-in. A new interchange gets its filename and subject after its first document
 * is written and is kept for reuse unless its scope is Individual. Open containers, resolved types
 * and the message box live in non-serialized fields for the lifetime of the instance.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections;
using System.Diagnostics;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.ClassLib.Analyzers;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;

using Quavito.Eva.Core;

namespace ixneVio.ClassLib.Jobs
{
	[Serializable, LazySerialize()]
	public class EntityMessageCreator : WorkflowBox
	{
		public EntityMessageCreator()
		{
		}

		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void ContainerizeObject(object senderObject, EntityObjectArgs args)
		{
            _logContext.Enter("ContainerizeObject");
			// The box is looked up by name on first use; a missing box throws before the try
			// block.
			if(MessageBox == null)
				throw new Exception("Cannot find MessageBox " + _msgBoxName);

			try
            {
                _logContext.Trace("Document: {0}", args.Document);
                // FindEntityType
                EntityType et = null;
                using (ITransaction trx = App.ReadTransaction())
                {
                    et = FindType(args.DocObject);
				}
				if(et == null)
				{
					// When no type matches, a task naming the object's type is recorded and the
					// object is dropped.
					Job.Environment.AddTask(TaskMessage.CannotFindType, ((MapObjectDocument)args.DocObject).RootMeta.MapObjectType.FullName, args.Document, args.Document);
					return;
                }

				// Find Participants 
				Partner  recipient = GetRecipient(args);
				Partner  sender = GetSender(args);
				// FindEntityContainerizer
				EntityContainerizer entityContainerizer = FindEntityContainerizer(recipient, et);
				if(entityContainerizer == null)
				{
					Job.Environment.AddTask(TaskMessage.CannotFindType, "EntityContainerizer", args.Document, args.Document);
					return;
				}
				// Find Container
				bool newInterchange =false;
				ActiveContainerizer ac = FindContainerizer(sender, recipient, entityContainerizer, et, args.DocObject, args.Document);
                if (ac == null)
                {
                    ac = CreateContainerizer(sender, recipient, args, entityContainerizer, et);
                    newInterchange = true;
                }
				// For a new interchange this is its first document, so the attachment already has
				// content when the filename and subject are worked out below.
				AddDocument(args, et, ac);
				if(newInterchange)
				{
					using(ITransaction trx = App.WriteTransaction())
					{
						string fn = entityContainerizer.FilenameGenerator.CalculateFilename(ac.Interchange.Attachment);
						ac.Interchange.Attachment.Filename = fn;
						string subject = entityContainerizer.SubjectGenerator.CalculateSubject(ac.Interchange.Attachment.Message);
						ac.Interchange.Attachment.Message.Subject = subject;
						trx.Commit();
					}
					// Individual-scope interchanges are never cached, so each object of that scope
					// gets its own message.
					if(ac.EntityContainerizer.Scope != ContainerizationScope.Individual)
						CacheContainerizer(ac);

                }
                _logContext.Trace("Document added to Message {0} by {1}", ac.Interchange.Attachment.Message, ac.EntityContainerizer.Name);
			}
			finally
            {
                _logContext.LogLeave();
            }
        }

		/// <summary>
		/// Order of precedence: the Recipient frame variable if it holds a Partner, then the source
		/// interchange, then the source message. Without a source document the result is null
		/// unless the frame variable is set.
		/// </summary>
		Partner GetRecipient(EntityObjectArgs args)
		{
			Partner p = (args.DocObject.DocumentFrameVariables[DocumentVars.Recipient] as Partner);
			if(p != null)
				return p;
			if(args.Document == null) // Error !
				return null;
			p = args.Document.Interchange.Recipient;
			if(p!=null)
				return p;
			p = args.Document.Message.Recipient;
			return p;
		}

		Partner GetSender(EntityObjectArgs args)
		{
			Partner p = (args.DocObject.DocumentFrameVariables[DocumentVars.Sender] as Partner);
			if(p != null)
				return p;
			if(args.Document == null) // Error !
				return null;
			p = args.Document.Interchange.Sender;
			if(p!=null)
				return p;
			p = args.Document.Message.Sender;
			return p;
		}

		void CacheContainerizer(ActiveContainerizer containerizer)
		{
			Containerizers.Add(containerizer);
		}

		#region Hash
		/// <summary>
		/// Caches kept only for this instance's lifetime, rebuilt on demand after deserialization.
		/// </summary>
		[NonSerialized]
		Hashtable _entityTypeHash = null;
		[NonSerialized]
		ArrayList _accessableTypes = null;
		[NonSerialized]
		ArrayList _containerizers = null;
		ArrayList Containerizers
		{
			get
			{
				if(_containerizers == null)
					_containerizers = new ArrayList();
				return _containerizers;
			}
		}
		#endregion

		#region Setup Entity and Containerizer
		/// <summary>
		/// The first of the recipient's type sets for exactly this type that has a containerizer
		/// wins. After that come the recipient's own containerizer, then its template's, and
		/// finally the type's default. A null recipient goes straight to the default.
		/// </summary>
		EntityContainerizer FindEntityContainerizer(Partner recipient, EntityType et)
		{
            // From Trading Partner
            if (recipient != null)
			{
				foreach (TypeSet ts in recipient.TypeSets)
				{
					if(ts.Type == et)
					{
						if(ts.EntityContainerizer != null)
							return ts.EntityContainerizer;
					}
				}
				if(recipient.Containerizer != null)
					return recipient.Containerizer;
				if(recipient.Template != null)
					if(recipient.Template.Containerizer != null)
						return recipient.Template.Containerizer;
			}						
			// use default
			return et.DefaultContainerizer;
		}


		/// <summary>
		/// Values from the origin document, with its number trimmed, are set first, and non-empty
		/// frame values then override them. The start offset is the stream length before writing: a
		/// 1200-byte attachment puts the document at 1200 unless the hint reports an offset other
		/// than -1. The plug-in and writer are created once per container; each call opens a new
		/// stream, so on later appends (non-null hint) the writer is re-initialized on it. Commit
		/// is reached only if the append succeeds; the stream is closed either way.
		/// </summary>
		void AddDocument(EntityObjectArgs args, EntityType et, ActiveContainerizer ac)
		{
			using(ITransaction trx = App.WriteTransaction())
			{
				Document d = ac.Interchange.CreateDocument();
				d.EntityType = et;
				d.OriginDocument = args.Document;
                if (d.OriginDocument != null)
                {
                    string originDocNumber = d.OriginDocument.DocNumber;
                    if (originDocNumber != null)
                        originDocNumber = originDocNumber.Trim();
                    d.DocNumber = originDocNumber;

                    d.DocDate = d.OriginDocument.DocDate;
                }
                AssignDocumentValues(d, args.DocObject);

				Stream ofs = ac.Interchange.Attachment.OpenStream();
				d.StartOffset = (int)ofs.Length;
				try
				{
					if(ac.Containerizer == null)
						ac.Containerizer = PluginManager.CreateInstance(ac.EntityContainerizer.ContainerizerTypeName) as IEntityContainerizer;
					if(ac.ObjectWriter == null)
						ac.ObjectWriter = Utils.GetConfiguredWriter(ac.EntityContainerizer.CoreObjectWriter, ofs);
					if(ac.ObjectWriter != null)
						if(ac.Hint != null)
							Utils.InitializeConfiguredWriter(ac.EntityContainerizer.CoreObjectWriter, ofs, ac.ObjectWriter);
					IContainerizationHint hint = ac.Containerizer.AppendObject(ac.Hint, ac.IInterchange, ofs,ac.ObjectWriter, args.DocObject);
					ac.Hint = hint;
					ac.Interchange.Attachment.Size = (int)ofs.Length;
					if(hint.StartDocOffset != -1)
						d.StartOffset = hint.StartDocOffset;
					trx.Commit();
				}
				finally
				{
					ofs.Close();
				}
			}
        }
        /// <summary>
        /// Each frame value replaces the document field only when non-empty; DocType is always the
        /// root meta name.
        /// </summary>
        void AssignDocumentValues(Document d, IMapObjectDocument idoc)
        {
            MapObjectDocument mdoc = idoc as MapObjectDocument;
            string frameValue = mdoc.GetFrameValueString("DocumentNumber");
            if (frameValue != null && frameValue != string.Empty)
                d.DocNumber = frameValue;
            frameValue = mdoc.GetFrameValueString("DocumentDate");
            if (frameValue != null && frameValue != string.Empty)
                d.DocDate = frameValue;
            d.DocType = mdoc.RootMeta.Name;
            frameValue = mdoc.GetFrameValueString("DocumentSubType");
            if (frameValue != null && frameValue != string.Empty)
                d.DocSubType = frameValue;
            frameValue = mdoc.GetFrameValueString("DocumentReference");
            if (frameValue != null && frameValue != string.Empty)
                d.CommunicationId = frameValue;
        }
        #endregion

		#region Containerizer
		/// <summary>
		/// Builds the message, attachment and interchange in one write transaction. Direction comes
		/// from the source message, or is Outbound. The filename is taken from the
		/// ContainerizationFilename frame value, then the FileName frame variable, then the source
		/// attachment's name, else the root name plus ".dat" (root "X" gives "X.dat"). A null Hint
		/// marks that nothing has been appended yet.
		/// </summary>
		ActiveContainerizer CreateContainerizer(Partner sender, Partner recipient, EntityObjectArgs args, EntityContainerizer ec, EntityType et)
		{
			ActiveContainerizer ac = null;
			using(ITransaction trx = App.WriteTransaction())
			{
				Message m = MessageBox.CreateMessage();

                // A failed lock is only logged; the message is still built and used.
                if (!Job.Environment.LockMessage(m))
                {
                    _logContext.Warning("Unable to lock message {0}: {1} -> skipping it", m.Oid, m.DisplayName);
                }

				if(args.Document != null)
					m.Direction = args.Document.Message.Direction;
				else
					m.Direction = MessageDirection.Outbound;
				m.Sender = sender;
				m.Recipient = recipient;
				if(args.DocObject.DocumentFrameVariables[DocumentVars.Subject] != null)
					m.Subject = args.DocObject.DocumentFrameVariables[DocumentVars.Subject] as string;
				else if (args.Document != null && args.Document.Message != null)
					m.Subject = args.Document.Message.Subject;
				else
					m.Subject = string.Empty;
				Attachment a = m.CreateAttachment();
				string interchangeRef = ((MapObjectDocument)args.DocObject).GetFrameValueString("InterchangeReference");
				string wishedFn = ((MapObjectDocument)args.DocObject).GetFrameValueString("ContainerizationFilename");
				string fn = ((MapObjectDocument)args.DocObject).RootMeta.Name + ".dat";
                if (wishedFn != null && wishedFn != string.Empty)
                    fn = wishedFn;
				else if(args.DocObject.DocumentFrameVariables[DocumentVars.FileName] != null)
					fn = args.DocObject.DocumentFrameVariables[DocumentVars.FileName] as string;
				else if (args.Document != null)
					fn = args.Document.Interchange.Attachment.Filename;
					
				a.Filename = fn;
				Interchange ich = a.CreateInterchange();
				ich.Partner = m.Partner;
				ich.OwnLocation = m.OwnLocation;
				ich.EdiReference = interchangeRef;
				SimpleInterchangeAddress recepAddr = null;
				if(m.Recipient != null)
				{
                    // The pre-increment also stores the new value on the partner: a counter of 41
                    // becomes 42 and the reference becomes "42", replacing the frame's
                    // InterchangeReference.
                    if (IncrementInterchangeCounter)
                        ich.EdiReference = (++m.Recipient.LastSentInterchangeReference).ToString();
					AddressBase addr = m.Recipient.GetDefaultAddress(AddressType.EdiIdentificationMin);
					if(addr != null)
					{
						recepAddr = new SimpleInterchangeAddress();
						recepAddr.Name = addr.Name;
						recepAddr.Uri = addr.Uri;
						recepAddr.Options = addr.Options;
						recepAddr.Type = addr.AddressType;
					}
				}
				SimpleInterchangeAddress sendAddr = null;
				if(m.Sender != null)
				{
					AddressBase addr = m.Sender.GetDefaultAddress(AddressType.EdiIdentificationMin);
					if(addr != null)
					{
						sendAddr = new SimpleInterchangeAddress();
						sendAddr.Name = addr.Name;
						sendAddr.Uri = addr.Uri;
						sendAddr.Options = addr.Options;
						sendAddr.Type = addr.AddressType;
					}
				}
				SimpleInterchange iich = new SimpleInterchange();
				iich.Reference = ich.EdiReference;
				iich.Sender = sendAddr;
				iich.Recipient = recepAddr;

				
				// Registers the new message with the job's output.
				Job.OutputMessages.Add(m);
				
				ac = new ActiveContainerizer();
				ac.Recipient = m.Recipient;
				ac.Sender = m.Sender;
				ac.EntityContainerizer = ec;
				ac.FirstEntityType = et;
				ac.Interchange = ich;
				ac.IInterchange = iich;
				ac.Hint = null;
				ac.SourceDocument = args.Document;
				ac.ContainerizationCriteria = GetAdditionalContainerizationCriterias(args.DocObject);
                _logContext.Trace("ContainerizationCriteria: {0}", ac.ContainerizationCriteria);
				trx.Commit();
            }
			return ac;
		}


		/// <summary>
		/// Builds the grouping key from the root's interchange record value and the
		/// ContainerizationCriteria frame value. Values "A" and "B" give "(A)\t(B)", and missing
		/// values leave empty parentheses.
		/// </summary>
		private string GetAdditionalContainerizationCriterias(IMapObjectDocument idoc)
        {
            string ret = string.Empty;
			string ics = string.Empty;
			MapObjectDocument mdoc = idoc as MapObjectDocument;
			if(mdoc.RootMeta.InterchangeRecord != null)
			{
				MetaItem m = mdoc.RootMeta.InterchangeRecord;
				object o = mdoc.Root.GetValue(m);
				if(o != null)
					ics = o.ToString();
			}
			ret = mdoc.GetFrameValueString("ContainerizationCriteria");
			return "(" + ics + ")" + "\t" + "(" + ret + ")";
        }

		/// <summary>
		/// Sender, recipient and configuration are compared by reference, and the first cached
		/// container that passes every filter is returned.
		/// </summary>
		ActiveContainerizer FindContainerizer(Partner sender, Partner recipient, EntityContainerizer ec, EntityType et, IMapObjectDocument idoc, Document newDoc)
		{
			if(ec.Scope == ContainerizationScope.Individual)
				return null;

			foreach(ActiveContainerizer ac in Containerizers)
			{
				if(ac.EntityContainerizer != ec)
					continue;
				if(ac.Recipient != recipient)
					continue;
				if(ac.Sender != sender)
					continue;
				// PerDocumentType also needs the same first entity type, and PerInputFile the same
				// source attachment.
				if(ac.EntityContainerizer.Scope == ContainerizationScope.PerDocumentType && ac.FirstEntityType != et)
					continue;
				// Objects without a source document share a container only with each other.
				if(ac.EntityContainerizer.Scope == ContainerizationScope.PerInputFile && (ac.SourceDocument == null || newDoc == null ? ac.SourceDocument != newDoc : ac.SourceDocument.Interchange.Attachment != newDoc.Interchange.Attachment))
					continue;

				string s = this.GetAdditionalContainerizationCriterias(idoc);
				if(ac.ContainerizationCriteria != s)
				{
                    _logContext.Trace("Custom Containiration keys do not match: '{0}' != '{1}'", ac.ContainerizationCriteria, s);
					continue;
				}

				return ac;
			}
			return null;
		}

		/// <summary>
		/// The key is the type name plus ":" and the subtype when one is given, so "T" with subtype
		/// "S" caches under "T:S". Every name match is kept in turn; the scan stops at the first
		/// one whose subtype fits, or at the first match when no subtype is asked for. If no
		/// subtype fits, the last name match is returned. A null result is cached too, so later
		/// lookups skip the scan.
		/// </summary>
		EntityType FindType(IMapObjectDocument mod)
		{
			MapObjectDocument mdoc = mod as MapObjectDocument;
			string typename = mdoc.RootMeta.MapObjectType.FullName;
			string subtypename = mdoc.GetFrameValueString("DocumentSubType");
			string key = typename;
			if(subtypename != null && subtypename != string.Empty)
				key += ":" + subtypename;
			if(_entityTypeHash == null)
				_entityTypeHash = new Hashtable();
			if(_entityTypeHash.ContainsKey(key) == true)
				return (_entityTypeHash[key] as EntityType);

			if(_accessableTypes == null)
				_accessableTypes = new ArrayList(App.Node.GetAccessableTypes());
			
			EntityType set = null;
			foreach(EntityType t in _accessableTypes)
			{
				if(t.EntityTypeName == typename)
				{
					set = t;
					if(subtypename == null || subtypename == string.Empty || t.DocumentSubType == subtypename)
						break;
				}
			}
			_entityTypeHash[key] = set;
			return set;
		}
		#endregion

		string _msgBoxName;
        [Description("The MessageBox where the created messages will be placed"), TypeConverter(typeof(MsgBoxListTypeConverter))]
		public string MsgBoxName
		{
			set { _msgBoxName = value; }
			get { return _msgBoxName; }
		}

        /// <summary>
        /// On by default, so new interchanges take their reference from the recipient's counter.
        /// </summary>
        bool _incrementInterchangeCounter = true;
        public bool IncrementInterchangeCounter
        {
            set { _incrementInterchangeCounter = value; }
            get { return _incrementInterchangeCounter; }
        }

		bool _searchParentRepository;
		public bool SearchParentRepository
		{
			get{ return _searchParentRepository; }
			set{ _searchParentRepository = value;}
		}

        [field: NonSerialized()]
		private LogContext __lc;
		[Browsable(false)]
		private LogContext _logContext
		{
			get
			{
				if(__lc == null)
				{
					__lc = Job.Environment.CreateLogContext("EntityMessageCreator", string.Empty);
				}
				return __lc;
			}
		}
		# region properties
        [field: NonSerialized()]
		private MessageBox _messageBox = null;
		/// <summary>
		/// A null result is not kept, so the lookup repeats on the next access; once found, the box
		/// stays even if MsgBoxName changes.
		/// </summary>
		private MessageBox MessageBox
		{
			get
			{
				if(_messageBox == null)
				{
					_messageBox = App.FindObject(App.Node.MessageBoxes, "Name", _msgBoxName) as MessageBox;
				}
				return _messageBox;
			}
		}
        #endregion
    }

	/// <summary>
	/// In-memory state of one interchange being filled: who it is for, which configuration and
	/// first type opened it, and the plug-in, writer and hint carried from one append to the next.
	/// </summary>
	internal class ActiveContainerizer
	{
        public IEntityContainerizer Containerizer
        {
            get { return _containerizer; }
            set { _containerizer = value; }
        }
        public IObjectWriter ObjectWriter
        {
            get { return _objectWriter; }
            set { _objectWriter = value; }
        }
		public Partner Recipient;
		public Partner Sender;
		public EntityType FirstEntityType;
        public Interchange Interchange;
		public IEntityInterchange IInterchange;
		public EntityContainerizer EntityContainerizer;
		public IContainerizationHint Hint;
		public string ContainerizationCriteria;
		public Document SourceDocument;

        IEntityContainerizer _containerizer = null;
        IObjectWriter _objectWriter = null;
        /// <summary>
        /// Zero until the first append returns a hint.
        /// </summary>
        public int NumDocumentsWritten
        {
            get
            {
                if (Hint != null)
                    return Hint.NumDocsWritten;
                return 0;
            }
        }
	}
}
