/*
 * Describes one side of a relationship between meta classes, built from a field's
 * RelationAttribute, and keeps a name-keyed registry of relationships. The MetaRelation
 * constructor looks up the named MetaRelationship on the field's class, picks a default constraint
 * and registers itself as the first member, the second member, both or neither. Resolve later
 * builds the collection of related objects for a source object. It does so either through the
 * relationship's mapping table or through the other side's reference field. MetaRelationships
 * keeps one relationship per name and accepts re-registration only of an equal one.
 */
using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Services.Exceptions;
using Exception = Quavito.Services.Exceptions.Exception;


namespace Quavito.Eva.Core.Persistence {
  public class MetaRelation : MetaRelationship.Member {
    private readonly RelationAttribute relationInfo_;
    private readonly MetaRelationship relationship_;
    private readonly MetaField field_;
    private readonly RelationConstraint constraint_;
    private MetaClass referencedClass_;

    public MetaRelation(MetaField field, RelationAttribute relationInfo) {
      // The relationship must already be registered under the attribute's name on the field's meta
      // class, and this instance becomes one of its members.
      relationship_ = field.MetaClass.Relationships[relationInfo.Name];
      relationInfo_ = relationInfo;
      field_ = field;
      constraint_ = relationInfo_.Constraint;

      switch (relationInfo_.RelationType) {
        case RelationTypes.Aggregation:
        case RelationTypes.Composition:
          // When no constraint is given, an explicit table name selects ClientCascade and anything
          // else selects DefaultCascade; a null or empty table name counts as no table name.
          if (constraint_ == RelationConstraint.NotDefined) {
            if (relationInfo_.TableName != null && relationInfo_.TableName.Length > 0) {
              constraint_ = RelationConstraint.ClientCascade;
            }
            else {
              constraint_ = RelationConstraint.DefaultCascade;
            }
          }

          // Aggregation and composition sides always take the first-member slot.
          relationship_.setFirstMember(this);
          break;

        case RelationTypes.Association:
          if (constraint_ == RelationConstraint.NotDefined) {
            constraint_ = RelationConstraint.Ignore;
          }
          // An association side fills the first slot, the second, both or neither, as the
          // attribute flags say; relation types not listed in this switch get no default
          // constraint and register no member.
          if (relationInfo_.First) {
            relationship_.setFirstMember(this);
          }

          if (relationInfo_.Second) {
            relationship_.setSecondMember(this);
          }
          break;
      }
    }

    public override void Attach(Data source, Data target) {
      // Adds the target's instance to the collection that the source holds under this relation's
      // field.
      InstanceRelation relation = source[Field] as InstanceRelation;
      relation.Insert(target.Instance);
    }

    public override bool Detach(Data source, Data target) {
      bool result = false;
      InstanceRelation relation = source[Field] as InstanceRelation;
      // Remove is called only when the collection is non-empty, and that case reports true; an
      // empty collection yields false without any call.
      if (relation.Count > 0) {
        relation.Remove(target.Instance);
        result = true;
      }

      return result;
    }

    internal InstanceRelation Resolve(Data sourceData) {
      MetaReference otherReference = OtherReference;
      Query query = ReferencedClass.CreateQuery();
      InstanceRelation iRelation = null;

      // Without a reference field on the other side, the link lives in the relationship's mapping
      // table. The query therefore goes through the relationship on whichever class this member
      // stands for, matches the source's OID, and a MappingRelation wraps it.
      if (otherReference == null) {
        if (relationship_.FirstMember == this) {
          query.Criterion = query.Relationship(relationship_.Name, 
                                               relationship_.FirstClass, 
                                               Field).IsEqualOid(sourceData.OidValue);
        }
        else {
          query.Criterion = query.Relationship(relationship_.Name, 
                                               relationship_.SecondClass,
                                               Field).IsEqualOid(sourceData.OidValue);
        }
        iRelation = new MappingRelation(this, query, sourceData);
      }
      else {
        // Otherwise the referenced objects carry a field that points back, so the criterion
        // selects those whose field equals the source's OID.
        Criterions.Criterion Criterion = new Criterions.Criterion(otherReference.Field);
        query.Criterion = Criterion == sourceData.OidValue;
        iRelation = new InstanceRelation(this, query, sourceData);
      }
      return iRelation;
    }

    override public MetaRelationship Relationship {
      get { return relationship_; }
    }

    override public RelationConstraint Constraint {
      get { return constraint_; }
    }

    override public MetaClass ReferencedClass {
      get {
        // Resolved from Context.Classes on first use and cached after that.
        if (referencedClass_ == null) {
          referencedClass_ = Context.Classes[relationInfo_.Type];
        }
        return referencedClass_;
      }
    }

    override public MetaField Field {
      get { return field_; }
    }

    override public string Name {
      get { return relationInfo_.Name; }
    }

    public RelationTypes RelationType {
      get { return relationInfo_.RelationType; }
    }

    public bool Unidirectional {
      get {
        return ! relationInfo_.Bidirectional;
      }
    }
  }

  public class MetaRelationships : System.Collections.IEnumerable {
    public MetaRelationship this[string relationName] {
      get { return relationships_[relationName] as MetaRelationship; }
    }

    public System.Collections.IEnumerator GetEnumerator() {
      return relationships_.Values.GetEnumerator();
    }

    internal void Attach(MetaRelationship relationship) {
      // Registering an equal relationship again under the same name does nothing; a different
      // relationship with that name throws.
      MetaRelationship registered = this[relationship.Name];

      if (registered != null) {
        if (registered.Equals(relationship) == false) {
          throw new Exception(ExceptionType.GENERIC_ERROR, "Relationship '" + relationship.Name + "' already registered. Duplicate name assigned?");
        }
      }
      else {
        relationships_.Add(relationship.Name, relationship);
      }
    }

    private System.Collections.Hashtable relationships_ = new System.Collections.Hashtable();
  }
}
