/*
 * Reads and writes a field reached from a root object through a chain of reference fields. Each
 * navigator holds its leaf field and, optionally, the navigator for the reference that leads to
 * it. GetLeafInstance resolves the root through that base navigator's GetValue, which recurses
 * down the chain, and each accessor then applies the leaf field to the resolved object. Chains are
 * built by calling CreateNavigator on a navigator whose field is a reference.
 */
namespace Quavito.Eva.Core.Navigation
{
	using System;

	public class FieldNavigator : IFieldNavigator
	{
		private readonly FieldNavigator _baseNavigator;
		private readonly IMetaField _leafField;

		public FieldNavigator(IMetaField metaField)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			_leafField = metaField;
		}
		public FieldNavigator(IMetaField metaField, FieldNavigator navigator)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			if (navigator == null)
			{
				throw new ArgumentNullException("navigator");
			}
			_baseNavigator = navigator;
			_leafField = metaField;
		}
		public string Name
		{
			get { return _leafField.Name; }
		}
		public IMetaField MetaField
		{
			get { return _leafField; }
		}
		public IMetaClass MetaClass
		{
			get { return _leafField.MetaClass; }
		}
		public IMetaClass RootClass
		{
			// Walks back to the first navigator in the chain, whose field belongs to the class of
			// the root objects.
			get	
			{
				if (_baseNavigator == null) 
				{
					return _leafField.MetaClass;
				}
				return _baseNavigator.RootClass;
			}
		}
		public IFieldNavigator BaseNavigator
		{
			get	{ return _baseNavigator; }
		}
		/// <summary>
		/// For a navigator on reference field A, CreateNavigator("B") returns one whose
		/// GetValue(root) reads B from the object that A holds on root.
		/// </summary>
		public IFieldNavigator CreateNavigator(string fieldName)
		{
			if (!MetaField.IsReference)
			{
				throw new InvalidOperationException("This navigator's field '" + MetaField.Name + "' is not a reference field. Sub navigator requires reference field.");
			}
			IMetaClass parentClass = MetaField.Reference.TargetClass;
			IMetaField subField = parentClass.MetaFields[fieldName];
			return new FieldNavigator(subField, this);
		}
		public object GetValue(object root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			object leafInstance = GetLeafInstance(root);
			object val = null;
			// A null anywhere along the chain yields null rather than an exception.
			if (leafInstance != null)
			{
				val = MetaField.GetValue(leafInstance);
			}
			return val;
		}
		public object GetRawValue(object root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			object leafInstance = GetLeafInstance(root);
			object val = null;
			if (leafInstance != null)
			{
				val = MetaField.GetRawValue(leafInstance);
			}
			return val;
		}
		public void SetValue(object root, object value)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			object leafInstance = GetLeafInstance(root);
			// Unlike the readers, writing cannot go through a broken chain, so it throws.
			if (leafInstance == null)
			{
				throw new InvalidOperationException("");
			}
			MetaField.SetValue(leafInstance, value);
		}
		public bool CanChange(object root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			object leafInstance = GetLeafInstance(root);
			bool canChange = false;
			if (leafInstance != null)
			{
				canChange = MetaField.CanChange(leafInstance);
			}
			return canChange;
		}
		public bool IsModified(object root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			object leafInstance = GetLeafInstance(root);
			bool isModified = false;
			if (leafInstance != null)
			{
				isModified = MetaField.IsModified(leafInstance);
			}
			return isModified;
		}
		public bool IsNull(object root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			object leafInstance = GetLeafInstance(root);
			// A broken chain reports false here, not true, so a missing intermediate object does
			// not count as a null leaf.
			bool isNull = false;
			if (leafInstance != null)
			{
				isNull = MetaField.IsNull(leafInstance);
			}
			return isNull;
		}
		public Application Application
		{
			get { return _leafField.Application; }
		}
		protected object GetLeafInstance(object root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			object leafInstance = root;
			// For a one-step navigator, the root itself is the leaf instance.
			if (_baseNavigator != null)
			{
				leafInstance = _baseNavigator.GetValue(root);
			}
			return leafInstance;
		}
	}
}
