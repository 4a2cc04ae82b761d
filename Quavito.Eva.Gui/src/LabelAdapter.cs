using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quavito.Eva.Gui
{
	using Quavito.Eva.Core;

	/// <summary>Provides dta binding to the <see cref="Label"/> controls.</summary>
	public class LabelAdapter : FieldAdapter
	{
		/// <summary>Initializes a new instance of the <see cref="LabelAdapter"/> class.</summary>
		public LabelAdapter()
		{
		}

		/// <summary>Defines the control target for the <see cref="LabelAdapter"/>.</summary>
		public Label Label
		{
			get
			{
				return _label;
			}
		}

		#region FieldControl overloads

		/// <summary>Receives message of enabling of the adapter.</summary>
		protected override void OnEnable()
		{
			if(Label != null)
			{
				Label.Enabled = true;
			}
		}

		/// <summary>Receives message of disabling of the adapter.</summary>
		protected override void OnDisable()
		{
			if(Label != null)
			{
				Label.Enabled = false;
			}
		}

		/// <summary>Provides component assigning with the container.</summary>
		/// <param name="target">the component to assign with the container.</param>
		protected override void OnBindComponent(IComponent target)
		{
			// Only a Label is accepted as the target; any other component is refused.
			if(!(target is Label))
			{
				throw new ArgumentException("Component has to be derived from Control.", "target");
			}

			_label = (Label)target;
		}

		#endregion

		/// <summary>Activates the container.</summary>
		protected override void OnActivate()
		{
			base.OnActivate();

			if(Label != null)
			{
				// On activation the label shows the bound field name as its caption, replacing any
				// design-time text.
				Label.Text = MetaField.Name;
			}
		}

		internal Control Control
		{
			get
			{
				// Reads the bound component from the base class as a Control rather than using the
				// stored label.
				return (Control)Component;
			}
		}

		private Label _label = null;
	}
}
