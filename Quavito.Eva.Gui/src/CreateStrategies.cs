using System;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui
{
	/// <summary>Creates instances of the view's data type through the application.</summary>
	public class DefaultCreateStrategy : ICreateStrategy
	{
		public bool SystemDefined
		{
			get { return true; }
		}

		public bool CanCreate(View view)
		{
			return view.DataType != null && !view.DataType.IsAbstract;
		}

		public object Create(View view)
		{
			return view.Application.CreateInstance(view.DataType);
		}
	}

	/// <summary>Creates instances as values of a relationship field of a parent instance.</summary>
	public class FieldCreateStrategy : ICreateStrategy
	{
		private readonly object _parent;
		private readonly IMetaField _metaField;

		public FieldCreateStrategy(object parent, IMetaField metaField)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
			if (!metaField.IsRelationship)
			{
				throw new ArgumentException("FieldCreateStrategy requires a relationship field.", "metaField");
			}
			_parent = parent;
			_metaField = metaField;
		}

		public bool SystemDefined
		{
			get { return true; }
		}

		protected virtual object Parent
		{
			get { return _parent; }
		}

		public bool CanCreate(View view)
		{
			return Parent != null && _metaField.Relationship.CanCreate(Parent);
		}

		public object Create(View view)
		{
			return _metaField.Relationship.Create(Parent);
		}
	}

	/// <summary>Creates the instances of a detail view as values of the master view's instance.</summary>
	public class DetailCreateStrategy : FieldCreateStrategy
	{
		private readonly View _masterView;

		public DetailCreateStrategy(View masterView, View detailView, IMetaField metaField) : base(null, metaField)
		{
			if (masterView == null)
			{
				throw new ArgumentNullException("masterView");
			}
			_masterView = masterView;
		}

		protected override object Parent
		{
			get { return _masterView.DataInstance; }
		}
	}
}
