/*
 * Provides a property-grid view of one meta field: reads go through an optional cell cache and
 * fall back to a read transaction, while writes and resets each run in their own committed write
 * transaction. When a cache is supplied, _cacheIndex picks this field's column out of each cached
 * line of values for a component.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Property descriptor for a meta field, optionally backed by a cell cache.
	/// </summary>
	public class MetaFieldDescriptor : PropertyDescriptor, IPropertyDescriptorInfo
	{
		#region Private Data Members
		private readonly IMetaField _metaField;
		private readonly ICellCache _cacheBase;
		private readonly int _cacheIndex=-1;
		/// <summary>
		/// Private marker object that means "no cached value found", so a cached null can be told
		/// apart from a cache miss.
		/// </summary>
		private readonly object _invalid=new object();
		#endregion

		public MetaFieldDescriptor(IMetaField metaField):base(metaField.Name, metaField.Reflector.GetAttributes()) {
			if(metaField==null)
				throw new ArgumentNullException("metaField");

			_metaField=metaField;
		}
		/// <summary>
		/// Chains to the single-argument constructor, so the field checks and name setup run first;
		/// index is used unchanged as the column position in the arrays the cache returns.
		/// </summary>
		public MetaFieldDescriptor(IMetaField metaField,ICellCache cacheBase,int index):this(metaField) {
			if(cacheBase==null)
				throw new ArgumentNullException("cacheBase");

			_cacheBase=cacheBase;
			_cacheIndex=index;
		}

		#region Public Properties
		public Application Application {
			get { return _metaField.Application; }
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Reads the value as display-formatted text or the cached column, not the raw field value.
		/// </summary>
		public override object GetValue(object component) {
			if(_metaField.IsReadable==false) {
				throw new InvalidOperationException("Meta-field '"+Name+"' can not be read. It is write only.");
			}

			object val=_invalid;
			
			// see if there is a valid cached value
			if(_cacheBase!=null && _cacheBase.IsEnabled) {
				// A null line means the component has no cached row yet, so the marker stays in
				// place and the transaction path below runs.
				object[] lineValues=_cacheBase.GetLineValues(component);
				if(lineValues!=null) {
					val=lineValues[_cacheIndex];
				}
			}

			// ok, if not use transaction
			if(val==_invalid) {
				// Inside the read transaction, a cacheable component has its whole line cached and
				// this column is taken from it; otherwise the field is formatted with
				// FormatType.Display. Example: with index 2, CacheLine returning three values
				// gives the third one.
				using(this.Application.ReadTransaction()) {
					if(_cacheBase!=null && _cacheBase.CanCache(component)) {
						val=_cacheBase.CacheLine(component)[_cacheIndex];
					} else {
						val=_metaField.Formatter.Format(FormatType.Display, component);
					}
				}
			}
			return val;
		}

		public override void SetValue(object component, object value) {
			if(_metaField.IsWritable==false) {
				throw new InvalidOperationException("Meta-field '"+Name+"' can not be set. It is read only.");
			}
			// Commit is only reached if SetValue returns normally; an exception leaves the using
			// block without committing.
			using(ITransaction transaction=this.Application.WriteTransaction()) {
				_metaField.SetValue(component, value);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Resets by writing null through the field inside its own committed write transaction.
		/// </summary>
		public override void ResetValue(object component) {
			using(ITransaction transaction=this.Application.WriteTransaction()) {
				_metaField.SetValue(component, null);
				transaction.Commit();
			}
		}

		public override bool CanResetValue(object component) {
			return true;
		}

		public override Type ComponentType {
			get { return _metaField.MetaClass.Type; }
		}

		public override Type PropertyType {
			get { return _metaField.Type; }
		}

		public override bool IsReadOnly {
			get { return !_metaField.IsWritable; }
		}

		/// <summary>
		/// Returning false tells designers and serializers never to persist this value.
		/// </summary>
		public override bool ShouldSerializeValue(object component) {
			return false;
		}
		#endregion

		#region IPropertyDescriptorInfo
		public string Caption {
			get { return _metaField.Resources.FieldName; }
		}
		public Icon Icon {
			get { return _metaField.Resources.FieldIcon; }
		}
		#endregion
		#region ICachedFieldDescriptor Members
		public IMetaField MetaField {
			get { return _metaField; }
		}
		/// <summary>
		/// Always an empty array, freshly allocated on each call.
		/// </summary>
		public IPropertyDescriptorInfo[] Details {
			get { return new IPropertyDescriptorInfo[] {}; }
		}
		public bool CanChange(object instance) {
			return _metaField.CanChange (instance);
		}
		#endregion
	}
}
