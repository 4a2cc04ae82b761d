namespace Quavito.Eva.Gui
{
	using Quavito.Eva.Core;
	using Quavito.Services;

	/// <summary>Provides data for the <see cref="IDataAdapter.Selected"/> event.</summary>
	public class SelectionEventArgs : BindingAdapterEventArgs
	{
		/// <summary>
		/// The selection is fixed when the args are built, so handlers see the values passed in and
		/// cannot change them.
		/// </summary>
		private readonly IMetaClass _selectedClass;
		private readonly object _selectedElement;

		/// <summary>Initializes a new instance of the <see cref="SelectionEventArgs"/> class.</summary>
		/// <param name="adapter">the adapter of the transformation.</param>
		/// <param name="metaClass">the class of the value being synchronized.</param>
		/// <param name="element">the element of the value being synchronized.</param>
		public SelectionEventArgs(IDataAdapter adapter, IMetaClass metaClass, object element) : base(adapter)
		{
			_selectedClass = metaClass;
			_selectedElement = element;
		}

		/// <summary>Returns the meta class is selected in view.</summary>
		public IMetaClass SelectedClass
		{
			get
			{
				return _selectedClass;
			}
		}

		/// <summary>Returns the element is selected in view.</summary>
		public object SelectedElement
		{
			get
			{
				return _selectedElement;
			}
		}

		/// <summary>Returns the adapter of the binding.</summary>
		public IDataAdapter Adapter
		{
			get
			{
				// Hides the base property with a typed one; the cast succeeds because the only
				// constructor takes an IDataAdapter.
				return (IDataAdapter)base.Adapter;
			}
		}
	}

	/// <summary>Provides data for the <see cref="IDataAdapter.SelectionChanging"/> event.</summary>
	public class SelectionChangingEventArgs : SelectionEventArgs
	{
		/// <summary>
		/// The base fields hold the current selection and these hold the one the engine asks for,
		/// so a handler can compare both.
		/// </summary>
		private readonly IMetaClass _newClass;
		private readonly object _newElement;

		/// <summary>Initializes a new instance of the <see cref="SelectionChangingEventArgs"/> class.</summary>
		/// <param name="adapter">the adapter of the transformation.</param>
		/// <param name="curClass">the class currently selected in view.</param>
		/// <param name="curElement">the element currently selected in view.</param>
		/// <param name="newClass">the class, asked for selection by the engine.</param>
		/// <param name="newElement">the element, asked for selection by the engine.</param>
		public SelectionChangingEventArgs(IDataAdapter adapter, IMetaClass curClass, object curElement, IMetaClass newClass, object newElement)
			: base(adapter, curClass, curElement)
		{
			_newClass = newClass;
			_newElement = newElement;
		}

		/// <summary>Returns the meta class value is requested to be selected by the engine.</summary>
		public IMetaClass NewClass
		{
			get
			{
				return _newClass;
			}
		}

		/// <summary>Returns the element value is requested to be selected by the engine.</summary>
		public object NewElement
		{
			get
			{
				return _newElement;
			}
		}
	}
}
