#define CHECK_INSTANCE_TABLE

using Quavito.Collections;
using Quavito.Goma.Attributes;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Criterions;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Quavito.Eva.Core.Persistence.Rdb.ChangeLog;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence.Rdb
	{
	/// <summary>
	/// Löschen der Daten
	/// </summary>
	internal class Deletor:IDeletor
		{
		#region object members

		private DbAdapter.Capabilities _dbCapabilities;
		private System.Collections.Hashtable _deletedInstances = new System.Collections.Hashtable();
		private System.Collections.Hashtable _deletedCreatedInstances = new System.Collections.Hashtable();
		private readonly Context _context;
		private ChangedData _changedData;
		private ChangeLog.ChangeLog _changeLog;

		#endregion
		#region construction and destruction

		internal Deletor (Context context)
			{
			_context = context;
			_dbCapabilities = _context.Session.Capabilities;
			}
		#endregion

		#region properties

		private bool _deleteLogical = false;
		/// <summary>
		/// default is false
		/// </summary>
		public bool DeleteLogical
		{
			get{ return _deleteLogical; }
			set{ _deleteLogical = value; }
		}
		#endregion

		#region public methods

		public void DeleteObject (Data data)
			{
			if(GomaTrace.ChangeLogDeletorSwitch.TraceInfo)
				{
				GomaTrace.WriteData (data, "DeleteObject", GomaTrace.ChangeLogDeletorTag);
				}
#if CHECK_INSTANCE_TABLE
			TransactionMissingEventResult missingTransactionEventResult = null;
			if(DataState.Created != data.State)
				{
				missingTransactionEventResult = _context.TxCheck (TXType.Write);
				data.ValidateCached();
				}
#endif
			try
				{
				// exit if data already deleted
				ChangedData changedData = _context.ChangedDataManager.CurrentChangedData;
				if((changedData != null) && (changedData.ContainsDeleted(data)))
					{
					return;
					}
				try
					{
					_deletedInstances.Clear ();
					_deletedCreatedInstances.Clear ();
					using(Transaction writeTransaction = _context.WriteTransaction ())
						{
						_changedData = _context.ChangedDataManager.CurrentChangedData;
						// retrieve accociated change log.
						_changeLog = (ChangeLog.ChangeLog)_changedData.ChangeLog;
						EvalDeleted (data, true, false, null);
						writeTransaction.Commit ();
						}
					}
				catch (System.Exception exception)
					{
					try
						{
						if (null != missingTransactionEventResult)
							{
							missingTransactionEventResult.CloseWithException (exception);
							}
						}
					catch	// avoid loosing original exception
						{}
					throw;
					}
				}
			finally
				{
#if CHECK_INSTANCE_TABLE
				if(null != missingTransactionEventResult)
					{
					missingTransactionEventResult.Dispose();
					}
#endif
				}
			}

		internal void EvalDeleted (Data data, bool clientDelete, bool callDeleteMethod, Data container)
			{
			MetaClass metaClass = data.MetaClass;
			if (!IsDeleting(data))
				{
				_deletedInstances.Add (data, true);
				if (DataState.Created == data.State)
					{
					_deletedCreatedInstances.Add (data, true);
					}
				data.RaiseDeleting ();
				if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
					{
					GomaTrace.WriteData (data, "EvalDeleted", GomaTrace.ChangeLogDeletorTag);
					}

				// logisch löschen, falls möglich 
				if (DeleteLogical && metaClass.DeleteInstancesLogical)
					{
					metaClass.SetLogicalDeleted (data, true);
					throw new Quavito.Services.Exceptions.Exception("this par should be used for extended delete operations");
					}
				_changedData.AddDeleted (data, false);
				// Eintrag ins Change Log dirigieren		
				_changeLog.AddDelete (data);

				// nur die Relations behandeln, die Instanzen enthalten
				System.Collections.Hashtable persistentRelations = new System.Collections.Hashtable ();
				System.Collections.Hashtable persistentReferences = new System.Collections.Hashtable ();
				foreach (MetaRelation metaRelation in metaClass.Relations)
					{
					EvalRelation (data, metaRelation);
					}
				foreach (MetaReference metaReference in metaClass.References)
					{
					EvalReference (data, metaReference, persistentRelations, persistentReferences);
					}
				EvalUnidirectionalReferences(data);
				DeleteArgs deleteArgs;
				if(callDeleteMethod && (null != metaClass.DeleteMethod))
					{
					deleteArgs = new DeleteArgs();
					if(null!=container)
						{
						deleteArgs.SetCascadingContainer(container.Instance);
						}
					metaClass.CallDeleteMethod (data, deleteArgs);
					}

				// neuen Status der Instanz setzen
				if (DataState.Created == data.State)
					{
					data.State = DataState.DeletingCreated;
					}
				else
					{
					data.State = DataState.Deleting;
					}

				// jetzt nur noch persistente Relations eintragen 
				object oldValue;
				InstanceRow instanceRow;
				object relationValue;

				foreach (MetaRelation metaRelation in metaClass.Relations)
					{
					if (persistentRelations.Contains (metaRelation))	// nicht nur wegen persistent Check
						{
						if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
							{
							GomaTrace.WriteData (data, "Eval relation: set " + metaRelation.Field.Name + " = null", GomaTrace.ChangeLogDeletorTag);
							}
						data[metaRelation.Field] = null;
						}
					}
				foreach (MetaReference metaReference in data.MetaClass.References)
					{
					if (persistentRelations.Contains (metaReference))
						{
						if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
							{
							GomaTrace.WriteData (data, "Eval reference: set " + metaReference.Field.Name + " = null", GomaTrace.ChangeLogDeletorTag);
							}
						data[metaReference.Field] = null;
						}
					if (persistentReferences.Contains (metaReference))
						{
						instanceRow = (InstanceRow)data;
						relationValue = instanceRow.GetFKeySideReferenceWithoutLoad(metaReference.Field, out oldValue);
						if (null != relationValue)
							{
							if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
								{
								GomaTrace.WriteData (data, "Eval reference: set " + metaReference.Field.Name + " = null", GomaTrace.ChangeLogDeletorTag);
								}
							data[metaReference.Field] = null;
							}
						else
							{
							if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
								{
								GomaTrace.WriteData (data, "Eval reference: SetFKeySideReferenceWithoutLoadToNull was: " + oldValue.ToString (), GomaTrace.ChangeLogDeletorTag);
								}
							_changeLog.AddChangedReference (data, metaReference.Field, oldValue, null);
							instanceRow.SetFKeySideReferenceWithoutLoadToNull (metaReference.Field);
							}
						}
					}
				data.RaiseDeleted ();
				}
			}

		private void EvalUnidirectionalReferences(Data data)
		{
			if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
			{
				System.Text.StringBuilder msg=new System.Text.StringBuilder();
				msg.Append("Eval unidirectional references ");
				GomaTrace.WriteData (data, msg.ToString(), GomaTrace.ChangeLogDeletorTag);
			}
			System.Collections.ArrayList MetaUnidirectionals = data.Context.UnidirectionalReferences(data.MetaClass);
			if(null!=MetaUnidirectionals)
			{
				foreach(object instance in MetaUnidirectionals)
				{
					MetaReference metaReference = instance as MetaReference;
					if(null!=metaReference)
					{
						if(GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
						{
							System.Text.StringBuilder msg=new System.Text.StringBuilder();
							msg.Append("Eval unidirectional reference: ");
							msg.Append(metaReference.Name);
							GomaTrace.WriteData (data, msg.ToString(), "ChangeLog.Deletor");
						}
						EvalUnidirectionalReferenceToOtherObjects(metaReference, data);
						EvalUnidirectionalReferenceToThisObject(metaReference, data);
					}
					else
					{
						MetaRelation metaRelation = (MetaRelation)instance;
						if(GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
						{
							System.Text.StringBuilder msg=new System.Text.StringBuilder();
							msg.Append("Eval unidirectional relation: ");
							msg.Append(metaRelation.Name);
							GomaTrace.WriteData (data, msg.ToString(), GomaTrace.ChangeLogDeletorTag);
						}
						Quavito.Eva.Core.Persistence.MetaRelationship relationship=metaRelation.Relationship;
						if(null!=relationship.MappingTable)
						{
							if(object.ReferenceEquals(relationship.FirstClass, relationship.SecondClass))
							{
								if(!this.IsDeletingCreated(data))
								{
									relationship.MappingTable.DeleteDataInDB(data, true);
									relationship.MappingTable.DeleteDataInDB(data, false);
								}
								else
								{
									relationship.MappingTable.DeleteDataInDB(data, true);
									relationship.MappingTable.DeleteDataInDB(data, false);
								}
							}
							else
							{
								bool ref1=null!=relationship.FirstMember ? object.ReferenceEquals(relationship.FirstMember.Field, metaRelation.Field) : !object.ReferenceEquals(relationship.SecondMember.Field, metaRelation.Field);
								if(!this.IsDeletingCreated(data))
								{
									relationship.MappingTable.DeleteDataInDB(data, !ref1);
								}
								else
								{
									relationship.MappingTable.DeleteDataInDB(data, !ref1);
								}
								_changeLog.AddMappingTable(relationship.MappingTable);
							}
						}
					}
				}
			}
		}

		private void EvalUnidirectionalReferenceToOtherObjects(MetaReference metaReference, Data data)
		{
			Quavito.Eva.Core.Persistence.MetaField field=metaReference.Field;
			Quavito.Eva.Core.Persistence.MetaClass metaClass=field.MetaClass;
			bool cascadingDelete=(false);
			bool restricted=(false);
			switch(metaReference.OppositeConstraint)
			{
			case RelationConstraint.DefaultCascade:
			case RelationConstraint.DbCascade:
				if(!_dbCapabilities.CascadingDeleteFkeySide)
				{
					restricted=(true);
				}
				else
				{
					cascadingDelete=(true);
				}
				break;
			case RelationConstraint.ClientCascade:
				restricted=(true);
				break;
			}
			if(restricted || cascadingDelete)
			{
				Quavito.Eva.Core.Persistence.Query query=metaClass.CreateQuery();
				query.Criterion = query.Field(field.Name)==data.Instance;
				if(cascadingDelete)
				{
					query.SetSearchInCacheOnly();
				}
				Quavito.Collections.IReadSet resultSet=query.Execute();
				Data otherData;
				foreach(object otherInstance in resultSet)
				{
					otherData=metaClass.GetData(otherInstance);
					EvalDeleted(otherData, restricted, true, data);
				}
			}
		}

		private void EvalUnidirectionalReferenceToThisObject(MetaReference metaReference, Data data)
		{
			Quavito.Eva.Core.Persistence.MetaField field=metaReference.Field;
			Quavito.Eva.Core.Persistence.MetaClass metaClass=field.MetaClass;
			Quavito.Eva.Core.Persistence.Query query=metaClass.CreateQuery();
			if(field.IsEmbeddedField)
			{
				EmbeddedMetaField embeddedField=field as EmbeddedMetaField;
				Quavito.Eva.Core.Persistence.Criterions.Criterion criterion=new Quavito.Eva.Core.Persistence.Criterions.Criterion(embeddedField.ContainerMetaField.Column);
				query.Criterion = criterion==data.OidValue;
				metaClass = embeddedField.ContainerMetaField.MetaClass;
			}
			else
			{
				query.Criterion = query.Field(field.Name)==data.Instance;
			}
			Quavito.Collections.IReadSet resultSet=query.Execute();
			Data otherData;
			string msg;
			foreach(object otherInstance in resultSet)
			{
				otherData=metaClass.GetData(otherInstance);
				if((RelationConstraint.Restricted==metaReference.Constraint) && !this.IsDeleting(otherData))
				{
					msg="Restriced constraint violation. ";
					msg+="Could not delete object of type '" + data.MetaClass.Name + "' id '" + data.OidValue.ToString () + "'";
					msg+="because of a restriced constraint to object of type '" + metaClass.Name + "' id '" + otherData.OidValue.ToString () + "'";
					throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.Error, msg);
				}
				if(this.IsDeleting(otherData))
				{
					if(GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
					{
						System.Text.StringBuilder msg1=new System.Text.StringBuilder();
						msg1.Append("Eval unidirectional reference: ");
						msg1.Append(metaReference.Name);
						msg1.Append("; NotChangedReference");
						GomaTrace.WriteData (data, msg1.ToString(), GomaTrace.ChangeLogDeletorTag);
					}
					if(field.MetaClass==data.MetaClass)
					{
						// AddChangeRelation only for FKeySide
						_changeLog.AddChangedReference(data, field, otherData, null);
					}
				}
				else
				{
					if(GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
					{
						System.Text.StringBuilder msg1=new System.Text.StringBuilder();
						msg1.Append("Eval unidirectional reference: ");
						msg1.Append(metaReference.Name);
						msg1.Append("; set null");
						GomaTrace.WriteData (data, msg1.ToString(), GomaTrace.ChangeLogDeletorTag);
					}
					// AddChangeRelation only for FKeySide
					_changeLog.AddChangeRelation(otherData, field, data, null, RelationChangeType.ChangeReference);
					otherData[field] = null;
				}
			}
		}

		private void EvalRelation(Data data, MetaRelation relation)
			{
				MetaRelationship relationship = relation.Relationship;
				bool isFirstMember;
				if(null!=relationship.FirstMember)
				{
					isFirstMember=object.ReferenceEquals (relationship.FirstMember.Field, relation.Field);
				}
				else
				{
					isFirstMember=!object.ReferenceEquals (relationship.SecondMember.Field, relation.Field);
				}
			if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
				{
				GomaTrace.WriteData (data, "Eval relations", GomaTrace.ChangeLogDeletorTag);
				}
				//was aber wenn von diesem Typ noch eine andere Relation/Referenz lauert
				// wird von EvalReference bzw. von EvalRelations behandelt 
				MetaClass otherMetaClass;
				MetaRelationship.Member otherMember;
				if (isFirstMember)
					{
					otherMetaClass = relationship.SecondClass;
					otherMember = relationship.SecondMember;
					}
				else
					{
					otherMetaClass = relationship.FirstClass;
					otherMember = relationship.FirstMember;
					}
				bool cascadingDelete, restricted, deleteDbOnly;
				EvalConstraint (data.MetaClass, otherMetaClass, relation, null, out cascadingDelete, out restricted, out deleteDbOnly);
				if (cascadingDelete)
					{
					if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
						{
						string msg = "Cascading delete relation: " + relation.Name;
						GomaTrace.WriteData (data, msg, GomaTrace.ChangeLogDeletorTag);
						}
					InstanceRelation instanceRelation = (InstanceRelation )data[relation.Field];
					if(deleteDbOnly)
					{
						if(object.ReferenceEquals(otherMetaClass, data.MetaClass))
						{
							if(!_dbCapabilities.CascadingDeleteToSelf)
							{
								deleteDbOnly = false;
							}
						}
						else
						{
							if(!_dbCapabilities.CascadingDeleteFkeySide)
							{
								deleteDbOnly = false;
							}
						}
					}
					if (deleteDbOnly)
						{
						if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
							{
							GomaTrace.WriteData (data, "SetSearchInCacheOnly", GomaTrace.ChangeLogDeletorTag);
							}
						instanceRelation.Query.SetSearchInCacheOnly ();
						}
					bool countIsNotNull = instanceRelation.Count > 0;
					if (countIsNotNull)
						{
						bool addNotChangedReference = !deleteDbOnly;
						_context.TxCheck (TXType.Write);
						if(null != relationship.MappingTable)
						{
							addNotChangedReference = true;
							relationship.MappingTable.DeleteDataInDB(data, isFirstMember);
							_changeLog.AddMappingTable(relationship.MappingTable);
						}
						if (IsDeletingCreated (data))
							{
							addNotChangedReference = true;
							}
						foreach (object relationInstance in instanceRelation)
							{
							Data otherData = otherMetaClass.GetData(relationInstance);
							EvalDeleted (otherData, addNotChangedReference, true, data);
							if (!addNotChangedReference && null != otherMember)
								{
								if(GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
									{
									System.Text.StringBuilder msg1=new System.Text.StringBuilder();
									msg1.Append("Add cascaded delete reference to loade object type '");
									msg1.Append(otherMetaClass.Name + "', oid: ");
									msg1.Append(otherData.GetHashCode().ToString(System.Globalization.CultureInfo.CurrentCulture));
									GomaTrace.WriteData (data, msg1.ToString(), GomaTrace.ChangeLogDeletorTag);
									}
								DataLogReference change=_changeLog.AddChangedReference(otherData, otherMember.Field, data, null);
								change.CascadingDelete=true;
								}
							}
						}
					}
				else
					{
					#region remove mapping table records
					if(null != relationship.MappingTable)
					{
						if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
						{
							string msg = "Remove mapping entry '";
							msg +=  relationship.Name + "'.";
							GomaTrace.WriteData (data, msg, GomaTrace.ChangeLogDeletorTag);
						}
						if(object.ReferenceEquals(relationship.FirstClass, relationship.SecondClass))
						{
							relationship.MappingTable.DeleteDataInDB(data, false);
							relationship.MappingTable.DeleteDataInDB(data, true);
						}
						else
						{
							relationship.MappingTable.DeleteDataInDB(data, isFirstMember);
						}
						return;
					}
					#endregion
					#region remove from object graph
					InstanceRelation instanceRelation = (InstanceRelation )data[relation.Field];
					bool notDeletedRelationExists=false;
					if (instanceRelation.Count > 0)
					{
						foreach(Data otherData in instanceRelation.Elements)
						{
							if(false==_deletedInstances.Contains(otherData))
							{
								notDeletedRelationExists=true;
								break;
							}
						}
					}
					if(notDeletedRelationExists)
					{
						if(RelationConstraint.Restricted == relation.Constraint)
						{
							string msg="Restriced constraint violation. ";
							msg+="Could not delete object of type '" + data.MetaClass.Name + "' id '" + data.OidValue.ToString () + "'";
							msg+="becaus of a restriced constraint to object of type '" + otherMetaClass.Name;
							throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.Error, msg);
						}
					}
					#endregion
					while (0 < instanceRelation.Count)
						{
						if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
							{
							System.Text.StringBuilder msg=new System.Text.StringBuilder();
							msg.Append("Remove relation object'");
							msg.Append(otherMetaClass.Name + "', oid: ");
							msg.Append(otherMetaClass.GetData(instanceRelation[0]).OidValue.ToString());
							GomaTrace.WriteData (data, msg.ToString(), GomaTrace.ChangeLogDeletorTag);
							}
						instanceRelation.Remove (instanceRelation[0]);
						}
					}
				}

		private void EvalReference (Data data, MetaReference reference, System.Collections.Hashtable removeReference, System.Collections.Hashtable setToNullWithouLoad)
			{
				if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
				{
					System.Text.StringBuilder msg=new System.Text.StringBuilder();
					msg.Append("Eval reference");
					GomaTrace.WriteData (data, msg.ToString(), GomaTrace.ChangeLogDeletorTag);
				}
			MetaRelationship relationship = reference.Relationship;
			bool isFirstMember;
			if(null!=relationship.FirstMember)
				{
				isFirstMember=object.ReferenceEquals (relationship.FirstMember.Field, reference.Field);
				}
			else
				{
				isFirstMember=!object.ReferenceEquals (relationship.SecondMember.Field, reference.Field);
				}

			MetaClass otherMetaClass;
			MetaRelationship.Member otherMember;
			if(isFirstMember)
				{
				otherMetaClass = relationship.SecondClass;
				otherMember = relationship.SecondMember;
				}
			else
				{
				otherMetaClass = relationship.FirstClass;
				otherMember = relationship.FirstMember;
				}
			bool cascadingDelete, restricted, deleteDbOnly;
			EvalConstraint (data.MetaClass, otherMetaClass, null, reference, out cascadingDelete, out restricted, out deleteDbOnly);
			if(deleteDbOnly)
				{
				if(null!=otherMember && null!=otherMember.Field.Column)
					{
					if(!_context.Session.Capabilities.CascadingDeleteFkeySide)
						{
						deleteDbOnly=false;
						}
					}
				else
					{
					if(!_context.Session.Capabilities.CascadingDeleteContainerSide)
						{
						deleteDbOnly=false;
						}
					}
				}
			if (cascadingDelete)
				{
				if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
					{
					string msg = "Check for cascading delete reference";
					GomaTrace.WriteData (data, msg, GomaTrace.ChangeLogDeletorTag);
					}
				object otherOid = data[reference.Field];
				if(null!=otherOid)
					{
					Data otherData = otherMetaClass.GetData(otherOid);
					if (null != reference.Field.Column)
						{
						// Verweis nicht schon an anderer Stelle behandelt, daher ins ChangeLog schreiben.
						if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
							{
							GomaTrace.WriteData (data, "Eval reference: AddNotChangedReference", GomaTrace.ChangeLogDeletorTag);
							}
						_changeLog.AddChangedReference (data, reference.Field, otherData, null);
						}
					//other deleting method can not call RemoveFKeySide or SetFKeySide no equals check needed
					EvalDeleted(otherData, !deleteDbOnly, true, data);
					}
				}
			else
				{
				if(restricted)
					{
					object otherOid = data[reference.Field];
					if(null!=otherOid)
						{
						Data otherData = otherMetaClass.GetData(otherOid);
						if(!IsDeleting(otherData))
							{
							string msg="Restriced constraint violation. ";
							msg+="Could not delete object of type '" + data.MetaClass.Name + "' id '" + data.OidValue.ToString () + "'";
							msg+="because of a restriced constraint to object of type '" + otherMetaClass.Name + "' id '" + otherData.OidValue.ToString () + "'";
							throw new Quavito.Services.Exceptions.Exception(Quavito.Services.Exceptions.ExceptionType.Error, msg);
							}
						}
					}
				else if(null != otherMember && null != otherMember.Field.Column)
					{
					// 1:1 relationship und only dbside of relationship
					object otherOid = data[reference.Field];
					if(null!=otherOid)
						{
						Data otherData = otherMetaClass.GetData(otherOid);
						if(IsDeleting(otherData))
							{
							// Verweis nicht schon an anderer Stelle behandelt, daher ins Changelog schreiben.
							if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
								{
								GomaTrace.WriteData(data, "Eval reference: AddNotChangedReference", GomaTrace.ChangeLogDeletorTag);
								}
							_changeLog.AddChangedReference(otherData, reference.Field, data, null);
							return;
							}
						removeReference[reference]=true;
						return;
						}
					}
				else
					{
					// otherRelation is not considered in deleting because it would be more than 0 or 2 relations which is not valid
					// let's check the fastes way:
					object oldOtherOid=null;
					Data otherData=null;
					InstanceRow instanceRow=(InstanceRow)data;
					
					object otherOid=null;
					bool cacheOnlyAndFastPath=true;
					if(otherMetaClass.HasValidator)
						{
						cacheOnlyAndFastPath=false;
						}
					else if((null!=otherMember) && (null != otherMember.Field) && otherMember.Field.HasValidator)
						{
						cacheOnlyAndFastPath=false;
						}
					if(!cacheOnlyAndFastPath)
						{
						otherOid=instanceRow[reference.Field];
						}
					else
						{
						otherOid=instanceRow.GetFKeySideReferenceWithoutLoad(reference.Field, out oldOtherOid);
						}
					if(null!=otherOid)
						{
						otherData=otherMetaClass.GetData(otherOid);
						}
					if(null!=otherData)
						{
						// hard jump
						if(IsDeleting(otherData))
							{
							if(GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
								{
								GomaTrace.WriteData(data, "Eval reference: AddNotChangedReference", GomaTrace.ChangeLogDeletorTag);
								}
							_changeLog.AddChangedReference(data, reference.Field, otherData, null);
							}
						else
							{
							removeReference[reference]=true;
							}
						}
					else if(null!=oldOtherOid)
						{
						setToNullWithouLoad[reference]=true;
						}
					}
				}
			}
		
		private void EvalConstraint(MetaClass currentMetaClass, MetaClass otherMetaClass, MetaRelation relation, MetaReference reference, out bool cascadingDelete, out bool restricted, out bool deleteDbOnly)
			{
			cascadingDelete=false;
			restricted=false;
			deleteDbOnly=false;
			RelationConstraint constraint;
			bool isAggregation;
			if(null==relation)
				{
				constraint=reference.Constraint;
				isAggregation=reference.ReferenceType == Quavito.Goma.ReferenceTypes.Aggregation;
				}
			else
				{
				isAggregation=(relation.RelationType == Quavito.Goma.RelationTypes.Aggregation);
				constraint=relation.Constraint;
				}
			switch (constraint)
				{
				case RelationConstraint.DefaultCascade:
					if(isAggregation)
						{
						cascadingDelete = true;
						if ((currentMetaClass.Context.Session.DefaultCascadeClientCascade)
							|| (null != otherMetaClass.DeleteMethod))
							{
							// cascadingDelete ist oben schon gesetzt.
							}
						else
							{
							if(object.ReferenceEquals(currentMetaClass, otherMetaClass))
								{
								deleteDbOnly=currentMetaClass.Context.Session.Capabilities.CascadingDeleteToSelf;
								}
							else
								{
								deleteDbOnly=true;
								}
							}
						}
					break;
				case RelationConstraint.Restricted:
					restricted = true;
					break;
				case RelationConstraint.DbCascade:
					cascadingDelete = true;
					if(object.ReferenceEquals(currentMetaClass, otherMetaClass))
						{
						deleteDbOnly=currentMetaClass.Context.Session.Capabilities.CascadingDeleteToSelf;
						}
					else
						{
						deleteDbOnly=true;
						}
					break;
				case RelationConstraint.ClientCascade:
					cascadingDelete = true;
					break;
				}
			}

		private bool IsDeleting(Data data)
			{
			bool retval;
			if(DataState.Deleting==data.State || DataState.DeletingCreated==data.State || _deletedInstances.Contains (data))
				{
				retval=true;
				}
			else
				{
				retval=false;
				}
			return retval;
			}

		private bool IsDeletingCreated(Data data)
		{
			bool retval;
			if(DataState.DeletingCreated==data.State || _deletedCreatedInstances.Contains (data))
			{
				retval=(true);
			}
			else
			{
				retval=(false);
			}
			return retval;
		}
		#endregion
		}
	}
