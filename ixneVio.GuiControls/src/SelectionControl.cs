/*
 * Base class for controls that let the user pick data. Subclasses call RaiseSelectionChanged to
 * notify listeners and may override ClientControl, which returns null here. They may also override
 * the dependent-view hooks, which do nothing here. Activate refreshes the inherited view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Gui;
using ixneVio.ClassLib;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
	public class SelectionControl : ixneVio.GuiApi.ViewControl
	{
		public event EventHandler SelectionChanged;
		private System.ComponentModel.Container components = null;

		public SelectionControl()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		public virtual ixneVio.GuiApi.ViewControl ClientControl
		{
			get
			{
				return null;
			}
		}

		public virtual void Activate()
		{
			this.view.Refresh();
		}
		protected void RaiseSelectionChanged()
		{
			// Listeners receive this control as sender and null, not EventArgs.Empty, as event
			// data; with no subscribers the call does nothing.
			if (SelectionChanged != null)
				SelectionChanged(this, null);
		}
	
		#region virtual ViewControl overloads
		public virtual void RegisterDependentView(Quavito.Eva.Gui.View view)
		{

		}

		public virtual void DeRegisterDependentView(Quavito.Eva.Gui.View view)
		{

		}
		#endregion
	
		#region Component Designer generated code
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Name = "DevFlowSelectionControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
	}
}
