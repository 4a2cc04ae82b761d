/*
 * Checks whether values may be added to or removed from a collection-valued field of a meta class,
 * and performs the add or remove through methods registered on that field. Each instance-level
 * check first requires the instance to be valid for the meta class and the field to be changeable.
 * It then prefers a CanAdd or CanRemove method that matches the value, and falls back to whether a
 * plain Add or Remove method exists for the value's runtime type. AddValue and RemoveValue run
 * that check before looking up and invoking the method, so a failed check throws instead of
 * calling it.
 */
using System;

using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
    public class BaseMetaRelation : BaseMetaRelationship, IMetaRelation
    {
        protected internal BaseMetaRelation(IMetaField metaField, RelationshipAttribute relationship)
            : base(metaField, relationship)
        {
        }

        #region IMetaRelation Members

        /// <summary>
        /// Type-level check against the declared target type: it only says that an Add method
        /// accepting that type is registered, not that any given instance allows the add.
        /// </summary>
        public bool CanAdd()
        {
            return CanAdd(this.TargetType);
        }

        public bool CanAdd(Type parameterType)
        {
            if (parameterType == null)
            {
                throw new ArgumentNullException("parameterType");
            }
            // GetMethod returns null when no method matches and throws NotSupportedException when
            // more than one does.
            IMethod add = GetMethod(parameterType, MethodType.Add);
            return (add != null);
        }

        public bool CanAdd(object instance, object value)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            bool can = false;
            if (this.MetaClass.IsValid(instance) && this.MetaField.CanChange(instance))
            {
                // The lookup uses the value object rather than its type, and a matching CanAdd
                // method decides the answer for this instance and value.
                IMethod add = GetMethod(value, MethodType.CanAdd);
                if (add != null)
                {
                    can = (bool)add.Invoke(instance, value);
                }
                else
                {
                    // Without a CanAdd method, the answer depends only on the value's runtime type
                    // having a matching Add method.
                    can = CanAdd(value.GetType());
                }
            }
            return can;
        }

        public bool CanRemove()
        {
            return CanRemove(this.TargetType);
        }

        public bool CanRemove(Type parameterType)
        {
            if (parameterType == null)
            {
                throw new ArgumentNullException("parameterType");
            }
            IMethod remove = GetMethod(parameterType, MethodType.Remove);
            return (remove != null);
        }

        public bool CanRemove(object instance, object value)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            bool can = false;
            if (this.MetaClass.IsValid(instance) && this.MetaField.CanChange(instance))
            {
                IMethod remove = GetMethod(value, MethodType.CanRemove);
                if (remove != null)
                {
                    can = (bool)remove.Invoke(instance, value);
                }
                else
                {
                    can = this.CanRemove(value.GetType());
                }
            }
            return can;
        }


        public void AddValue(object instance, object value)
        {
            // CanAdd throws on a null instance or value, so those reach the caller as
            // ArgumentNullException rather than InvalidOperationException.
            if (!CanAdd(instance, value))
            {
                throw new InvalidOperationException("Element can not be added to container.");
            }
            // This can still be null when a CanAdd method alone approved the value, hence the
            // second check.
            IMethod add = GetMethod(value, MethodType.Add);
            if (add == null)
            {
                throw new InvalidOperationException("Container does not provide Add method matching given argument.");
            }
            add.Invoke(instance, value);
        }

        public void RemoveValue(object instance, object value)
        {
            if (!CanRemove(instance, value))
            {
                throw new InvalidOperationException("Element can not be removed from container.");
            }
            IMethod remove = GetMethod(value, MethodType.Remove);
            if (remove == null)
            {
                throw new InvalidOperationException("Container does not provide Remove method matching given argument.");
            }
            remove.Invoke(instance, value);
        }

        #endregion
    }
}
