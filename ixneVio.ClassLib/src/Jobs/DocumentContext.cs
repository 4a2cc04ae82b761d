/*
 * Holds the types passed to workflow handlers and mapping events. DocumentContext copies a
 * Document's identifying fields, collects task infos and switches its State to Error when an
 * error-range message is added. The two event-args classes wrap a lazily created DocumentContext
 * and expose its document and state. MapObjectDocumentRunner calls each subscriber of a handler in
 * turn and stops at the first one that leaves the state at Error.
 */
using System;
using System.Collections;

using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;


namespace ixneVio.ClassLib.Jobs
{
	public class WorkflowArgs : System.EventArgs
	{
		private WorkflowBox _sender;
		
		public WorkflowArgs()
		{
		}

		public WorkflowArgs(WorkflowBox sender)
			: this()
		{
			_sender = sender;
		}

		public WorkflowBox Sender
		{
			get { return _sender; }
			set { _sender = value; }
		}
	}

	public class DocumentTaskInfo
	{
		public TaskMessage TaskMessage;
		public string Info;

		public DocumentTaskInfo()
		{ }

		public DocumentTaskInfo(TaskMessage tm, string info)
		{TaskMessage = tm; Info = info;}

	} 

	/// <summary>
	/// Kontext des zur Verrabeitung stehenden dokuments
	/// </summary>
	public class DocumentContext
	{
		private Document _originDocument;
		private ActionState _state;

		private string	_docType;
		private string	_docSubType;
		private string	_docNumber;
		private string	_docStandard;
		private string	_docCommunicationId;

		
		ArrayList		_infos = new ArrayList();

		public DocumentContext(){}

		public DocumentContext(Document d)
		{
			OriginDocument = d;
		}

		public Document OriginDocument
		{
			get { return _originDocument; }
			set { AssignDocument(value); }
		}

		public string DocType
		{
			get { return _docType; }
			set { _docType = value; }
		}

		public string DocSubType
		{
			get { return _docSubType; }
			set { _docSubType = value; }
		}


		public string DocNumber
		{
			get { return _docNumber; }
			set { _docNumber = value; }
		}

		public string DocStandard
		{
			get { return _docStandard; }
			set { _docStandard = value; }
		}

		public string DocCommunicationId
		{
			get { return _docCommunicationId; }
			set { _docCommunicationId = value; }
		}



		/// <summary>
		/// The fields are copied once, so later setter changes affect only this context and not the
		/// document. d must not be null, because its fields are read directly.
		/// </summary>
		private void AssignDocument(Document d)
		{
			_originDocument			= d;
			_docType				= d.DocType;
			_docSubType				= d.DocSubType;
			_docNumber				= d.DocNumber;
			_docStandard			= d.StandardMain;
			_docCommunicationId		= d.CommunicationId;
		}


		public ActionState State
		{
			get { return _state; }
			set { _state = value; }
		}

		public void AddInfo(TaskMessage tm, string info)
		{
			// Any message at or above ErrorStart marks the context as failed, and adding lower
			// messages never resets the state.
			if(tm  >=TaskMessage.ErrorStart)//Errors
				_state = ActionState.Error;
			_infos.Add(new DocumentTaskInfo(tm, info));
		}

		public ArrayList Infos
		{
			get { return _infos; }
		}
		


	}

	public class DocumentTransformedArgs : EventArgs
	{
		private DocumentContext	_docContext;
		public MapObjectDocument SourceDocument;
		public MapObjectDocument TargetDocument;
		public object TargetObject;

		public DocumentContext DocContext
		{
			get 
			{
				// Created on first access, so OriginDocument and ResultState work without
				// assigning a context first.
				if(_docContext == null)
					_docContext = new DocumentContext();
				return _docContext; 
			}
			set { _docContext = value; }
		}

		public Document OriginDocument
		{
			get { return DocContext.OriginDocument;}
			set { DocContext.OriginDocument = value;}
		}

		public ActionState ResultState
		{
			get {  return DocContext.State; }
			set {DocContext.State = value; }
		}
	
	}

	/// <summary>
	/// Liste mit DocumentContext
	/// </summary>
	public class DocumentContextList : CollectionBase
	{
		public void AddRange(ICollection docs)
		{
			// Each Document is wrapped in a new DocumentContext. Anything else, null included,
			// throws, and items added before the throw stay in the list.
			foreach(object o in docs)
			{
				if(o is DocumentContext)
					Add(o as DocumentContext);
				else if(o is Document)
					Add( o as Document);
				else 
					throw new Exception("Cannot add object to documentList" + o);
			}
		}

		public void Add(DocumentContext dc)
		{
			InnerList.Add(dc);
		}

		public void Add(Document d)
		{
			InnerList.Add(new DocumentContext(d));
		}

		public DocumentContext this[int index]
		{
			get { return (DocumentContext)InnerList[index]; }
			set { InnerList[index] = value;}
		}
	}


	public class MapObjectDocumentArgs : EventArgs
	{
		private DocumentContext	_docContext;
		public MapObjectDocument Document;

		
		public DocumentContext DocContext
		{
			get 
			{
				if(_docContext == null)
					_docContext = new DocumentContext();
				return _docContext; 
			}
			set { _docContext = value; }
		}

		public Document OriginDocument
		{
			get { return DocContext.OriginDocument;}
			set { DocContext.OriginDocument = value;}
		}

		public ActionState ResultState
		{
			get {  return DocContext.State; }
			set {DocContext.State = value; }
		}
	
	}

	public class MapObjectDocumentRunner
	{
		public static bool Run(MapObjectDocumentHandler handler, object sender, MapObjectDocumentArgs e)
		{
			return RunAction(handler, sender, e) == ActionState.Ok;
		}

		public static ActionState RunAction(MapObjectDocumentHandler handler, object sender, MapObjectDocumentArgs e)
		{
			// Checks ResultState after each subscriber. With three subscribers where the second
			// sets Error, the third is not called and Error is returned. A subscriber's exception
			// reaches the caller wrapped by DynamicInvoke.
			foreach(Delegate del in handler.GetInvocationList())
			{
				del.DynamicInvoke(new object[] {sender, e});
				if(e.ResultState == ActionState.Error)
					return e.ResultState;
			}
			return ActionState.Ok;
		}
	}
}
