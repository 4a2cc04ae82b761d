/*
 * Marks a persistent object as logically deleted and carries the mark along its relations and
 * references, all inside one write transaction. Mark builds a new LogicalDeletor per call, so the
 * set of visited objects lives only for that call. MarkAsLogicalDeleted checks the transaction,
 * opens a write transaction and hands the object to EvalDeleted. EvalDeleted records the object,
 * sets its flag through its MetaClass, and then asks EvalRelation and EvalReference whether to
 * follow each link. Those two find the class on the far side of the link and let EvalConstraint
 * turn the link's constraint into flags; each followed link calls EvalDeleted again, so the walk
 * is recursive.
 */
using System;
using System.Collections;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Goma.Attributes;
using t = System.Diagnostics.Trace;

namespace Quavito.Eva.Core.Persistence
{
    internal class LogicalDeletor
    {
        /// <summary>
        /// Objects already handled in this walk, used as a visited set; each one is stored as both
        /// key and value.
        /// </summary>
        private readonly Hashtable _deletedInstances;
        /// <summary>
        /// Context of the starting object; it supplies the transaction calls and the session
        /// capabilities for the whole walk.
        /// </summary>
        private readonly Context _context;

        /// <summary>
        /// Uses the context of the given object for every object reached from it.
        /// </summary>
        public static void Mark(Data data)
        {
            var deletor = new LogicalDeletor(data.Context);
            deletor.MarkAsLogicalDeleted(data);
        }

        private LogicalDeletor(Context context)
        {
            _context = context;
            _deletedInstances = new Hashtable();
        }

        public void MarkAsLogicalDeleted(Data data)
        {
            if (GomaTrace.ChangeLogDeletorSwitch.TraceInfo)
            {
                GomaTrace.WriteData(data, "LogicalDeleteObject", GomaTrace.ChangeLogDeletorTag);
            }
            // Stays null for objects in the Created state, which skip the transaction check and
            // the cache validation; the catch and finally blocks test for that null.
            TransactionMissingEventResult transactionResult = null;
            if (DataState.Created != data.State)
            {
                transactionResult = _context.TxCheck(TXType.Write);
                data.ValidateCached();
            }
            try
            {
                // Commit runs only if the whole recursive walk finishes; an exception from
                // EvalDeleted leaves the using block without reaching it.
                using (Transaction tx = _context.WriteTransaction())
                {
                    this.EvalDeleted(data);
                    tx.Commit();
                }
            }
            catch (Quavito.Services.Exceptions.Exception e)
            {
                // Errors from CloseWithException are swallowed so that the rethrow below passes on
                // the original exception e.
                try
                {
                    if (transactionResult != null)
                    {
                        transactionResult.CloseWithException(e);
                    }
                }
                catch
                {
                }
                throw;
            }
            finally
            {
                // Runs on success and on failure, disposing the transaction check result whenever
                // one was taken.
                if (transactionResult != null)
                {
                    transactionResult.Dispose();
                }
            }
        }

        internal void EvalDeleted(Data data)
        {
            // Objects in the Deleting state and objects seen earlier in this walk are skipped.
            // Adding to the table before recursing is what ends cycles: A linked to B and B linked
            // back to A stops after each is visited once.
            if (data.State != DataState.Deleting && !_deletedInstances.Contains(data))
            {
                _deletedInstances[data] = data;
                if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
                {
                    GomaTrace.WriteData(data, "EvalLogicalDeleted", GomaTrace.ChangeLogDeletorTag);
                }

                // Only classes that delete their instances logically are marked; any other object
                // is still recorded as visited, but nothing is followed from it.
                MetaClass metaClass = data.MetaClass;
                if (metaClass.DeleteInstancesLogical)
                {
                    // The deleting and deleted events bracket the flag change, and both fire
                    // before any linked object is visited.
                    metaClass.EvaMetaClass.RaiseInstanceDeleting(data.Instance, true);
                    metaClass.SetLogicalDeleted(data, true);
                    metaClass.EvaMetaClass.RaiseInstanceDeleted(data.Instance, true);
                    foreach (MetaRelation relation in data.MetaClass.Relations)
                    {
                        this.EvalRelation(data, relation);
                    }
                    foreach (MetaReference reference in data.MetaClass.References)
                    {
                        this.EvalReference(data, reference);
                    }
                }
            }
        }

        private void EvalRelation(Data data, MetaRelation relation)
        {
            var relationship = relation.Relationship;
            // Decides which side of the relationship this relation's field is on. With a first
            // member, it is the first side when its field is that member's field; without one, it
            // is the first side whenever its field is not the second member's field.
            bool firstClass = relationship.FirstMember != null
                ? ReferenceEquals(relationship.FirstMember.Field, relation.Field)
                : !ReferenceEquals(relationship.SecondMember.Field, relation.Field);
            if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
            {
                GomaTrace.WriteData(data, "Eval relations", GomaTrace.ChangeLogDeletorTag);
            }
            bool restricted, cascading, dataBaseCascade;
            MetaClass metaClass;
            MetaRelationship.Member member;
            // The linked objects belong to the opposite side's class, so that class is used to
            // look up their data.
            if (firstClass)
            {
                metaClass = relationship.SecondClass;
                member = relationship.SecondMember;
            }
            else
            {
                metaClass = relationship.FirstClass;
                member = relationship.FirstMember;
            }
            EvalConstraint(data.MetaClass, metaClass, relation.Constraint, out cascading, out restricted, out dataBaseCascade);
            // Only a cascading constraint (ClientCascade, DefaultCascade or DbCascade) makes the
            // related objects follow; the restricted and database-only flags are not read here.
            if (cascading)
            {
                if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
                {
                    string str = "Cascading logicall delete relation: " + relation.Name;
                    GomaTrace.WriteData(data, str, GomaTrace.ChangeLogDeletorTag);
                }
                // The relation field holds the collection of related instances; each one is
                // resolved to its Data and marked through EvalDeleted.
                InstanceRelation instanceCollection = (InstanceRelation)data[relation.Field];
                foreach (object instance in instanceCollection)
                {
                    var d = metaClass.GetData(instance);
                    this.EvalDeleted(d);
                }
            }
        }

        private void EvalReference(Data data, MetaReference reference)
        {
            if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
            {
                var builder = new System.Text.StringBuilder();
                builder.Append("Eval reference");
                GomaTrace.WriteData(data, builder.ToString(), GomaTrace.ChangeLogDeletorTag);
            }
            MetaRelationship relationship = reference.Relationship;

            // Same side test as in EvalRelation, applied to the reference field.
            bool firstClass = relationship.FirstMember != null
                ? ReferenceEquals(relationship.FirstMember.Field, reference.Field)
                : !ReferenceEquals(relationship.SecondMember.Field, reference.Field);


            MetaRelationship.Member member;
            bool restricted;
            bool dataBaseCascade;
            bool clientCascade;
            MetaClass metaClass;
            if (firstClass)
            {
                metaClass = relationship.SecondClass;
                member = relationship.SecondMember;
            }
            else
            {
                metaClass = relationship.FirstClass;
                member = relationship.FirstMember;
            }
            this.EvalConstraint(data.MetaClass, metaClass, reference.Constraint, out restricted, out dataBaseCascade,
                                out clientCascade);

            // The clientCascade flag is cleared when the session lacks the needed capability: the
            // foreign-key side one when the far member has a mapped column, otherwise the
            // container side one.
            if (clientCascade)
            {
                if (member != null && member.Field.Column != null)
                {
                    if (! this._context.Session.Capabilities.CascadingDeleteFkeySide)
                    {
                        clientCascade = false;
                    }
                }
                else if (! this._context.Session.Capabilities.CascadingDeleteContainerSide)
                {
                    clientCascade = false;
                }
            }

            // The referenced object is found by the oid stored in the reference field; a null oid
            // means nothing is referenced, and nothing is followed.
            if (restricted && !clientCascade)
            {
                if (GomaTrace.ChangeLogDeletorSwitch.TraceVerbose)
                {
                    GomaTrace.WriteData(data, "Check for cascading delete reference", GomaTrace.ChangeLogDeletorTag);
                }
                object oid = data[reference.Field];
                if (oid != null)
                {
                    Data referenceData = metaClass.GetData(oid);
                    this.EvalDeleted(referenceData);
                }
            }
        }

        /// <summary>
        /// Turns a relation constraint into three flags, all false at first. ClientCascade sets
        /// only the cascade flag; DefaultCascade sets it and, when the other class has no
        /// DeleteMethod, the database-only flag too. DbCascade sets both regardless of
        /// DeleteMethod, Restricted sets only restricted, and Ignore or unknown values set nothing.
        /// </summary>
        private void EvalConstraint(MetaClass currentMetaClass, MetaClass otherMetaClass,
                                    RelationConstraint constraint, out bool cascadingDelete, out bool restricted,
                                    out bool deleteDbOnly)
        {
            cascadingDelete = false;
            restricted = false;
            deleteDbOnly = false;
            switch (constraint)
            {
                case RelationConstraint.ClientCascade:
                    cascadingDelete = true;
                    break;
                case RelationConstraint.DefaultCascade:
                    cascadingDelete = true;
                    if (otherMetaClass.DeleteMethod == null)
                    {
                        // For a link from a class to itself, the database-only flag follows the
                        // session's CascadingDeleteToSelf capability; between different classes it
                        // is always set.
                        if (currentMetaClass == otherMetaClass)
                        {
                            deleteDbOnly = currentMetaClass.Context.Session.Capabilities.CascadingDeleteToSelf;
                        }
                        else
                        {
                            deleteDbOnly = true;
                        }
                    }
                    break;
                case RelationConstraint.DbCascade:
                    cascadingDelete = true;
                    if (currentMetaClass == otherMetaClass)
                    {
                        deleteDbOnly = currentMetaClass.Context.Session.Capabilities.CascadingDeleteToSelf;
                    }
                    else
                    {
                        deleteDbOnly = true;
                    }
                    break;
                case RelationConstraint.Ignore:
                    break;
                case RelationConstraint.Restricted:
                    restricted = true;
                    break;
                default:
                    break;
            }
        }
    }
}
