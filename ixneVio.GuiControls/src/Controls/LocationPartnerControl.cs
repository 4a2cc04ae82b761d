/*
 * A grid of candidate partners; double-clicking a partner row moves PartnerLocation from its
 * current Partner to the partner that was clicked. The caller sets PartnerLocation, Partner (the
 * current owner) and SelectedField, which chooses the field whose values the grid adapter lists.
 * When the move succeeds, a message is shown and the active form is closed; any exception is
 * reported in a message box instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Gui;
using ixneVio.GuiApi;
using Quavito.Eva.Core;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ixneVio.GuiControls.Controls
{
	public class LocationPartnerControl : ixneVio.GuiApi.DynamicViewControl
	{
		#region Visual content

		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
        private DevExpress.XtraGrid.GridControl _gcPartners;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors/Destructors/Reset
		public LocationPartnerControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		// Clean up any resources being used.
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		#endregion



        

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._gcPartners = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcPartners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this.gridControlAdapter1);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            // 
            // _gcPartners
            // 
            this._gcPartners.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gcPartners.EmbeddedNavigator.Name = "";
            this._gcPartners.Location = new System.Drawing.Point(0, 0);
            this._gcPartners.MainView = this.gridView1;
            this._gcPartners.Name = "_gcPartners";
            this._gcPartners.Size = new System.Drawing.Size(518, 350);
            this._gcPartners.TabIndex = 0;
            this._gcPartners.DoubleClick += new System.EventHandler(this._gcPartners_DoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._gcPartners;
            this.gridView1.Name = "gridView1";
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.AutoBestFit = true;
            this.gridControlAdapter1.Component = this._gcPartners;
            // 
            // LocationPartnerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gcPartners);
            this.Name = "LocationPartnerControl";
            this.Size = new System.Drawing.Size(518, 350);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcPartners)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


        
		#region EventHandler

        private Location _partnerLocation;
        public Location PartnerLocation {
            get { return _partnerLocation;}
            set { _partnerLocation = value;}

        }

        private ixneVio.Data.Partner _partner;
        public ixneVio.Data.Partner Partner {
            get { return _partner;}
            set { _partner = value;}

        }

        /// <summary>
        /// The setter passes the field to gridControlAdapter1 as well, so the grid shows the
        /// collection named by SelectedField.
        /// </summary>
        public override string SelectedField {
            get { return base.SelectedField; }
            set {
                base.SelectedField = value;
                gridControlAdapter1.Field = value;
            }
        }



        private void _gcPartners_DoubleClick(object sender, System.EventArgs e)
        {
            

            if (gridView1.FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle) {
                return;
            }
            // A double-click on a header or on empty space can still leave a valid focused row, so
            // a hit test at the mouse position makes sure the click actually landed on a row.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridView1.CalcHitInfo(_gcPartners.PointToClient(Control.MousePosition));
            if (!hitInfo.InRow) {
                return;
            }

            ixneVio.Data.Partner _newPartner = gridView1.GetRow(gridView1.FocusedRowHandle) as ixneVio.Data.Partner;
            if (_newPartner == null) {
                return;
            }
            
            try {

                // The old partner's relation is removed first and the new partner is then
                // assigned; both _partner and _partnerLocation must already be set.
                _partner.RemoveLocationRelation(_partnerLocation);
                _partnerLocation.Partner = _newPartner;

                string unique = string.Format("If the new Location should be the new Partner's HeadQuarter,  don't forget to change it by right-clicking and selecting \" Set as Partners MainLocation\".");
                string messageText = string.Format("Location successfully moved to Partner: {0}. \n\n{1}", _newPartner.Name,unique);
                MessageBox.Show(messageText, "ixneVio.LocationPartnerControl", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            
                //close the form
                Form frm = Form.ActiveForm;
                // Form.ActiveForm is the form that currently has focus, normally the window in
                // which the double-click happened.
                frm.Close();

            }
            catch (Exception ex) {
                // The exception text is appended to the message, followed by the handler's name.
                MessageBox.Show("Couldn't change Location Partner. \n\n" + ex.Message + " LocationPartnerControl._gcPartners_DoubleClick",
            "ixneVio.LocationPartnerControl", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }


        }
		#endregion



	}
}
