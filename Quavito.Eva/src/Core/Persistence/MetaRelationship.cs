/*
 * Describes a relationship between two meta classes, built from either a RelationAttribute or a
 * ReferenceAttribute declared on a type. Members register themselves through setFirstMember and
 * setSecondMember, and classes can be forced with SetFirstClass and SetSecondClass. The first read
 * of a class or member runs Evaluate, which fills in missing classes from the context and decides
 * whether a mapping table is needed. Member is the common base of both ends, and its helpers reach
 * the opposite end through OtherMember.
 */
namespace Quavito.Eva.Core.Persistence
{
    using System.Data;
    using Quavito.Goma.Attributes;
    using Quavito.Eva;
    using Quavito.Eva.Attributes;

    public class MetaRelationship
    {
        private readonly RelationAttribute relationInfo_;
        private readonly Context _context;
        /// <summary>
        /// Copied from the attribute by each constructor and settable afterwards. It is independent
        /// of Unidirectional, which is derived from the member slots.
        /// </summary>
        private bool bidirectional_ = true;
        MetaClass _secondClass;
        MetaClass _firstClass;
        Member secondMember_;
        Member _firstMember;
        readonly ReferenceAttribute referenceInfo_;
        MappingTable table_;
        /// <summary>
        /// Set once by Evaluate; later Set calls do not reset it, so Evaluate never runs a second
        /// time.
        /// </summary>
        bool evaluated_;
        readonly System.Type type_;
        /// <summary>
        /// Exactly one of relationInfo_ and referenceInfo_ is set, depending on the constructor,
        /// and Name and Evaluate branch on which one it is.
        /// </summary>
        internal MetaRelationship(Context context, System.Type type, RelationAttribute relation)
        {
            this.relationInfo_ = relation;
            this.type_ = type;
            this._context = context;
            this.bidirectional_ = relation.Bidirectional;
        }
        internal MetaRelationship(Context context, System.Type type, ReferenceAttribute reference)
        {
            this.referenceInfo_ = reference;
            this.type_ = type;
            this._context = context;
            this.bidirectional_ = reference.Bidirectional;
        }

        internal MetaRelationship CloneForCompositeRelation(System.Type type, EmbeddedMetaField field, MetaClass composedMetaClass)
        {
            // The copy keeps only the context and the reference attribute, with the given type.
            // Its classes and members start empty and are set by the caller.
            return new MetaRelationship(this.Context, type, this.referenceInfo_);
        }

        public Member OtherMember(Member thisMember)
        {
            if (!evaluated_)
            {
                Evaluate();
            }
            Member result = null;
            // Members are compared by reference. Any member that is not the second member,
            // including one from another relationship, gets the second member back.
            if (thisMember == secondMember_)
            {
                result = _firstMember;
            }
            else
            {
                result = secondMember_;
            }
            return result;
        }

        public Context Context
        {
            get { return this._context; }
        }

        public MetaClass FirstClass
        {
            get
            {
                if (!evaluated_)
                {
                    Evaluate();
                }
                return _firstClass;
            }
        }
        public MetaClass SecondClass
        {
            get
            {
                if (!evaluated_)
                {
                    Evaluate();
                }
                return _secondClass;
            }
        }
        public Member FirstMember
        {
            get
            {
                if (!evaluated_)
                {
                    Evaluate();
                }
                return _firstMember;
            }
        }
        public Member SecondMember
        {
            get
            {
                if (!evaluated_)
                {
                    Evaluate();
                }
                return secondMember_;
            }
        }
        public string Name
        {
            get
            {
                if (this.relationInfo_ == null)
                {
                    return this.referenceInfo_.Name;
                }
                else
                {
                    return this.relationInfo_.Name;
                }
            }
        }
        public bool Unidirectional
        {
            get
            {
                if (!evaluated_)
                {
                    Evaluate();
                }
                // The relationship counts as unidirectional when either member slot is still
                // empty.
                return (this.secondMember_ == null || this._firstMember == null);
            }
        }
        public bool Bidirectional
        {
            get { return this.bidirectional_; }
            set { this.bidirectional_ = value; }
        }

        public ITable Table
        {
            // Table does not trigger Evaluate, so it stays null until some other accessor has
            // evaluated the relationship. It also stays null when no mapping table is needed.
            get { return this.table_; }
        }

        internal MappingTable MappingTable
        {
            get { return this.table_; }
        }

        internal void SetFirstClass(MetaClass metaClass)
        {
            this._firstClass = metaClass;
        }
        internal void SetSecondClass(MetaClass metaClass)
        {
            this._secondClass = metaClass;
        }
        internal void setFirstMember(Member member)
        {
            this._firstMember = member;
        }
        internal void setSecondMember(Member member)
        {
            this.secondMember_ = member;
        }

        void Evaluate()
        {
            // Only classes not already set are filled in, so a SetFirstClass or SetSecondClass
            // call made before evaluation wins. The Second flag puts the attribute's Type in the
            // first slot, and otherwise the declaring type_; the First flag does the same for the
            // second slot. For a reference declared on Order with Type Customer, First set and
            // Second clear, the first class is Order and the second is Customer.
            if (this.relationInfo_ != null)
            {
                if (this._firstClass == null)
                {
                    if (this.relationInfo_.Second)
                    {
                        this._firstClass = this.Context.Classes[this.relationInfo_.Type];
                    }
                    else
                    {
                        this._firstClass = this.Context.Classes[this.type_];
                    }
                }
                if (this._secondClass == null)
                {
                    if (this.relationInfo_.First)
                    {
                        this._secondClass = this.Context.Classes[this.relationInfo_.Type];
                    }
                    else
                    {
                        this._secondClass = this.Context.Classes[this.type_];
                    }
                }
            }
            else
            {
                if (this._firstClass == null)
                {
                    if (this.referenceInfo_.Second)
                    {
                        this._firstClass = this.Context.Classes[this.referenceInfo_.Type];
                    }
                    else
                    {
                        this._firstClass = this.Context.Classes[this.type_];
                    }
                }
                if (this._secondClass == null)
                {
                    if (this.referenceInfo_.First)
                    {
                        this._secondClass = this.Context.Classes[this.referenceInfo_.Type];
                    }
                    else
                    {
                        this._secondClass = this.Context.Classes[this.type_];
                    }
                }
            }
            this.evaluated_ = true;
            MetaReference firstReference_ = this._firstMember as MetaReference;
            MetaReference secondReference_ = this.secondMember_ as MetaReference;
            MetaRelation firstRelation_ = this._firstMember as MetaRelation;
            MetaRelation secondRelation_ = this.secondMember_ as MetaRelation;
            // A mapping table is built when both members are MetaRelations, or when one is a
            // MetaRelation and the other slot is empty. Any MetaReference member means no table.
            // Members set after this first evaluation do not change the outcome.
            if (((firstReference_ == null) && (secondReference_ == null)
                && ((firstRelation_ != null) || (secondRelation_ != null)))
                || ((firstRelation_ != null) && (secondRelation_ != null)))
            {
                if (this.relationInfo_ == null)
                {
                    this.table_ = new MappingTable(this, this.referenceInfo_.TableName);
                }
                else
                {
                    this.table_ = new MappingTable(this, this.relationInfo_.TableName);
                }
            }
        }
        /// <summary>
        /// Common base of the MetaReference and MetaRelation ends. The Other helpers ask the
        /// relationship for the opposite end and cast it, yielding null when that end is missing or
        /// of the other kind.
        /// </summary>
        public abstract class Member
        {
            public MetaReference OtherReference
            {
                get { return this.Relationship.OtherMember(this) as MetaReference; }
            }
            public MetaRelation OtherRelation
            {
                get { return this.Relationship.OtherMember(this) as MetaRelation; }
            }
            public MetaRelationship.Member OtherMember
            {
                get { return this.Relationship.OtherMember(this); }
            }

            public bool IsFirstMember
            {
                // Uses an identity comparison, and reading FirstMember may run Evaluate.
                get { return (this.Relationship.FirstMember == this); }
            }
            public bool IsSecondMember
            {
                get { return (this.Relationship.SecondMember == this); }
            }
            public Context Context
            {
                get { return this.Relationship.Context; }
            }
            public System.Type Type
            {
                get
                {
                    // Returns the referenced class's Type, so for a reference this is the type
                    // being pointed to.
                    return this.ReferencedClass.Type;
                }
            }
            public abstract void Attach(Data source, Data target);
            public abstract bool Detach(Data source, Data target);
            public abstract MetaRelationship Relationship { get; }
            public abstract MetaClass ReferencedClass { get; }
            public abstract MetaField Field { get; }
            public abstract string Name { get; }
            public abstract RelationConstraint Constraint { get; }
        }//Member
    }
}
