/*
 * Represents one field of a composite value inside a container class, and rewires any reference it
 * declares so that it leads out of the container instead of the embedded class. For each reference
 * the constructor clones the embedded class's relationship and puts the container on the embedded
 * class's side. It then installs an EmbeddedMetaReference on that side and registers it with the
 * container and the context. Column reads come from ContainerMetaField, which has to be set before
 * Column is used.
 */
namespace Quavito.Eva.Core.Persistence
{
    using System;
    using System.Reflection;
    using Quavito.Goma.Attributes;
    using Quavito.Eva.Attributes;
    using Quavito.Eva;
    using Quavito.Services.Exceptions;

    internal sealed class EmbeddedMetaField : MetaField
    {
        private MetaField _containerMetaField;

        internal EmbeddedMetaField(
            EmbeddedMetaClass metaClass,
            MetaClass embeddedItem,
            MetaClass embeddingContainer,
            PropertyInfo containerPropertyInfo,
            PropertyInfo propertyInfo,
            int fieldIndex,
            string prefix )
            : base(metaClass, propertyInfo, fieldIndex, prefix)
        {
            // The base constructor used here does not attach the field, so it adds itself to the
            // embedded meta class's Fields.
            this.MetaClass.Fields.Attach(this);
            foreach (Attribute attribute in propertyInfo.GetCustomAttributes(false))
            {
                ReferenceAttribute refInfo = attribute as ReferenceAttribute;
                if (refInfo != null)
                {
                    MetaRelationship ownRelationship =
                        embeddedItem.Relationships[refInfo.Name];
                    // Only references whose relationship is not bidirectional may be composed; any
                    // other reference stops construction with RuleBroken.
                    if (ownRelationship.Bidirectional)
                    {
                        string errorHeader = "Error in composed container class '" + embeddingContainer.Name + "'. ";
                        errorHeader += "The composed class '" + embeddedItem.Name + "' has a field '" + this.Name + "' ";
                        errorHeader += "with an invalid relation for composed classes. ";
                        errorHeader += "Only single navigation relations properties or none relation properties are allowed for composed classes.";
                        throw new Exception(ExceptionType.RuleBroken, errorHeader);
                    }
                    MetaRelationship metaRelationship = ownRelationship.CloneForCompositeRelation(metaClass.Type, this, embeddedItem);
                    EmbeddedMetaReference child_metaReference;
                    // Reading FirstClass runs Evaluate on the clone, which resolves both classes
                    // from the context. The SetFirstClass or SetSecondClass call that follows then
                    // overrides one side with the container.
                    if (embeddedItem == metaRelationship.FirstClass)
                    {
                        metaRelationship.SetFirstClass(embeddingContainer);
                        child_metaReference =
                            new EmbeddedMetaReference(this, ((MetaReference)ownRelationship.FirstMember).ReferenceInfo, metaRelationship);
                        // The member is set explicitly so it sits on the side now owned by the
                        // container, whatever slot the MetaReference constructor picked from the
                        // reference type.
                        metaRelationship.setFirstMember(child_metaReference);
                    }
                    else
                    {
                        metaRelationship.SetSecondClass(embeddingContainer);
                        child_metaReference =
                            new EmbeddedMetaReference(this, ((MetaReference)ownRelationship.SecondMember).ReferenceInfo, metaRelationship);
                        metaRelationship.setSecondMember(child_metaReference); ;
                    }
                    this.SetMetaReference(child_metaReference);
                    // With container property Address and a reference named Country, the
                    // reference's Name becomes CompositeAddressCountry.
                    child_metaReference.SetNamePrefix("Composite" + containerPropertyInfo.Name);
                    embeddingContainer.References.Attach(child_metaReference);
                    // The unidirectional reference is registered with the class on the far side of
                    // the original relationship: its second class when the embedded class was
                    // first, and otherwise its first class.
                    if (ownRelationship.FirstClass == embeddedItem) //is the embedded object
                    {
                        this.Context.AddUnidirectionalReference(ownRelationship.SecondClass, child_metaReference);
                    }
                    else //completely unusual
                    {
                        this.Context.AddUnidirectionalReference(ownRelationship.FirstClass, child_metaReference);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a plain field for another class, with the given index and prefix, that shares
        /// this field's MetaReference. The prefixed constructor used here does not attach the new
        /// field to any Fields collection.
        /// </summary>
        internal MetaField CloneCompositeContainer(MetaClass metaClass, int index, string prefix)
        {
            MetaField field = new MetaField(metaClass, this.PropertyInfo, index, prefix);
            field.SetMetaReference(this.MetaReference);
            return field;
        }

        internal MetaField ContainerMetaField
        {
            get { return this._containerMetaField; }
            set { this._containerMetaField = value; }
        }

        public override bool IsEmbeddedField
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Delegates to the container field's column; reading it while ContainerMetaField is null
        /// throws NullReferenceException.
        /// </summary>
        public override Column Column
        {
            get
            {
                return this.ContainerMetaField.Column;
            }
        }
    }
}
