/*
 * Shows a detail editor for the address held by an AddressBase. When the bound view reports a new
 * data instance, the control reads that instance's AddressView inside a read transaction. It then
 * picks the editor control type that matches the address's exact runtime type and docks that
 * editor into the detail panel. The panel holds at most one editor, which is reused while the
 * address type stays the same and replaced when it changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms ;
using Quavito.Eva.Core;
using Quavito.Eva.Gui;

using ixneVio.GuiApi;
using ixneVio.Data;
using ixneVio.Api;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for AddressBaseControl.
	/// </summary>
	public class AddressBaseControl : ixneVio.GuiApi.ViewControl
	{
		private System.Windows.Forms.Panel _pnDetail;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddressBaseControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._pnDetail = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// view
			// 
			this.view.ApplicationType = typeof(ixneVio.Data.Application);
			this.view.DataType = typeof(ixneVio.Data.AddressBase);
			this.view.Description = "AddressBase view";
			this.view.Changed +=new Quavito.Eva.Gui.ViewEventHandler(this.OnDataInstanceChanged);
			// 
			// _pnDetail
			// 
			this._pnDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnDetail.Location = new System.Drawing.Point(0, 0);
			this._pnDetail.Name = "_pnDetail";
			this._pnDetail.Size = new System.Drawing.Size(364, 188);
			this._pnDetail.TabIndex = 0;
			// 
			// AddressBaseControl
			// 
			this.Controls.Add(this._pnDetail);
			this.Name = "AddressBaseControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void OnDataInstanceChanged(object sender, ViewEventArgs e)
		{
			// Instances that are not an AddressBase, including null, are ignored and the current
			// editor stays in place.
			AddressBase addressBase = e.View.DataInstance as AddressBase;
			if(addressBase != null)
			{
				// The read transaction covers both reading AddressView and assigning it to the
				// editor's DataInstance.
				using(addressBase.Application.ReadTransaction())
				{
					HandleSelectionChanged(addressBase.AddressView);
				}
			}
		}

		private void HandleSelectionChanged(object addressView)
		{
			// Matching uses the exact runtime type, so a subclass of these types matches no
			// branch, and any unmatched type leaves the panel unchanged.
			if(addressView.GetType() == typeof(EMailAddress))
			{
				HandleDetailSelection(addressView, typeof(EMailAddressControl));
			}
			else if(addressView.GetType() == typeof(EdifactUNBAddress))
			{
				HandleDetailSelection(addressView, typeof(EdifactUNBAddressControl));
			}
			else if(addressView.GetType() == typeof(HarddiskAddress))
			{
				HandleDetailSelection(addressView, typeof(HarddiskAddressControl));
			}
		}

		private void HandleDetailSelection(object addressView, Type controlType)
		{
			ixneVio.GuiApi.ViewControl detailControl = null;
			if(_pnDetail.Controls.Count == 1)
				detailControl = _pnDetail.Controls[0] as ixneVio.GuiApi.ViewControl;
			
			// For example, if an EMailAddressControl is shown and an EdifactUNBAddress arrives,
			// the old editor is removed and an EdifactUNBAddressControl is created through its
			// parameterless constructor.
			if((detailControl == null) || (detailControl.GetType() != controlType))
			{
				if(detailControl != null)
					_pnDetail.Controls.RemoveAt(0);
				
				detailControl = controlType.Assembly.CreateInstance(controlType.FullName) as ixneVio.GuiApi.ViewControl;
			}

			_pnDetail.Controls.Add(detailControl);
			detailControl.Dock = DockStyle.Fill;
			detailControl.DataInstance = addressView;
		}
	}
}
