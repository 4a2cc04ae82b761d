using System;


using Quavito.Eva.Core;


namespace Quavito.Eva.Gui.Adapters {
	/// <summary>
	/// Carries the classes and objects of a selected tree node and its parent to
	/// NodeSelectionChanged handlers.
	/// </summary>
	public class NodeSelectionChangedEventArgs : EventArgs {
		readonly IMetaClass	_parentClass;
		readonly IMetaClass	_valueClass;
		readonly object		_parent;
		readonly object		_value;

		/// <summary>
		/// Plugin method to indicate that a node was selected
		/// Argument values passed from TreeAdapter
		/// </summary>
		public NodeSelectionChangedEventArgs(IMetaClass parentClass, IMetaClass valueClass, object parent, object value) {
			_parentClass = parentClass;
			_valueClass	= valueClass;
			_parent		= parent;
			_value		= value;
		}

		/// <summary>
		/// IMetaClass object containing the parent that was selected
		/// </summary>
		/// <returns>(IMetaClass) parentClass</returns>
		public IMetaClass ParentClass {
			get { return _parentClass; }
		}

		/// <summary>
		/// IMetaClass object containing the value that was selected
		/// </summary>
		/// <returns>(IMetaClass) valueClass</returns>
		public IMetaClass ValueClass {
			get { return _valueClass; }
		}

		/// <summary>
		/// Parent object of the selected value
		/// </summary>
		/// <returns>(object) parent</returns>
		public object Parent {
			get { return _parent; }
		}

		/// <summary>
		/// The object shown by the selected node.
		/// </summary>
		public object Value {
			get { return _value; }
		}
	}
}
