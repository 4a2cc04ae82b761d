/*
 * Workflow step that sets a configured message state and info text on the documents it receives,
 * either as a selection or as a single document. HandleEntitiy wraps the single document in a
 * one-element selection and calls HandleSelection. Both entries therefore share the same filtering
 * and a single write transaction per call.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;

using Quavito.Eva.Core;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;


namespace ixneVio.ClassLib.Jobs
{
	[Serializable]
	[LazySerialize]
	public class EntityStatusSetter : WorkflowBox 
	{
		[System.ComponentModel.Browsable(false)]
		private LogContext _logContext {
			get
				{
					if (_lc==null)
						_lc = Job.Environment.CreateLogContext("EntityStatusSetter", string.Empty);	
					return _lc;
				}
		}
		
		public EntityStatusSetter() {}
		
		/// <summary>
		/// Default state applied when none is configured.
		/// </summary>
		private MessageState _stateToSet = MessageState.Scheduled;
		
		public MessageState StateToSet{
			get{return _stateToSet;}
			set{_stateToSet = value;}
		}
	
		public string StateInfo{
			get{return _stateInfo;}
			set{_stateInfo = value;}
		}
	
		/// <summary>
		/// When false, documents whose task state is WarningStart or above are skipped; when true,
		/// they are changed as well.
		/// </summary>
		public bool ChangeFailedDocuments{
			get{return _changeFailedDocuments;}
			set{_changeFailedDocuments = value;}
		}
	
		[WorkflowMethod(typeof(EntitiesSelected))]
		public void HandleSelection(object selector, EntitySelectionArgs args)
		{
			
			_logContext.Enter("EntitiesSelected");
			
			// A null list ends the call with a warning and changes nothing.
			if (args.Documents == null){
				_logContext.Warning("No Selection");
				return;
			}	
			
			try{
				_logContext.Trace("{0} Document(s) selected", args.Documents.Count);
			
				// All state changes are committed together after the loop. If ChangeState throws,
				// Commit is not reached, and the finally block still logs Leave.
				using(ITransaction t = Job.Environment.App.WriteTransaction()){
					foreach(Document d in args.Documents){
					
						if (!ChangeFailedDocuments
								&& d.TaskState >= TaskMessage.WarningStart){
							_logContext.Trace("Ignoring failed document : {0} {1}", d.DocType, d.DocNumber);
							continue;
						}
					
						_logContext.Trace("Changing DocumentState for : {0} {1} to {2}", d.DocType, d.DocNumber, StateToSet);
						d.ChangeState(StateToSet, StateInfo);
					}
					t.Commit();
				}
			}finally{
				_logContext.Leave();
			}
		}
		
		[WorkflowMethod(typeof(EntityObjectHandler))]
			public void HandleEntitiy(object sender, EntityObjectArgs args){
			ArrayList ar = new ArrayList();
			
			ar.Add (args.Document);
			
			EntitySelectionArgs esa = new EntitySelectionArgs(ar);
			
			HandleSelection(this, esa);
		}	
				
		
#region private
		private string _stateInfo;
		private bool _changeFailedDocuments;

		[NonSerialized]
		private LogContext _lc;
#endregion
		
	}
}
