using System;
using Quavito.Eva.Core;
using Quavito.Services.Commands;

namespace Quavito.Eva.Gui
{
	public delegate void ViewEventHandler(object sender, ViewEventArgs e);
	public delegate void DataAdapterEventHandler(object sender, DataAdapterEventArgs e);
	public delegate void AdapterRequestViewEventHandler(object sender, AdapterRequestViewEventArgs e);
	public delegate void CommandCollectionEventHandler(object sender, CommandCollectionEventArgs e);
	public delegate void BindingAdapterCollectionEventHandler(object sender, BindingAdapterCollectionEventArgs e);
	public delegate void BindingAdapterEventHandler(object sender, BindingAdapterEventArgs e);
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
	public delegate void SelectionChangingEventHandler(object sender, SelectionChangingEventArgs e);
	public delegate void AdapterExceptionEventHandler(object sender, AdapterExceptionEventArgs e);
	public delegate void EditEventHandler(object sender, EditEventArgs e);
	/// <summary>Handles a refresh of a collection adapter; returns true when it did the refresh itself.</summary>
	public delegate bool RefreshHandler(object sender, RefreshArgs e);
	/// <summary>Returns the values a collection adapter shows.</summary>
	public delegate object ValueHandler(CollectionAdapter adapter);

	/// <summary>Provides the <see cref="View"/> of a view event.</summary>
	public class ViewEventArgs : EventArgs
	{
		private readonly View _view;

		public ViewEventArgs(View view)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}
			_view = view;
		}

		public View View
		{
			get { return _view; }
		}
	}

	/// <summary>Provides the adapter whose data changed.</summary>
	public class DataAdapterEventArgs : BindingAdapterEventArgs
	{
		public DataAdapterEventArgs(IDataAdapter adapter) : base(adapter)
		{
		}
	}

	/// <summary>Asks the host for the view that shows or edits an instance.</summary>
	public class AdapterRequestViewEventArgs : BindingAdapterEventArgs
	{
		private View _view;

		public AdapterRequestViewEventArgs(IBindingAdapter adapter, View view) : base(adapter)
		{
			_view = view;
		}

		/// <summary>The requested view; a handler may replace it.</summary>
		public View View
		{
			get { return _view; }
			set { _view = value; }
		}
	}

	/// <summary>Provides the commands of a context menu about to be shown.</summary>
	public class CommandCollectionEventArgs : BindingAdapterEventArgs
	{
		private readonly ICommandCollection _commands;

		public CommandCollectionEventArgs(IBindingAdapter adapter, ICommandCollection commands) : base(adapter)
		{
			if (commands == null)
			{
				throw new ArgumentNullException("commands");
			}
			_commands = commands;
		}

		public ICommandCollection Commands
		{
			get { return _commands; }
		}
	}

	/// <summary>Provides the adapter added to or removed from a collection.</summary>
	public class BindingAdapterCollectionEventArgs : EventArgs
	{
		private readonly IBindingAdapter _adapter;

		public BindingAdapterCollectionEventArgs(IBindingAdapter adapter)
		{
			_adapter = adapter;
		}

		public IBindingAdapter Adapter
		{
			get { return _adapter; }
		}
	}

	/// <summary>Lets handlers veto the edit of an instance or one of its fields.</summary>
	public class EditEventArgs : EventArgs
	{
		private readonly IMetaClass _metaClass;
		private readonly object _instance;
		private readonly IMetaField _metaField;
		private bool _canEdit = true;

		public EditEventArgs(IMetaClass metaClass, object instance, IMetaField metaField)
		{
			_metaClass = metaClass;
			_instance = instance;
			_metaField = metaField;
		}

		public IMetaClass MetaClass
		{
			get { return _metaClass; }
		}

		public object Instance
		{
			get { return _instance; }
		}

		public IMetaField MetaField
		{
			get { return _metaField; }
		}

		public bool CanEdit
		{
			get { return _canEdit; }
			set { _canEdit = value; }
		}
	}

	/// <summary>The change a collection adapter is refreshed for.</summary>
	public class RefreshArgs : EventArgs
	{
		private ChangeType _changeType;
		private object _value;

		public RefreshArgs(ChangeType changeType, object value)
		{
			_changeType = changeType;
			_value = value;
		}

		public ChangeType ChangeType
		{
			get { return _changeType; }
			set { _changeType = value; }
		}

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
