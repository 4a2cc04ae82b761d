/*
 * Exposes the value an indexer property returns for one fixed index value as a bindable property
 * of the component. Reads run inside a read transaction, and writes run inside a committed write
 * transaction. Reflection wrapper exceptions are unwrapped to the indexer's own exception. The
 * property type and read-only state come straight from the indexer property.
 */
using System;

namespace Quavito.Eva.Core.Matrix
{
	public class IndexedValueDescriptor : BaseValueDescriptor
	{
		public IndexedValueDescriptor(Application application, Type componentType, 
			 System.Reflection.PropertyInfo indexer, string name, object indexValue)
			: base(application, componentType, name)
		{
			if (indexer == null)
				throw new ArgumentNullException("indexer");
			_indexValue = indexValue;
			_indexer = indexer;
		}

		public override object GetValue(object component)
		{
			object value = null;
			try
			{
                using (Application.ReadTransaction())
                {
                    // The raw indexer result is returned, without the display shaping the base
                    // helper applies.
                    value = _indexer.GetValue(component, new object[] { _indexValue });
                }
			}
			catch (System.Reflection.TargetInvocationException ee)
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
                    _indexer.SetValue(component, value, new object[] { _indexValue });
                    trans.Commit();
                }
			}
			catch (System.Reflection.TargetInvocationException ee)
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
                // SetValue opens and commits its own write transaction inside this one, before the
                // outer commit runs.
                SetValue(component, null);
                trans.Commit();
            }
		}

		public override System.Type PropertyType
		{
			get { return _indexer.PropertyType; }
		}

		public override bool IsReadOnly
		{
			get { return !_indexer.CanWrite; }
		}

		#region Private Fields...
		readonly System.Reflection.PropertyInfo _indexer;
		readonly object _indexValue;
		#endregion Private Fields...
	}
}
