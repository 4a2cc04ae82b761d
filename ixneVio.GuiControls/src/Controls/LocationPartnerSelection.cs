/*
 * A form that hosts a LocationPartnerControl in its panel so the user can pick a new partner for
 * PartnerLocation. PartnerLocation must be set before Load. Inside a read transaction on the
 * location's application, Load creates the control through PluginManager and chooses its field
 * from the partner type plus "s"; for example, a PartnerType whose ToString is Supplier gives the
 * field Suppliers. Load then registers, deregisters and registers the control again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Eva.Core;
using ixneVio.Data;
using ixneVio.GuiApi;
using Quavito.Eva.Gui;
using ViewControl = ixneVio.GuiApi.ViewControl;
using ixneVio.BaseLib;

namespace ixneVio.GuiControls.Controls
{
	public class LocationPartnerSelection : System.Windows.Forms.Form
	{

		#region Constructors/Destructors/Reset
		public LocationPartnerSelection()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion



		#region Visual Content
		private System.Windows.Forms.Panel _plnPartnerSelection;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._plnPartnerSelection = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _plnPartnerSelection
            // 
            this._plnPartnerSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._plnPartnerSelection.Location = new System.Drawing.Point(11, 11);
            this._plnPartnerSelection.Name = "_plnPartnerSelection";
            this._plnPartnerSelection.Size = new System.Drawing.Size(610, 427);
            this._plnPartnerSelection.TabIndex = 0;
            // 
            // LocationPartnerSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 450);
            this.Controls.Add(this._plnPartnerSelection);
            this.Name = "LocationPartnerSelection";
            this.Text = "Select Location Partner";
            this.Load += new System.EventHandler(this.LocationPartnerSelection_Load);
            this.ResumeLayout(false);

        }
		#endregion



		#region Event handler


        private Location _partnerLocation;
        public Location PartnerLocation {
            get { return _partnerLocation; }
            set { _partnerLocation = value; }
        
        }
        private void LocationPartnerSelection_Load(object sender, System.EventArgs e)
        {
            _plnPartnerSelection.Controls.Clear();

            
            ixneVio.Data.Application _app = PartnerLocation.Application;
            using (_app.ReadTransaction()) {
                
                ViewControl vc = PluginManager.CreateInstance(typeof(ixneVio.GuiControls.Controls.LocationPartnerControl)) as ViewControl;

                if (vc == null) return;

                (vc as LocationPartnerControl).SelectedField = _partnerLocation.PartnerType.ToString() + "s";
                // Registering activates the control's deactivated views and binds it to the
                // location's Node. Deregistering deactivates the first view and removes the
                // control from the panel. The final registration activates the views again and
                // re-adds the control.
                this.RegisterCtrl(ref vc);

                this.DeregisterCtrl(ref vc);

                this.RegisterCtrl(ref vc);

             
            }



        }




        #region helper methods
        /// <summary>
        /// Only the first view is examined: the loop breaks after one iteration whether or not that
        /// view was active.
        /// </summary>
        void DeregisterCtrl(ref ViewControl vc) {

            // remove current control if something selected
            foreach (Quavito.Eva.Gui.View view in vc.Views) {

                if (!view.IsActivated) break;
                view.Deactivate();
                break;
            }


            _plnPartnerSelection.Controls.Remove(vc);

        }

        void RegisterCtrl(ref ViewControl vc) {


            vc.Dock = DockStyle.Fill;

            (vc as LocationPartnerControl).PartnerLocation = _partnerLocation;
            (vc as LocationPartnerControl).Partner = _partnerLocation.Partner;



            // Views that are already active are skipped; a view with no DataType is given Node
            // before it is activated.
            foreach (Quavito.Eva.Gui.View view in vc.Views) {

                if (!view.IsDeactivated) continue;

                if (view.DataType == null)
                    view.DataType = typeof(Node);

                view.Activate();

            }

           
            _plnPartnerSelection.Controls.Add(vc);
            // The data instance is set after the control is in the panel and is the location's
            // Node, whose field named by SelectedField supplies the partner rows.
            vc.DataInstance = PartnerLocation.Node;

        }







        #endregion

		#endregion
	}
}
