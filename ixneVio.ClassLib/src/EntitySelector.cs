/*
 * Selects documents from a job's input messages and hands them on through the OnEntitiesSelected
 * event. Run walks messages, attachments, interchanges and documents inside one read transaction.
 * It keeps only items whose state and task state both lie below the configured limits, optionally
 * only from interchanges of one partner, and finally those accepted by Match. EntitesSelected
 * applies the same Match to a selection passed in by a previous step, so selectors can be chained.
 * Both paths end in HandleSelection, which fires the event only for a non-empty list.
 */
using System;
using System.Collections;
using System.ComponentModel;

using System.ComponentModel.Design;
using System.Xml.Serialization;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;

using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.Data;
using ixneVio.ClassLib.Jobs;

namespace ixneVio.ClassLib
{
	[Serializable]
	public class EntitySelector : JobStep
	{
#region Construction
		public EntitySelector(){}
#endregion
#region Workflow related code
		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event EntitiesSelected OnEntitiesSelected;

		
#endregion
#region Properties
		[Description("The type that is subject of the selection")]
		[TypeConverter(typeof(EntityTypeTypeConverter))]
		public string SelectEntityTypeName{
			get{return _targetEntityTypeName;}
			set{_targetEntityTypeName = value;}
		}
		
		[Description("The selection strategy")]
		public SelectionStrategyType SelectionStrategy{
			get{return _selectionStrategy;}
			set{_selectionStrategy = value;}
		}
		
		public bool SelectSuccessfullDocs{
			get{return _selectSuccessfullDocs;}
			set{_selectSuccessfullDocs = value;}
		}
		
		public bool TryParentRepositories{
			get{return _tryParentRepositories;}
			set{_tryParentRepositories = value;}
		}

		public TaskMessage TaskStateLimit_less{
			get{return _taskStateLimit_less;}
			set{_taskStateLimit_less = value;}
		}

		public MessageState StateLimit_less{
			get{return _stateLimit_less;}
			set{_stateLimit_less = value;}
		}

		[TypeConverter(typeof(PartnerTNrTypeConverter))]
		public string PartnerTNr{
			get{return _partnerTNr;}
			set{_partnerTNr = value;}													
		}															
		
#endregion

#region Protected

		/// <summary>
		/// Resolves the type from SelectEntityTypeName on first access and caches it in a
		/// non-serialized field, so it is looked up again after deserialization; a null result is
		/// not cached and is retried on every access.
		/// </summary>
		private EntityType SelectEntityType{
			get{
				if (_selectEntityType==null)
					_selectEntityType = FindEntityType(SelectEntityTypeName);
				return _selectEntityType;
			}
		}
																						
#endregion

#region Media Abstraction layer

		[System.ComponentModel.Browsable(false)]
		protected LogContext lc { 
			get		
			{
				if (_lc==null)
					_lc = Job.Environment.CreateLogContext("EntitySelector", SelectEntityTypeName);								
				return _lc;
			}
		}
																
		/// <summary>
		/// Searches the types accessible from the node under that name for one whose Name equals
		/// typeName, and returns null when none matches.
		/// </summary>
		private EntityType FindEntityType(string typeName)
		{
			EntityType et = App.FindObject(App.Node.GetAccessableTypes(typeName), "Name", typeName) as EntityType;
			if (et != null)
				return et;
			else
				return null;
									
		}
		
		/// <summary>
		/// Accepts a bare partner number or the 'TNr - Name' text offered by
		/// PartnerTNrTypeConverter. The text before the first space or hyphen is kept, so '4711 -
		/// Name' becomes '4711'. A separator at position 0 is not cut off. Null or empty input
		/// means no partner filter.
		/// </summary>
		private Partner FindPartner(string partnerTNrName)
		{
			if (partnerTNrName == null || partnerTNrName == string.Empty)
				return null;
			
			int idx = partnerTNrName.IndexOfAny(new char[]{' ','-'});
			if (idx > 0)
				partnerTNrName = partnerTNrName.Substring(0, idx);

			string partnerTNrOnly =  partnerTNrName.Trim();
			
			Partner p = App.FindObject(App.Node.TradingPartners, "TNr", partnerTNrOnly) as Partner;
			// When no partner matches, the error is logged and null is returned, so Run then
			// selects documents of all partners.
			if (p==null)
				lc.Error("Unable to find partner with TNr '{0}'", partnerTNrOnly);
			
			return p;
			
		}
#endregion		
		
		/// <summary>
		/// Always returns Ok; an empty selection simply fires no event.
		/// </summary>
		public override ActionState Run()
		{						
			ArrayList selection = new ArrayList();
			
			lc.Trace("Starting entity collection");
			
			// The traversal and every Match lookup run inside this read transaction; the event is
			// fired only after it has closed.
			using( App.ReadTransaction())
			{
				//Find partner if partner ID is given an reduce selection to that partner:
				Partner selectedPartner = FindPartner(PartnerTNr);
				if (selectedPartner is not null)
					lc.Info("Entities for partner {0} only",selectedPartner.Name);
				
				// Each level uses the same two exclusive limits, compared in enum order. With the
				// defaults Failed and WarningStart, a message in state Failed or with task state
				// WarningStart is skipped together with everything beneath it.
				foreach(Message target in Job.InputMessages)
					if ((target.State < StateLimit_less)
							&& (target.LevelTaskState < TaskStateLimit_less))
						foreach(Attachment att in target.Attachments)
					if ((att.State < StateLimit_less)
							&& (att.LevelTaskState < TaskStateLimit_less))
					foreach(Interchange e in att.Interchanges)
						if ((e.State < StateLimit_less)
							&& (e.LevelTaskState < TaskStateLimit_less))
						{
							// Compares by reference, so only interchanges whose Partner is the
							// very object found above pass.
							if (selectedPartner != null && e.Partner != selectedPartner)
								continue;
							foreach(Document d in e.Documents)
							if ((d.State < StateLimit_less)
								&& (d.LevelTaskState < TaskStateLimit_less))
								if (Match(d))
									selection.Add(d);
						}
			}
			lc.Info("{0} entities in selection",selection.Count);
			HandleSelection(selection);
			return ActionState.Ok;
		}
		
		/// <summary>
		/// Both callers end here. Empty lists are dropped, so subscribers never receive an empty
		/// selection, and nothing is dispatched when no subscriber exists.
		/// </summary>
		protected void HandleSelection(ArrayList documents){
			if (documents.Count == 0)
				return;

			if(OnEntitiesSelected != null)
				ExecutionHelper.Execute(this, OnEntitiesSelected, new EntitySelectionArgs(documents));
		}


		/// <summary>
		/// Chaining entry point: filters the incoming selection by Match only. The state limits and
		/// the partner filter that Run applies are not checked here.
		/// </summary>
		[WorkflowMethod(typeof(EntitiesSelected))]
			public void EntitesSelected(object prevSelector, EntitySelectionArgs args){
				ArrayList filteredSelection = new ArrayList();
			using (App.ReadTransaction()){
			foreach(Document d in args.Documents)
				if (Match(d))
					filteredSelection.Add(d);
			}

			HandleSelection(filteredSelection);
	
		}

		/// <summary>
		/// BySource keeps documents of exactly the selected type. ByTarget keeps a document when
		/// any node mapping converts its type into the selected type. ByTargetTypeSet asks the
		/// document's interchange partner for a type set from its type to the selected type in the
		/// message direction, and rejects documents that have no partner. Any other value accepts
		/// everything.
		/// </summary>
		protected bool Match(Document d)
		{
			
			if (SelectionStrategy == SelectionStrategyType.BySource){
				if (d.EntityType != SelectEntityType)
					return false;
			}else{
				if (SelectionStrategy == SelectionStrategyType.ByTarget){
					MapDef md = null;
					foreach(MapDef m in App.Node.Mappings)
						if (m.SourceEntityType == d.EntityType
							&& m.TargetEntityType == SelectEntityType)
						{
							md = m;
							break;
						}
					if (md == null)
						return false;
				}else // BySet
				if (SelectionStrategy == SelectionStrategyType.ByTargetTypeSet){
					Partner part = d.Interchange.Partner;
					if (part == null)
						return false;

					TypeSet ts = part.FindTypeSet(d.Message.Direction, d.EntityType, SelectEntityType);
					if (ts is not null) // we have found a typeset from this document to the target entity type, so we accept it
						return true;
					else
						return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Exclusive upper limits used by Run: an item passes only when it lies below both.
		/// </summary>
		private TaskMessage _taskStateLimit_less = TaskMessage.WarningStart;
		private MessageState _stateLimit_less = MessageState.Failed;

#region Members
		[NonSerialized]
		private EntityType _selectEntityType;

		[NonSerialized]
		private LogContext _lc;
		private string _targetEntityTypeName;
		private SelectionStrategyType _selectionStrategy = SelectionStrategyType.BySource;
		private bool _selectSuccessfullDocs = false;
		private bool _tryParentRepositories = false;
		private string _partnerTNr;

		/// <summary>
		/// Each value picks one branch of Match.
		/// </summary>
		public enum SelectionStrategyType{
			BySource,
			ByTarget,
			ByTargetTypeSet
		}
#endregion	
	}

}
