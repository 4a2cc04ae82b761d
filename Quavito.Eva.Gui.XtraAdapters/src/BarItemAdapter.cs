using System;
using System.ComponentModel;
using DevExpress.XtraBars;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Represents an Adapter that handles a <see cref="BarItem"/> control.
	/// </summary>
	public class BarItemAdapter : ActionAdapter
	{
		/// <summary>
		/// Initializes a new instance of the BarItemAdapter class.
		/// </summary>
		public BarItemAdapter() : base()
		{
		}

		#region Overridden Properties

		/// <summary>
		/// Gets or sets the enabled state of the controlled control.
		/// </summary>
		/// <value>True if the controlled control is enabled, otherwise false.</value>
		[DefaultValue(false)]
		[Category("Behavior")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Determines the enabled state of controlled component.")]
		public override bool Enabled
		{
			get
			{
				// Enabled reads and writes straight through to the bar item, so it only works once
				// a BarItem is bound.
				return Control.Enabled;
			}
			
			set
			{
				Control.Enabled = value;
			}
		}
		
		#endregion
		
		#region Overridden Methods

		/// <summary>
		/// Casts the bound component; OnBindComponent rejects anything that is not a BarItem.
		/// </summary>
		protected BarItem Control
		{
			get
			{
				return (BarItem)this.Component;
			}
		}

		/// <summary>
		/// Binds the adapter to a component.
		/// </summary>
		/// <param name="component">Component to bind to.</param>
		protected override void OnBindComponent(IComponent component)
		{
			// Only the type is checked; storing the component is left to the base adapter.
			if (!(component is BarItem))
			{
				throw new ArgumentException("Component has to be derived from BarItem.", "component");
			}
		}

		/// <summary>
		/// Called after adapter is activated.
		/// </summary>
		/// <remarks>
		/// A derived class should first call the base class implementation at the beginning of the override then 
		/// perform activation specific behavior that what will modify the internal state and derived behavior.
		/// The IsActivated property will be set to true for this instance after this method is invoked.
		/// </remarks>
		protected override void OnActivate()
		{
			// Starts disabled after activation, so the item stays off until something sets
			// Enabled.
			Control.ItemClick += new ItemClickEventHandler(OnItemClick);
			Control.Enabled = false;
		}

		/// <summary>
		/// Called after adapter is deactivated.
		/// </summary>
		/// <remarks>
		/// A derived class should first call the base class implementation at the beginning of the override then 
		/// perform deactivation specific behavior that will modify the internal state and derived behavior.
		/// The IsActivated property will be set to false for this instance after this method is invoked.
		/// </remarks>
		protected override void OnDeactivate()
		{
			// The handler is removed before disabling, so no click arrives after deactivation.
			Control.ItemClick -= new ItemClickEventHandler(OnItemClick);
			
			// @ disable action when deactivated
			Control.Enabled = false;
		}
		
		#endregion

		private void OnItemClick(object sender, ItemClickEventArgs e)
		{
			// A bar item click is forwarded as the adapter's Clicked event.
			this.RaiseClicked();
		}
	}
}
