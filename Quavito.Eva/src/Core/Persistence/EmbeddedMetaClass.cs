/*
 * Describes a composite value type whose fields are stored inside its container's table. The
 * constructor copies every non-Oid field of the type's registered meta class into an
 * EmbeddedMetaField. Table hands back the container's table, so those fields read and write the
 * container's row.
 */
namespace Quavito.Eva.Core.Persistence
{
    using System;
    using System.Reflection;
    using Quavito.Eva;
    using Quavito.Eva.Attributes;
    using Quavito.Goma.Attributes;
    using Quavito.Services.Exceptions;

    internal class EmbeddedMetaClass : MetaClass
    {
        private CompositeAttribute _embeddedAttribute;
        private MetaClass _container;

        public EmbeddedMetaClass(MetaClass container, CompositeAttribute embeddedAttribute, PropertyInfo propertyInfo)
            : base(container.Context, embeddedAttribute.Type)
        {
            this._embeddedAttribute = embeddedAttribute;
            this._container = container;
            // The embedded type must already be registered in the context's Classes, because its
            // field list is the template for the embedded fields.
            MetaClass embeddedItem = this._container.Context.Classes[embeddedAttribute.Type];
            // The index counts only copied fields, so for fields Oid, Street and City the new
            // fields get 0 and 1.
            int index = 0;
            // Add the container fields to the embedded meta fields
            foreach (MetaField embeddedField in embeddedItem.Fields)
            {
                // Oid fields are skipped, since the embedded fields live in the container's row
                // (see Table) and not in a row of their own.
                if (!embeddedField.Oid)
                {
                    // Only allow embedded_meta_fields that are columns for now
                    if (embeddedField.Column == null)
                    {
                        throw new Exception(ExceptionType.RuleBroken,
                            "Composed meta '" + this.Name + "' has properties with f-key on the other side.");
                    }
                    else
                    {
                        // this is an embedded_meta_field
                        new EmbeddedMetaField(this, embeddedItem, container, propertyInfo, embeddedField.PropertyInfo, index, "");
                        // The EmbeddedMetaField just created has attached itself to this class's
                        // Fields, so nothing is stored here; only the index moves on.
                        ++index;
                    }
                }
            }
        }

        public override InstanceTable Table
        {
            get
            {
                return this._container.Table;
            }
        }

        public string Prefix
        {
            get
            {
                return this._embeddedAttribute.Prefix;
            }
        }
    }
}
