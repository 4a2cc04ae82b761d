using System;

namespace Quavito.Eva.Gui
{
	using Quavito.Eva.Core;

	/// <summary>Defines relation between an field and a view.</summary>
	public class ViewRelationship
	{
		private readonly IMetaField _metaField;
		private readonly ViewRole _role;
		private readonly View _view;

		/// <summary>Initializes a new instance of the <see cref="ViewRelationship"/> class.</summary>
		/// <param name="view">control that is contained in the link.</param>
		/// <param name="role">current control's role within the link.</param>
		/// <param name="metaField">the field, that defines relation of the view.</param>
		public ViewRelationship(View view, ViewRole role, IMetaField metaField) : this(view, role)
		{
			// This overload needs a field; the two-argument one leaves MetaField null.
			if(metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			_metaField = metaField;
		}

		/// <summary>Initializes a new instance of the <see cref="ViewRelationship"/> class.</summary>
		/// <param name="view">view that is contained in the ralationship.</param>
		/// <param name="role">current view's role within the link.</param>
		public ViewRelationship(View view, ViewRole role)
		{
			// Role is an enum and needs no check; only the view must be present.
			if(view == null)
			{
				throw new ArgumentNullException("view");
			}

			_view = view;
			_role = role;
		}

		/// <summary>Defines an field that ensures connection between views.</summary>
		public IMetaField MetaField
		{
			get
			{
				return _metaField;
			}
		}

		/// <summary>Defines the view, declared in the link.</summary>
		public View View
		{
			get
			{
				return _view;
			}
		}

		/// <summary>Defines role of current view in the relationship.</summary>
		public ViewRole ViewRole
		{
			get
			{
				return _role;
			}
		}
	}
}
