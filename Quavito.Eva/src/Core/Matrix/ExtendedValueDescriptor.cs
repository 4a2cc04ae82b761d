/*
 * Exposes one extended field of an object reached through an indexer property as a bindable
 * property. Each access first reads the indexer with the fixed index value to find the target
 * object, inside a read or write transaction from the application. It then reads, parses and sets,
 * or clears the extended field on that target. A null target yields null, no change, or false.
 * Reflection wrapper exceptions are unwrapped to the indexer's own exception. Detail descriptors
 * can be attached, and the Master flag switches the caption from the field name to the display
 * text of the index value.
 */
using System;
using System.Reflection;
using System.Collections;

namespace Quavito.Eva.Core.Matrix
{
	public class ExtendedValueDescriptor : BaseValueDescriptor
	{
		public ExtendedValueDescriptor(Application application, Type componentType, 
			System.Reflection.PropertyInfo indexer, string name, 
			object indexValue, IMetaField extendedField)
			: base(application, componentType, name)
		{
			if (indexer == null)
				throw new ArgumentNullException("indexer");
			if (extendedField == null)
				throw new ArgumentNullException("extendedField");
			_extendedField = extendedField;
			_indexValue = indexValue;
			_indexer = indexer;
			// The one-element argument array is built once and reused for every indexer read.
			_indexParam = new object[] { _indexValue };
		}

        public override object GetValue(object component)
        {
            object value = null;
            try
            {
                using (ITransaction trans = this.Application.ReadTransaction())
                {
                    object indexer = _indexer.GetValue(component, _indexParam);
                    if (indexer != null)
                    {
                        // This resolves to the base helper, so the result is shaped for display
                        // (text, image or bitmap) rather than being the raw field value.
                        value = GetValue(_extendedField, indexer);
                    }
                }
            }
            catch (TargetInvocationException ee)
            {
                if (ee.InnerException != null)
                {
                    Quavito.Eva.ExceptionServices.SetInnerStackTrace(ee);
                    throw ee.InnerException;
                }
                else
                    throw;
            }

            return value;
        }

        public override void SetValue(object component, object value)
        {
            try
            {
                using (ITransaction trans = this.Application.WriteTransaction())
                {
                    object indexer = _indexer.GetValue(component, _indexParam);
                    if (indexer != null)
                    {
                        // Non-null input is turned into text and parsed in edit mode against the
                        // target, so a percent field given "12.5" stores 0.125; null is stored
                        // directly.
                        if (value != null && _extendedField.Parser != null)
                        {
                            ParserContext parserContext = new ParserContext(indexer, FormatType.Edit);
                            value = _extendedField.Parser.Parse(parserContext, value.ToString());
                        }

                        _extendedField.SetValue(indexer, value);
                    }
                    // Commit also runs when the target is null; an exception before this line
                    // skips it, and the transaction is disposed without a commit.
                    trans.Commit();
                }
            }
            catch (TargetInvocationException ee)
            {
                if (ee.InnerException != null)
                {
                    Quavito.Eva.ExceptionServices.SetInnerStackTrace(ee);
                    throw ee.InnerException;
                }
                else
                    throw;
            }

        }

        public override void ResetValue(object component)
        {
            using (ITransaction trans = this.Application.WriteTransaction())
            {
                object indexer = _indexer.GetValue(component, _indexParam);
                if (indexer != null)
                    _extendedField.SetValue(indexer, null);
                trans.Commit();
            }
        }

		public override bool CanResetValue(object component)
		{
			return true;	// the value is nulled
		}

		public override System.Type PropertyType
		{
			get { return _extendedField.Type; }
		}

		public override bool IsReadOnly
		{
			get { return !_extendedField.IsWritable; }
		}

		public override string Caption
		{
			get 
			{ 
				string caption;
				// Master descriptors are captioned by the index value, for example the display
				// text of the indexed object, instead of by the field name.
				if (!this.Master)
					caption = _extendedField.Resources.FieldName;
				else
					caption = this.GetIndexerCaption();
				return caption; 
							
			}
		}

		public override System.Drawing.Icon Icon
		{
			get 
			{ 
				System.Drawing.Icon icon;
				// A descriptor with attached details shows the owning class's single icon; a
				// descriptor with no details shows the field's own icon.
				if (this.Details.Length == 0)
					icon = _extendedField.Resources.FieldIcon;
				else
					icon = _extendedField.MetaClass.Resources.SingleIcon;
				return icon;
			}
		}

		public override IMetaField MetaField
		{
			get { return _extendedField; }
		}

        public override IPropertyDescriptorInfo[] Details
        {
			// Each call returns a new array copy of the attached details.
			get { return (IPropertyDescriptorInfo[])_detailDescriptors.ToArray(typeof(IPropertyDescriptorInfo)); }
		}

		public override bool CanChange(object instance)
		{
			bool canChange = false;
			if (instance != null)
			{
                try
                {
                    using (ITransaction trans = this.Application.ReadTransaction())
                    {
                        object indexer = _indexer.GetValue(instance, _indexParam);
                        if (indexer != null)
                        {
                            // The field's own rule decides for the resolved target; a null
                            // instance or null target returns false.
                            canChange = _extendedField.CanChange(indexer);
                        }
                    }
                }
                catch (TargetInvocationException ee)
                {
                    if (ee.InnerException != null)
                    {
                        Quavito.Eva.ExceptionServices.SetInnerStackTrace(ee);
                        throw ee.InnerException;
                    }
                    else
                        throw;
                }
			}
			return canChange;
		}

		public void AttachDetailDescriptorInfo(IPropertyDescriptorInfo propertyInfo)
		{
			if (propertyInfo == null)
				throw new ArgumentNullException("propertyInfo");
			// Attaching the descriptor to itself is rejected; other duplicates are accepted and
			// repeat in Details.
			if (propertyInfo == this)
				throw new ArgumentException("Self-reference not allowed.", "propertyInfo");
			_detailDescriptors.Add(propertyInfo);
		}

        public bool Master
        {
            get { return _master; }
            set { _master = value; }
        }

        private string GetIndexerCaption()
        {
            // Requires a non-null index value, since its runtime type selects the meta-class whose
            // formatter renders the caption.
            IMetaClass indexerClass = this.Application[_indexValue.GetType()];
            string caption;
            using (Application.ReadTransaction())
            {
                caption = indexerClass.Formatter.Format(FormatType.Display, _indexValue);
            }
            return caption;
        }

		#region Private Fields...
		readonly IMetaField _extendedField;
        readonly PropertyInfo _indexer;
        readonly object[] _indexParam;
        readonly object _indexValue;
		readonly ArrayList _detailDescriptors = new ArrayList();
        bool _master = false;
		#endregion Private Fields...
	}
}
