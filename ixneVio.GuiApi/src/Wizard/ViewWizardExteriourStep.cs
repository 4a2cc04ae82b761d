using System.ComponentModel;
using System.Windows.Forms;
using TSWizards;

namespace ixneVio.GuiApi.Wizard
{
	/// <summary>
	/// A welcome or closing wizard step that binds its controls through a Quavito View, like a ViewControl.
	/// </summary>
	public class ViewWizardExteriourStep : TSWizards.BaseExteriorStep
	{
		private System.ComponentModel.IContainer components;
		private Quavito.Eva.Gui.View _view;

		public ViewWizardExteriourStep()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			_view = new Quavito.Eva.Gui.View(components);
			((ISupportInitialize)_view).BeginInit();
			_view.HostingControl = this;
			((ISupportInitialize)_view).EndInit();
		}

		[Browsable(false)]
		public Quavito.Eva.Gui.View View
		{
			get { return _view; }
		}
	}
}
