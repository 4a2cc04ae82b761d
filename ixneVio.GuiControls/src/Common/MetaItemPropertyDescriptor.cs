/*
 * Exposes one MetaItem as a PropertyDescriptor, so data binding reads and writes values through
 * the MetaItem's GetInstanceValue and SetInstanceValue instead of reflection. Values of list
 * items, and of items with sub-items when the references flag is set, are wrapped in a new
 * MapTypeBindingList on each read, and PropertyType reports that type to match. GetChildProperties
 * builds descriptors for the sub-items that carry the same flag, and
 * MapTypeBindingList.GetItemProperties uses these for nested columns.
 */
using System;
using System.ComponentModel;
using ixneVio.ClassLib.Maps;

namespace ixneVio.GuiControls.Common
{
	public class MetaItemPropertyDescriptor : PropertyDescriptor
	{
		private MetaItem _metaItem;
		private bool _showReferencesAsBindingList;


		public MetaItemPropertyDescriptor(MetaItem mi, bool showReferencesAsBindlingList) : base(mi.Name, null)
		{
			_metaItem = mi;
			_showReferencesAsBindingList = showReferencesAsBindlingList;
		}

		#region PropertyDescriptor Members

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get { return _metaItem.Parent.DataType; }
		}

		public override object GetValue(object component)
		{
			if (_metaItem.IsList)
			{
				// Each read builds a new wrapper, so ListChanged subscriptions made on one wrapper
				// are not seen on the next.
				return new MapTypeBindingList(_metaItem, _metaItem.GetInstanceValue(component));
			}
			else if (_showReferencesAsBindingList && _metaItem.HasSubItems)
			{
				return new MapTypeBindingList(_metaItem, _metaItem.GetInstanceValue(component));
			}
			return _metaItem.GetInstanceValue(component);
		}

		public override bool IsReadOnly
		{
			get { return _metaItem.IgnoreOnWrite; }
		}

		public override Type PropertyType
		{
			get 
			{
				if (_metaItem.IsList)
				{
					return typeof(MapTypeBindingList);
				}
				else if (_showReferencesAsBindingList && _metaItem.HasSubItems)
				{
					return typeof(MapTypeBindingList);
				}
				return _metaItem.DataType;
			}
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
			_metaItem.SetInstanceValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		#endregion

		#region PropertyDescriptor Members

		public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
		{
			if (_metaItem.HasSubItems)
			{
				PropertyDescriptorCollection retVal = new PropertyDescriptorCollection(null);
				foreach (MetaItem mi in _metaItem.SubItems)
				{
					retVal.Add(new MetaItemPropertyDescriptor(mi, _showReferencesAsBindingList));
				}
				return retVal;
			}
			else
			{
				// Null means there are no sub-items; MapTypeBindingList.GetItemProperties
				// substitutes an empty collection.
				return null;
			}
		}

		#endregion
	}
}
