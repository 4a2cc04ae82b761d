using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Binds a clickable component to an action of a <see cref="ViewController"/>.
	/// </summary>
	public abstract class ActionAdapter : BindingAdapter
	{
		private ActionType _actionType = ActionType.Save;

		/// <summary>Occurs when the user triggers the action.</summary>
		public event EventHandler Clicked;

		[Category(Constants.BehaviorCategory), DefaultValue(ActionType.Save), Browsable(true)]
		[Description("Determines the action triggered by the component.")]
		public ActionType ActionType
		{
			get { return _actionType; }
			set { _actionType = value; }
		}

		/// <summary>Gets/sets whether the component can be used.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract bool Enabled
		{
			get;
			set;
		}

		protected void RaiseClicked()
		{
			if (Clicked != null)
			{
				Clicked(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>An action adapter for a button or another control with a Click event.</summary>
	public class ControlActionAdapter : ActionAdapter
	{
		public ControlActionAdapter()
		{
		}

		/// <summary>Initializes an adapter bound to the control.</summary>
		public ControlActionAdapter(Control control)
		{
			Component = control;
		}

		public override bool Enabled
		{
			get { return Control.Enabled; }
			set { Control.Enabled = value; }
		}

		protected Control Control
		{
			get { return (Control)Component; }
		}

		protected override void OnBindComponent(IComponent target)
		{
			if (!(target is Control))
			{
				throw new ArgumentException("Component has to be derived from Control.", "target");
			}
		}

		protected override void OnActivate()
		{
			Control.Click += new EventHandler(OnClick);
			Control.Enabled = false;
		}

		protected override void OnDeactivate()
		{
			Control.Click -= new EventHandler(OnClick);
			Control.Enabled = false;
		}

		private void OnClick(object sender, EventArgs e)
		{
			RaiseClicked();
		}
	}
}
