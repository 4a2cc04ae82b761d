/*
 * A property grid subclass that hides the commands pane. It exposes the base grid's protected
 * flat-toolbar and events-button settings as public members, and it disposes its own components
 * container along with itself.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DevExpress.SideBar.Designer {
	internal class MyPropertyGrid : PropertyGrid {
		private Container components = null;
		public MyPropertyGrid() {
			InitializeComponent();
			// Keeps the commands pane hidden even when the selected objects offer commands.
			this.CommandsVisibleIfAvailable = false;
		}
		protected override void Dispose(bool disposing) {
			if( disposing ) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		protected virtual void ShowContextMenu() {
			if(Site == null) return;
			IMenuCommandService mcs = ((IServiceProvider)Site).GetService(typeof(IMenuCommandService)) as IMenuCommandService;
		}
		protected override void WndProc(ref System.Windows.Forms.Message msg) {
			base.WndProc(ref msg);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			// 
			// MyPropertyGrid
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		/// <summary>
		/// Forwards to the protected ShowEventsButton so that outside code can toggle the events
		/// button.
		/// </summary>
		public void ShowEvents(bool show) {
			this.ShowEventsButton(show);
		}
		/// <summary>
		/// Maps onto the protected DrawFlatToolbar, so a host such as MainDesigner can set it
		/// through this property.
		/// </summary>
		public bool DrawFlat {
			get { return this.DrawFlatToolbar; }
			set { this.DrawFlatToolbar = value; }
		}
	}
}
