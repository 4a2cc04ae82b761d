/*
 * Exposes a field of another class through a reference field of the owning class, so that reading
 * or writing it reaches into the referenced instance. The ManagedFieldAttribute on the property
 * names two fields: the reference field in this class and the viewed field in the target class.
 * Both are resolved lazily on first access to either property and then cached. Value, null,
 * modification, value-set and change checks fetch the reference instance first, then delegate to
 * the viewed field, while proxy fields and plugged-in methods go to the base implementation
 * instead.
 */
using System;

using Quavito.Eva.Attributes;
using Quavito.Reflection;

namespace Quavito.Eva.Core
{
    internal class ViewMetaField : BaseMetaField, IViewField
    {
        #region Fields

        /// <summary>
        /// Field of this class whose value is the instance holding the viewed field; stays null
        /// until ResolveFields runs.
        /// </summary>
        private IMetaField _referenceField;
        /// <summary>
        /// Field of the reference's target class whose value this view exposes; stays null until
        /// ResolveFields runs.
        /// </summary>
        private IMetaField _viewedField;

        #endregion

        #region Constructors

        protected internal ViewMetaField(IMetaClass metaClass, PropertyReflector reflector)
            : base(metaClass, reflector)
        {
        }

        #endregion

        #region Properties

        public override bool IsViewField
        {
            get { return true; }
        }

        /// <summary>
        /// Mirrors the viewed field, so the first call triggers field resolution.
        /// </summary>
        public override bool IsMandatory
        {
            get { return ViewedField.IsMandatory; }
        }

        public IMetaField ViewedField
        {
            get
            {
                // lazily resolve the fields
                if (_viewedField == null)
                    ResolveFields();

                // Both fields are filled by the same ResolveFields call, so accessing either
                // getter resolves both.
                return _viewedField;
            }
        }

        public IMetaField ReferenceField
        {
            get
            {
                // lazily resolve the fields
                if (_referenceField == null)
                    ResolveFields();

                return _referenceField;
            }
        }

        private void ResolveFields()
        {
            // retrieve the managed field attribute
            ManagedFieldAttribute attribute = (ManagedFieldAttribute) Reflector.GetAttribute(typeof (ManagedFieldAttribute));

            // A name missing from MetaFields yields null here, and the next check turns that into
            // an exception naming this class.
            _referenceField = MetaClass.MetaFields[attribute.ReferenceField];

            if (_referenceField == null)
                throw new InvalidOperationException("Reference field '" + attribute.ReferenceField + "' in class '" +
                                                    MetaClass.Name + "' not found.");

            if (!_referenceField.IsReference)
                throw new InvalidOperationException("Field '" + attribute.ReferenceField + "' in class '" + MetaClass.Name +
                                                    "' is not a reference field.");

            // The viewed name is looked up in the reference's target class, not in this class, so
            // the two attribute names refer to different classes.
            _viewedField = _referenceField.Reference.TargetClass.MetaFields[attribute.ViewedField];

            if (_viewedField == null)
                throw new InvalidOperationException("Viewed field '" + attribute.ViewedField + "' in class '" +
                                                    _referenceField.Reference.TargetClass.Name + "' not found.");
        }

        #endregion

        #region Methods

        public override bool IsNull(object managedInstance)
        {
            if (managedInstance == null)
                throw new ArgumentNullException("managedInstance");

            // get the reference field instance
            object instance = ReferenceField.GetValue(managedInstance);

            // if the value is null, return true
            if (instance == null)
                return true;

            // Otherwise the viewed field judges nullness on the referenced instance, not on
            // managedInstance.
            return ViewedField.IsNull(instance);
        }

        public override bool IsModified(object managedInstance)
        {
            if (managedInstance == null)
                throw new ArgumentNullException("managedInstance");

            // get the reference field instance
            object instance = ReferenceField.GetValue(managedInstance);

            return ViewedField.IsModified(instance);
        }

        /// <summary>
        /// Proxy fields read through the base implementation. Otherwise, when the reference field
        /// holds null, the result is the null value for the viewed field's type rather than an
        /// exception.
        /// </summary>
        public override object GetValue(object managedInstance)
        {
            object value = null;

            // if this field is a proxy, be sure to call base
            if (IsProxyField)
                value = base.GetValue(managedInstance);
            else
            {
                if (managedInstance == null)
                    throw new ArgumentNullException("managedInstance");

                // need to use nested field
                object referenceInstance = ReferenceField.GetValue(managedInstance);

                // if the referenced instance is null, create the null value
                if (referenceInstance == null)
                    value = default(Converter).GetNullValue(ViewedField.Type);
                else
                    value = ViewedField.GetValue(referenceInstance);
            }

            return value;
        }

        /// <summary>
        /// Unlike GetValue, a non-proxy write needs the reference field to be set first, because
        /// the value is stored on the referenced instance and not on managedInstance.
        /// </summary>
        public override void SetValue(object managedInstance, object value)
        {
            // if this field is a proxy use base
            if (IsProxyField)
                base.SetValue(managedInstance, value);
            else
            {
                if (managedInstance == null)
                    throw new ArgumentNullException("managedInstance");

                object referenceInstance = ReferenceField.GetValue(managedInstance);

                if (referenceInstance == null)
                    throw new InvalidOperationException("Can not set view field value while reference field is null.");

                ViewedField.SetValue(referenceInstance, value);
            }
        }

        /// <summary>
        /// A plugged-in ValueSetMethod takes precedence; otherwise the viewed field supplies the
        /// value set for the referenced instance.
        /// </summary>
        public override IValueSet GetValueSet(object managedInstance)
        {
            IValueSet set = null;

            // use base if necessary
            if (ValueSetMethod != null)
                set = base.GetValueSet(managedInstance);
            else
            {
                if (managedInstance == null)
                    throw new ArgumentNullException("managedInstance");

                object referenceInstance = ReferenceField.GetValue(managedInstance);
                set = ViewedField.GetValueSet(referenceInstance);
            }

            return set;
        }

        /// <summary>
        /// Returns false when the viewed field is not writable, unless this is a proxy field. Past
        /// that check, a plugged-in CanChangeMethod decides; without one, a null reference instance
        /// gives false and a present one defers to the viewed field.
        /// </summary>
        public override bool CanChange(object managedInstance)
        {
            if (managedInstance == null)
                throw new ArgumentNullException("managedInstance");

            bool result = false;

            // if the viewed field is not writable and this is not a proxy field, can't change
            if (ViewedField.IsWritable || IsProxyField)
            {
                // if a method has been plugged in, use base
                if (CanChangeMethod != null)
                    result = base.CanChange(managedInstance);
                else
                {
                    object referenceInstance = ReferenceField.GetValue(managedInstance);

                    if (referenceInstance != null)
                        result = ViewedField.CanChange(referenceInstance);
                }
            }

            return result;
        }

        #endregion

        #region Overridden Property Access

        /// <summary>
        /// The value-set property throws in both directions; value sets for this field come per
        /// instance from GetValueSet.
        /// </summary>
        public override IValueSet ValueSet
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        #endregion
    }
}
