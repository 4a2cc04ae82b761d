/*
 * Base for component-model property descriptors that expose meta-field values of application
 * objects. It validates and holds the application and component type, starts with an empty details
 * array, and reports values as resettable but never serialized. By default the caption is the
 * descriptor name, with no icon and no meta-field. Subclasses use the shared GetValue helper to
 * turn a field into something displayable, and RequiresTransaction to classify fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace Quavito.Eva.Core.Matrix
{
	public abstract class BaseValueDescriptor : System.ComponentModel.PropertyDescriptor, IPropertyDescriptorInfo
	{
		protected BaseValueDescriptor(Application application, Type componentType, string name)
			: base(name, new System.Attribute[0])
		{
			if (application == null)
				throw new ArgumentNullException("application");
			if (componentType == null)
				throw new ArgumentNullException("componentType");
			_application = application;
			_componentType = componentType;
			// Details starts as an empty array, not null, so callers can read Length directly.
			_details = new IPropertyDescriptorInfo[0];
		}

		public Application Application
		{
			get { return _application; }
		}

		public override System.Type ComponentType
		{
			get { return _componentType; }
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		public virtual string Caption
		{
			get { return base.Name; }
		}

		public virtual System.Drawing.Icon Icon
		{
			get { return null; }
		}

		public virtual IMetaField MetaField
		{
			get { return null; }
		}

		public virtual IPropertyDescriptorInfo[] Details
		{
			get { return _details; }
		}

		/// <summary>
		/// Base rule: any non-null instance may be changed; subclasses narrow this.
		/// </summary>
		public virtual bool CanChange(object instance)
		{
			return (instance != null);
		}

        /// <summary>
        /// Booleans, strings and images pass through unchanged, and icons become bitmaps, with a
        /// null icon giving null. Every other type becomes the display text the field's formatter
        /// produces for the instance, so a decimal field yields a string, not a decimal.
        /// </summary>
        protected object GetValue(IMetaField metaField, object instance)
        {
            object value = null;
            TypeCode typecode = Type.GetTypeCode(metaField.Type);

            switch (typecode)
            {
                case TypeCode.Boolean:
                case TypeCode.String:
                    value = metaField.GetValue(instance);
                    break;
                default:
                    if (typeof(Image).IsAssignableFrom(metaField.Type))
                    {
                        value = metaField.GetValue(instance);
                    }
                    else if (typeof(Icon).IsAssignableFrom(metaField.Type))
                    {
                        Icon icon = (Icon)metaField.GetValue(instance);
                        if (icon != null)
                        {
                            value = icon.ToBitmap();
                        }
                    }
                    else
                    {
                        value = metaField.Formatter.Format(FormatType.Display, instance);
                    }
                    break;
            }

            return value;
        }

        protected bool RequiresTransaction(IMetaField metaField)
        {
            bool requiresTrans = false;

            // Proxy and relationship fields need a transaction. A view field takes the answer of
            // the field it views, recursing through chains of views. Any other field needs none.
            if (metaField.IsProxyField || metaField.IsRelationship)
            {
                requiresTrans = true;
            }
            else if (metaField.IsViewField)
            {
                IViewField viewField = (IViewField)metaField;
                requiresTrans = this.RequiresTransaction(viewField.ViewedField);
            }

            return requiresTrans;
        }


		#region Private Fields...
		private readonly Application _application;
		private readonly Type _componentType;
		private IPropertyDescriptorInfo[] _details;
		#endregion Private Fields...
	}	
}
