using System.Windows.Forms;
using ixneVio.ClassLib;
using ixneVio.Data;
using ixneVio.GuiApi;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.XtraAdapters;


namespace ixneVio.GuiControls {
	/// <summary>
	/// Short description of HttpViewControl.
	/// </summary>
	public partial class HttpViewControl : ixneVio.GuiApi.ViewControl {
		/// <summary>
		/// InitializeComponent binds the Url editor to the HttpAddress field; without it the view
		/// has no adapters.
		/// </summary>
		public HttpViewControl() {
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on explicit disposal, never from the
			// finalizer.
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
    
	}
}
