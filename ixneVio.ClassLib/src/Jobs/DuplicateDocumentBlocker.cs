/*
 * Flags duplicate documents. For each selected document, it finds stored documents with the same
 * type and number, and optionally the same subtype and a minimum state. It raises a
 * DuplicateDocument task when another such document is in the configured message box with the same
 * system and trading partner. Single-entity events become a one-element selection and follow the
 * same path, and each selection is checked in one write transaction.
 */
using System;
using System.ComponentModel;
using System.Collections;

using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;

namespace ixneVio.ClassLib.Jobs
{
	/// <summary>
	/// Summary description for DuplicateDocumentBlocker.
	/// </summary>
	[Serializable, LazySerialize]
	public class DuplicateDocumentBlocker : WorkflowBox
	{
		[NonSerialized]
		private LogContext _lc;

		[Browsable(false)]
		private LogContext _logContext
		{
			get
			{
				if(_lc == null)
					_lc = this.Job.Environment.CreateLogContext("DuplicateDocumentBlocker", this.Name);
				return _lc;
			}
		}

		private MessageState _stateToCheckGreaterOrEqual = MessageState.Failed;

		public MessageState StateToCheckGreaterOrEqual
		{
			get { return  _stateToCheckGreaterOrEqual; }
			set { _stateToCheckGreaterOrEqual = value; }
		}
	

		private string _msgBoxName;
		[Description("The MessageBox where the duplicates will be searched in"),
		TypeConverter(typeof(MsgBoxListTypeConverter))]
		public string MsgBoxName
		{
			get { return _msgBoxName; }
			set { _msgBoxName = value; }
		}

		private MessageBox _messageBox;

		/// <summary>
		/// Looked up by MsgBoxName among the node's message boxes on first use, then kept once
		/// found.
		/// </summary>
		private MessageBox MessageBox
		{
			get 
			{
				if(_messageBox == null)
					_messageBox = this.Job.Environment.App.FindObject(this.Job.Environment.App.Node.MessageBoxes, "Name", MsgBoxName) as MessageBox;
				return _messageBox;
			}
		}
		[WorkflowMethod(typeof(EntitiesSelected))]
		public void HandleSelection(object selector, EntitySelectionArgs args) 
		{
			_logContext.Enter("EntitiesSelected");
			if (args.Documents == null)
			{
				_logContext.Warning("No Selection");
				return;
			}

				try
				{
					_logContext.Trace("{0} Document(s) selected", args.Documents.Count);

					using (ITransaction t = Job.Environment.App.WriteTransaction())
					{
						foreach(Document d in args.Documents)
						{
							Query QDocuments = Job.Environment.App.CreateQuery(typeof(Document));
							QDocuments.Criterion =  QDocuments.Field("DocType") == d.DocType &		
								QDocuments.Field("DocNumber")==d.DocNumber ;
							// The subtype is compared only when the selected document has one.
							if(d.DocSubType != null)
								QDocuments.Criterion &= QDocuments.Field("DocSubType")==d.DocSubType;
							// A threshold whose numeric value is 0 or less turns off the state
							// filter.
							if((int)StateToCheckGreaterOrEqual > 0)
								QDocuments.Criterion &= QDocuments.Field("State") >= StateToCheckGreaterOrEqual;

							// Candidates are scanned only when the query finds more than one
							// document. Only the first matching other document raises the task,
							// and then the scan stops.
							if(QDocuments.Execute().Count > 1)
							{
								foreach( Document od in QDocuments.Execute())
								{
									if(od != d && od.Message.MessageBox == MessageBox && od.SystemPartner == d.SystemPartner  && 
										od.TradingPartner == d.TradingPartner )
									{
										Job.Environment.AddTask(TaskMessage.DuplicateDocument, "Document " + d.DisplayName, d, d);
										break;
									}
								}
							}
						}
						t.Commit();
					}
				}
			finally
			{
				_logContext.Leave();
			}
		}

		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void HandleEntitiy(object sender, EntityObjectArgs args) 
		{
			ArrayList docs = new ArrayList();
			docs.Add(args.Document);
			EntitySelectionArgs esa = new EntitySelectionArgs(docs);
			this.HandleSelection(this, esa);
		}


	}
}
