/*
 * Workflow step that converts an incoming mapped document object with a mapping and fires
 * OnEntityTransformed once for each resulting document. HandleEntitiyObject finds a mapping for
 * the document's partner, direction and root type through FindMapDef, then runs it through
 * Transform in a write transaction. On failure it files a TransformationException task instead of
 * firing. FindMapDef chooses the mapping by the configured strategy. It caches its results, along
 * with the node's types and mappings, in non-serialized fields that last for the life of the
 * instance and are rebuilt after deserialization.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;
using System.ComponentModel.Design;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Exception = System.Exception;

using Quavito.Collections;


using ixneVio.Api;
using ixneVio.Data;

using ixneVio.BaseLib;

using ixneVio.ClassLib.Maps;

#pragma warning disable 0169

namespace ixneVio.ClassLib.Jobs
{
	[Serializable]
	[LazySerialize]
	public class EntityTransformer: WorkflowBox
	{
#region Construction
		public EntityTransformer(){}
#endregion
		
#region Props
		[Description("defines how the mapping for this transformation will be found")]
		public MappingSelectionStrategy SelectionStrategy{
			get{return _selectionStrategy;}
			set{_selectionStrategy = value;}
		}
	
		[System.ComponentModel.TypeConverter(typeof(EntityTypeTypeConverter))]
		[Description("The target type that should result from this transformation")]
		public string TargetEntityTypeName{
			get{return _targetEntityTypeName;}set{_targetEntityTypeName = value;}
			
		}
		
		[System.ComponentModel.TypeConverter(typeof(MapDefListTypeConverter))]
		[Description("The Mapping that will be used for selcted documents")]
		public string MappingName{
			get{return _MappingName;}
			set{_MappingName = value;}
			
		}
		
#endregion
#region Routing
		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event EntityObjectHandler OnEntityTransformed;

		[System.ComponentModel.Browsable(false)]
		private LogContext _logContext {
			get
				{
					if (__lc==null)
						__lc = Job.Environment.CreateLogContext("EntityTransformer", string.Empty);
					return __lc;
				}
		}

		protected LogContext LogContext {
			get { return _logContext; }
		}

		[WorkflowMethod(typeof(EntityObjectHandler))]
			public void HandleEntitiyObject(object sender, EntityObjectArgs args){
			Document doc = args.Document;

      LogContext.Enter("HandleEntityObject");
      try
      {
				MapDef mapDef=null;
				using(App.ReadTransaction())
				{
					LogContext.Trace("Document: {0}", args.Document);
		
					Partner p = null;
					MessageDirection dir = MessageDirection.Unknown;
					// Without a Document, the partner stays null and the direction stays Unknown,
					// so ByPartnersPreference can only fall back to MappingName. The root type
					// name always comes from DocObject, cast to MapObjectDocument.
					if (args.Document != null){
						p = args.Document.Interchange.Partner;
						dir = args.Document.Message.Direction;
					}
				
					mapDef = FindMapDef(p, dir, ((MapObjectDocument)args.DocObject).RootMeta.MapObjectType.FullName);
				}	

				// A missing mapping is filed as a task against the document and ends the call
				// without firing.
				if (mapDef == null)
				{
					_logContext.Error("Unable to find mapping");
					Job.Environment.AddTask(TaskMessage.TransformationException, 
						"cannot find mapping", args.Document, args.Document);
					return;
				}
			
      		// CurMapDef holds the last mapping used; Transform and the failure report below both
      		// read it.
      		if (mapDef != CurMapDef)
			{
				CurMapDef = mapDef;
			}

			MapObjectDocumentSet transformedDocSet;
			bool success = Transform(CurMapDef, args.DocObject, out transformedDocSet, doc);
		
			// The task text lists the mapping's issues. It points at the worst resolvable object,
			// or at the mapping definition when the issues name none.
			if (!success) 
				{
					Mapping map = CurMapDef.Mapping as Mapping;
					string msg = "Mapping "+mapDef.Name+" failed: \r\n\r\n"+ map.Issues.ToString();
            	    		object worstResolvObject = map.Issues.WorstResolvObject;
                    			if(worstResolvObject is null)
                		 		worstResolvObject = CurMapDef;
                			Job.Environment.AddTask(TaskMessage.TransformationException, msg, args.Document, worstResolvObject);
				}
			else 
				{
				 // Nothing fires when the mapping produced no documents.
				 if (transformedDocSet != null && transformedDocSet.Count > 0)
					FireEntityTransformed(args.Document, transformedDocSet);
				}
      	}
      	finally
      	{
        	_logContext.LogLeave();
      	}
		}
		
		/// <summary>
		/// Skips the loop when there are no subscribers; FireOneEntityTransformed also drops
		/// results without a Root.
		/// </summary>
		private void FireEntityTransformed(Document d, MapObjectDocumentSet transformedDocSet)
		{
			if (OnEntityTransformed is null)
			return;
			
			foreach(MapObjectDocument doc in transformedDocSet)
			FireOneEntityTransformed(d, doc);
		}
		
		protected void FireOneEntityTransformed(Document d, ixneVio.ClassLib.Maps.MapObjectDocument doc)
		{
			if (OnEntityTransformed is null)
				return;
			
			if (doc.Root is null)
				return;
			
			// Each event carries the original source Document together with one resulting document
			// object.
			EntityObjectArgs args = new EntityObjectArgs(d, doc);
			
			ExecutionHelper.Execute(this, OnEntityTransformed, args);
		}

		#region private
		/// <summary>
		/// The cache key joins partner name, direction and type name, for example 'Part: P, Dir:
		/// Unknown, type A.B', or 'Part: , ...' when there is no partner. Only found mappings are
		/// stored, so a miss is searched again on every call.
		/// </summary>
		protected MapDef FindMapDef(Partner p, MessageDirection direction, string typeName)
      	{	
		
		MapDef mapDef = null;
	
		#region Optimizations	
		string partnerInfo = $"Part: {(p?.Name)}, Dir: {direction}, type {typeName}";
		// The first call only creates the table and skips the lookup, since the table is still
		// empty.
		if (_mapHash == null)
			_mapHash = new Hashtable();
		else
			{
				mapDef = _mapHash[partnerInfo] as MapDef;
				if (mapDef != null)
					return mapDef;
			}
		// The node's types and mappings are read once here and reused by all later calls on this
		// instance.
		if (_accessableTypes == null)
			_accessableTypes = new ArrayList(App.Node.GetAccessableTypes());
		
		// The source type is the accessible type whose EntityTypeName equals the root object's
		// full type name; it may be null, in which case no mapping will match it.
		EntityType sourceEntityType = App.FindObject( _accessableTypes, "EntityTypeName", typeName) as EntityType;
		if (_accessableMappings == null)
			_accessableMappings = new ArrayList(App.Node.GetAccessibleMappings());
		#endregion Optimizations
		
		
		switch(_selectionStrategy)
		{
			// Takes the first mapping, in list order, from the source type to TargetEntityType.
			case MappingSelectionStrategy.ByTargetType:
        		foreach(MapDef m in _accessableMappings)
        			if (m.SourceEntityType == sourceEntityType
        				&& m.TargetEntityType == TargetEntityType)
        				{
        					mapDef = m;
        					break;
        				}
        				
        		break;
			case MappingSelectionStrategy.ByFixedMapping:
 				mapDef = App.FindObject( _accessableMappings, "Name", _MappingName) as MapDef;
        		break;
			// Uses the partner's type set for this direction and type pair. When there is none, it
			// falls back to MappingName if one is set.
			case MappingSelectionStrategy.ByPartnersPreference:
				if (p is not null)
				{
					TypeSet ts = p.FindTypeSet(direction, sourceEntityType, TargetEntityType);
					if (ts != null)
						mapDef = ts.Mapping;
				}
				if (mapDef is null && _MappingName != null && _MappingName != string.Empty)
					mapDef = App.FindObject( _accessableMappings, "Name", _MappingName) as MapDef;
				
				break;				
		}

		if (mapDef != null)
			_mapHash[partnerInfo] = mapDef;
		
		return mapDef;
	}
        	
         /// <summary>
         /// Builds a MappingContext with the app, the environment and the source Document, attaches
         /// it and the log context to the mapping, initializes the mapping with the source object
         /// and executes it. Returns true only when Execute succeeds; exceptions are logged and
         /// yield false. Commit follows the try/catch, so the transaction is committed in both
         /// cases.
         /// </summary>
         bool Transform(MapDef md, IMapObjectDocument idoc, out MapObjectDocumentSet transformedDocSet, Document d)
         {

         bool success = false;
		 transformedDocSet = null;

		using (ITransaction t = Job.LocalApp.WriteTransaction())
		{
             try
             	{
                  // source
				 Mapping map = md.Mapping as Mapping;
				 MappingContext mc = new MappingContext(map);
				 mc.App = Job.Environment.App;
				 mc.ProcessEnvironment = Job.Environment;
				 mc.Doc = d;
				 map.Context = mc;
				 map.LogContext = _logContext;
				 map.InitializeExecute((MapObjectDocument)idoc);
      
	            // execute job
				if (map.Execute()){
					transformedDocSet = map.TargetDocumentSet;				
					success = true;
				}else
					_logContext.Error("MapDocument failed");
             	}
             catch (Exception exc)
             	{		
		        _logContext.Exception(exc);
             	}				
			t.Commit();
		}

		return success;
         }

		#endregion private

/////////////////////////////////
		#region uncritical member variables (PStore independent)

		protected MapDef CurMapDef
		{
			get { return _curMapDef; }
			set { _curMapDef = value; }
		}

		#endregion uncritical member variables (PStore independent)
#endregion		
	
#region Members
			public enum MappingSelectionStrategy{
			ByTargetType,
			ByFixedMapping,
			ByPartnersPreference
		}
		
			/// <summary>
			/// Default strategy: the mapping named by MappingName.
			/// </summary>
			private MappingSelectionStrategy _selectionStrategy = MappingSelectionStrategy.ByFixedMapping;
			private string _targetEntityTypeName;
			private string _MappingName;
			[NonSerialized]
			private EntityType _targetEntityType;
			
			#region Optimizations
			/// <summary>
			/// Maps cache-key strings built in FindMapDef to the MapDef found for them.
			/// </summary>
			[NonSerialized]
			private Hashtable _mapHash;
			[NonSerialized]
			private ArrayList _accessableTypes;
			[NonSerialized]
			private ArrayList _accessableMappings;
			#endregion Optimizations
			
			[NonSerialized]
			private MapDef _curMapDef;

			/// <summary>
			/// Resolved by name from the accessible types on first use; a null result is looked up
			/// again on the next access.
			/// </summary>
			private EntityType TargetEntityType{
			get{
				if (_targetEntityType == null)
					_targetEntityType = App.FindObject(App.Node.GetAccessableTypes( TargetEntityTypeName), "Name", TargetEntityTypeName) as EntityType;
				return _targetEntityType;
				}
			}
		
#endregion		
			[NonSerialized]
			private LogContext __lc;

	}
}
