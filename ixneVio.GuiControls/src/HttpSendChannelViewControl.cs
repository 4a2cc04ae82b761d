using System.Windows.Forms;
using ixneVio.ClassLib;
using ixneVio.Data;
using ixneVio.GuiApi;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.XtraAdapters;


namespace ixneVio.GuiControls {
	/// <summary>
	/// Short description of HttpSendChannelViewControl.
	/// </summary>
	public partial class HttpSendChannelViewControl : ixneVio.GuiApi.ViewControl {
		/// <summary>
		/// InitializeComponent registers the field adapters with the view, binding each editor to
		/// its HttpSendChannel field; removing the call leaves the screen unbound.
		/// </summary>
		public HttpSendChannelViewControl() {
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only explicit disposal releases the designer container; finalizer runs skip it.
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
    
	}
}
