using System;
using Quavito.Eva.Core;
using Quavito.Gui;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Determines the specific <see cref="ItemAdapter"/> for a given <see cref="IMetaField"/> and requester.
	/// </summary>
	public class RequestItemAdapterEventArgs: EventArgs
	{
		private readonly IMetaField _metaField;
		private readonly object _requester;
		/// <summary>
		/// Taken from the meta field in the first constructor, so Type is set in both forms.
		/// </summary>
		private readonly Type _type;
		/// <summary>
		/// Left null until a handler supplies an adapter; the requester must check for null.
		/// </summary>
		private XtraItemAdapter _itemAdapter;
        
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestItemAdapterEventArgs"/> class.
		/// </summary>
		/// <param name="requester">The object that requests an <see cref="ItemAdapter"/>.</param>
		/// <param name="metaField">The <see cref="IMetaField"/>.</param>
		public RequestItemAdapterEventArgs(object requester, IMetaField metaField)
		{
			if (requester == null)
			{
				throw new ArgumentNullException("requester");
			}
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			_requester = requester;
			_metaField = metaField;
			// Cached at construction, so later changes to the field's type are not reflected.
			_type = metaField.Type;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RequestItemAdapterEventArgs"/> class.
		/// </summary>
		/// <param name="requester">The object that requests an <see cref="ItemAdapter"/>.</param>
		/// <param name="type">The type of the object to be bound to a <see cref="IValueProvider"/>.</param>
		public RequestItemAdapterEventArgs(object requester, Type type)
		{
			if (requester == null)
			{
				throw new ArgumentNullException("requester");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			_requester = requester;
			// MetaField stays null for a request made by type only; handlers must allow for that.
			_type = type;
		}
        
		/// <summary>
		/// Gets the <see cref="IMetaField"/>.
		/// </summary>
		public IMetaField MetaField
		{
			get { return _metaField; }
		}

		/// <summary>
		/// Gets the requesting object.
		/// </summary>
		public object Requester
		{
			get { return _requester; }
		}

		/// <summary>
		/// Gets the type of the object being requested.
		/// </summary>
		public Type Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Gets or sets the item adapter provided for the request.
		/// </summary>
		public XtraItemAdapter ItemAdapter
		{
			get { return _itemAdapter; }
			set { _itemAdapter = value; }
		}
	}
}
