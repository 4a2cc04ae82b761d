/*
 * Models the single-valued end of a relationship between meta classes: a field that holds a
 * referenced instance. The constructor settles the delete constraints and registers itself as the
 * first or second member of its MetaRelationship, based on the reference type. Resolve then loads
 * the referenced instance, either by querying the other side for this object's oid or by looking
 * up the stored value. EmbeddedMetaReference adapts this for fields of a composite value, taking
 * its column from the container field and prefixing its name.
 */
namespace Quavito.Eva.Core.Persistence
{
    using System.Data;
    using Quavito.Collections;
    using Quavito.Goma;
    using Quavito.Goma.Attributes;
    using Quavito.Eva.Attributes;
    using Quavito.Eva.Core.Persistence.Criterions;
    using Quavito.Eva;
    using Quavito.Services.Exceptions;

    /// <summary>
    /// Associates one class with another
    /// </summary>
    public class MetaReference : MetaRelationship.Member
    {
        #region Fields
        private readonly ReferenceAttribute _referenceInfo;
        private readonly MetaRelationship _relationship;
        private readonly MetaField _field;
        private readonly RelationConstraint _constraint;
        private readonly RelationConstraint _oppositeConstraint;
        private MetaClass _referencedClass;
        #endregion
        #region Constructors
        internal MetaReference(
            MetaField field,
            ReferenceAttribute referenceInfo,
            MetaRelationship relationship)
        {
            this._relationship = relationship;
            this._referenceInfo = referenceInfo;
            this._field = field; //foreign_key_field
            this._constraint = referenceInfo.Constraint;
            this._oppositeConstraint = referenceInfo.OppositeConstraint;
            // When the field's class has a DeleteMethod, the opposite constraint is switched from
            // DefaultCascade or DbCascade to ClientCascade.
            if (this._field.MetaClass.DeleteMethod != null)
            {
                if(this._oppositeConstraint == RelationConstraint.DefaultCascade
                    || this._oppositeConstraint == RelationConstraint.DbCascade)
                {
                    this._oppositeConstraint = RelationConstraint.ClientCascade;
                }
            }
            // An undefined constraint gets a default per reference type: DbCascade for Composition
            // and Aggregation, and Ignore for Part and Association. Composition and Aggregation
            // take the first member slot and Part takes the second. An Association takes whichever
            // slots its First and Second flags select, which may be both or neither.
            switch (this._referenceInfo.ReferenceType)
            {
                case ReferenceTypes.Composition:
                case ReferenceTypes.Aggregation:
                    if (this._constraint == RelationConstraint.NotDefined)
                    {
                        this._constraint = RelationConstraint.DbCascade;
                    }
                    this._relationship.setFirstMember(this);
                    break;
                case ReferenceTypes.Part:
                    if (this._constraint == RelationConstraint.NotDefined)
                    {
                        this._constraint = RelationConstraint.Ignore;
                    }
                    this._relationship.setSecondMember(this);
                    break;
                case ReferenceTypes.Association:
                    if (this._constraint == RelationConstraint.NotDefined)
                    {
                        this._constraint = RelationConstraint.Ignore;
                    }
                    if (this._referenceInfo.First)
                    {
                        this._relationship.setFirstMember(this);
                    }
                    if (this._referenceInfo.Second)
                    {
                        this._relationship.setSecondMember(this);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
        public override MetaClass ReferencedClass
        {
            get
            {
                // The referenced class is resolved once from the context by the attribute's Type
                // and then cached.
                if (this._referencedClass == null)
                {
                    this._referencedClass = this.Context.Classes[this._referenceInfo.Type];
                }
                return this._referencedClass;
            }
        }
        public override MetaField Field
        {
            get { return this._field; }
        }
        public override MetaRelationship Relationship
        {
            get { return this._relationship; }
        }
        public override string Name
        {
            get { return this._referenceInfo.Name; }
        }
        public ReferenceTypes ReferenceType
        {
            get { return this._referenceInfo.ReferenceType; }
        }
        public bool Virtual
        {
            get { return this._referenceInfo.Virtual; }
        }
        public override RelationConstraint Constraint
        {
            get { return this._constraint; }
        }
        public RelationConstraint OppositeConstraint
        {
            get { return this._oppositeConstraint; }
        }
        #region instance methods
        public override void Attach(Data source, Data target)
        {
            // Attaching stores the target's instance in the source's field through the data
            // indexer.
            source[this._field] = target.Instance;
        }

        public override bool Detach(Data source, Data target)
        {
            // Detach clears the field and always reports success.
            this._field.SetValue(source, null);
            return true;
        }

        public object Resolve(Data sourceData)
        {
            object result = null;
            // A bidirectional, virtual reference with an opposite reference queries the referenced
            // class for the object whose opposite field equals this object's oid. Zero results
            // give null, one result gives that instance, and more than one throws RuleBroken.
            if (this._relationship.Bidirectional)
            {
                MetaReference oppositeMetaReference = this.OtherReference;
                if (oppositeMetaReference != null && this.Virtual)
                {
                    //the primary key of the object is used as the critieria
                    Criterion criterion = new Criterion(oppositeMetaReference.Field);
                    Query query = this.ReferencedClass.CreateQuery();
                    query.Criterion = criterion == sourceData.OidValue;
                    IReadSet iset = query.Execute();
                    if (1 >= iset.Count)
                    {
                        foreach (object instance in iset)
                        {
                            result = instance;
                            break;
                        }
                    }
                    else
                    {
                        throw new Exception(ExceptionType.RuleBroken,
                            "Unexpected relational model instance found.");
                    }
                }
                else
                {
                    // Other bidirectional references look up the stored value with the target
                    // required to exist. Unidirectional ones do not require it, and they clear a
                    // value whose target is missing.
                    result = Resolve(sourceData, this.Field, true, false);
                }
            }
            else
            {
                result = Resolve(sourceData, this.Field, false, true);
            }
            return result;
        }
        #endregion
        #region internal methods
        internal virtual Column FieldColumn
        {
            get
            {
                return this._field.Column;
            }
        }

        internal ReferenceAttribute ReferenceInfo
        {
            get { return this._referenceInfo; }
        }
        #endregion
        #region private methods
        private object Resolve(Data sourceData, MetaField field, bool targetMustExist, bool setNullIfNotExists)
        {
            InstanceRow row = (InstanceRow)sourceData;
            object sourceValue = null;
            // A null field resolves to null without any lookup.
            if (!field.IsNull(sourceData))
            {
                sourceValue = this.ReferencedClass.Lookup(row[field.Column], targetMustExist);
                if (sourceValue == null)
                {
                    // When no instance matches and setNullIfNotExists is true, the stored value is
                    // cleared and the change is recorded with the ChangedDataManager. This happens
                    // only outside a read-only transaction; otherwise the value stays and null is
                    // returned.
                    if (setNullIfNotExists && !this._field.Context.Transaction.IsReadOnly)
                    {
                        field.SetRawValue(sourceData, null);
                        this.Context.ChangedDataManager.DataAddChanged(sourceData, field);
                    }
                }
            }
            return sourceValue;
        }
        #endregion
    }
    /// <summary>
    /// Reference held by a field of an embedded class.
    /// </summary>
    public class EmbeddedMetaReference : MetaReference
    {
        private string _namePrefix;
        private readonly EmbeddedMetaField _metaField;

        internal EmbeddedMetaReference(
            EmbeddedMetaField metaField,
            ReferenceAttribute referenceAttribute,
            MetaRelationship relationship)
            : base(metaField, referenceAttribute, relationship)
        {
            this._metaField = metaField;
        }

        /// <summary>
        /// Embedded references read the column of the container field, not the column of the
        /// embedded field.
        /// </summary>
        internal override Column FieldColumn
        {
            get
            {
                return this._metaField.ContainerMetaField.Column;
            }
        }

        public override string Name
        {
            // Before SetNamePrefix runs, the prefix is null, and concatenating null yields just
            // the base name.
            get { return this._namePrefix + base.Name; }
        }

        internal void SetNamePrefix(string name)
        {
            this._namePrefix = name;
        }
    }
}
