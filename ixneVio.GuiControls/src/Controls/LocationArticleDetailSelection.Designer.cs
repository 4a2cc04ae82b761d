namespace ixneVio.GuiControls.Controls
{
    partial class LocationArticleDetailSelection
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._gbArtikel = new System.Windows.Forms.GroupBox();
            this._lblArticleDescription = new System.Windows.Forms.Label();
            this._lblArticleDesc = new System.Windows.Forms.Label();
            this._lblArticleNumber = new System.Windows.Forms.Label();
            this._lblArticle = new System.Windows.Forms.Label();
            this._lblGLN = new System.Windows.Forms.Label();
            this._lblILN = new System.Windows.Forms.Label();
            this._lblPartnerName = new System.Windows.Forms.Label();
            this._lblPartner = new System.Windows.Forms.Label();
            this._lblLocationName = new System.Windows.Forms.Label();
            this._lblLocation = new System.Windows.Forms.Label();
            this._egvArticleDetails = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._cmRightMB = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._gbEasterEgg = new System.Windows.Forms.GroupBox();
            this._tbSerchEan = new System.Windows.Forms.TextBox();
            this._SearchEan = new System.Windows.Forms.Button();
            this._gbArtikel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._egvArticleDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this._cmRightMB.SuspendLayout();
            this._gbEasterEgg.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbArtikel
            // 
            this._gbArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbArtikel.Controls.Add(this._gbEasterEgg);
            this._gbArtikel.Controls.Add(this._lblArticleDescription);
            this._gbArtikel.Controls.Add(this._lblArticleDesc);
            this._gbArtikel.Controls.Add(this._lblArticleNumber);
            this._gbArtikel.Controls.Add(this._lblArticle);
            this._gbArtikel.Controls.Add(this._lblGLN);
            this._gbArtikel.Controls.Add(this._lblILN);
            this._gbArtikel.Controls.Add(this._lblPartnerName);
            this._gbArtikel.Controls.Add(this._lblPartner);
            this._gbArtikel.Controls.Add(this._lblLocationName);
            this._gbArtikel.Controls.Add(this._lblLocation);
            this._gbArtikel.Location = new System.Drawing.Point(12, -1);
            this._gbArtikel.Name = "_gbArtikel";
            this._gbArtikel.Size = new System.Drawing.Size(707, 93);
            this._gbArtikel.TabIndex = 7;
            this._gbArtikel.TabStop = false;
            // 
            // _lblArticleDescription
            // 
            this._lblArticleDescription.AutoSize = true;
            this._lblArticleDescription.Location = new System.Drawing.Point(260, 57);
            this._lblArticleDescription.Name = "_lblArticleDescription";
            this._lblArticleDescription.Size = new System.Drawing.Size(92, 13);
            this._lblArticleDescription.TabIndex = 14;
            this._lblArticleDescription.Text = "Article Description";
            // 
            // _lblArticleDesc
            // 
            this._lblArticleDesc.AutoSize = true;
            this._lblArticleDesc.Location = new System.Drawing.Point(190, 57);
            this._lblArticleDesc.Name = "_lblArticleDesc";
            this._lblArticleDesc.Size = new System.Drawing.Size(63, 13);
            this._lblArticleDesc.TabIndex = 13;
            this._lblArticleDesc.Text = "Description:";
            // 
            // _lblArticleNumber
            // 
            this._lblArticleNumber.AutoSize = true;
            this._lblArticleNumber.Location = new System.Drawing.Point(64, 57);
            this._lblArticleNumber.Name = "_lblArticleNumber";
            this._lblArticleNumber.Size = new System.Drawing.Size(76, 13);
            this._lblArticleNumber.TabIndex = 12;
            this._lblArticleNumber.Text = "Article Number";
            // 
            // _lblArticle
            // 
            this._lblArticle.AutoSize = true;
            this._lblArticle.Location = new System.Drawing.Point(10, 57);
            this._lblArticle.Name = "_lblArticle";
            this._lblArticle.Size = new System.Drawing.Size(39, 13);
            this._lblArticle.TabIndex = 11;
            this._lblArticle.Text = "Article:";
            // 
            // _lblGLN
            // 
            this._lblGLN.AutoSize = true;
            this._lblGLN.Location = new System.Drawing.Point(483, 16);
            this._lblGLN.Name = "_lblGLN";
            this._lblGLN.Size = new System.Drawing.Size(29, 13);
            this._lblGLN.TabIndex = 10;
            this._lblGLN.Text = "GLN";
            // 
            // _lblILN
            // 
            this._lblILN.AutoSize = true;
            this._lblILN.Location = new System.Drawing.Point(429, 16);
            this._lblILN.Name = "_lblILN";
            this._lblILN.Size = new System.Drawing.Size(27, 13);
            this._lblILN.TabIndex = 9;
            this._lblILN.Text = "ILN:";
            // 
            // _lblPartnerName
            // 
            this._lblPartnerName.AutoSize = true;
            this._lblPartnerName.Location = new System.Drawing.Point(260, 16);
            this._lblPartnerName.Name = "_lblPartnerName";
            this._lblPartnerName.Size = new System.Drawing.Size(72, 13);
            this._lblPartnerName.TabIndex = 8;
            this._lblPartnerName.Text = "Partner Name";
            // 
            // _lblPartner
            // 
            this._lblPartner.AutoSize = true;
            this._lblPartner.Location = new System.Drawing.Point(191, 16);
            this._lblPartner.Name = "_lblPartner";
            this._lblPartner.Size = new System.Drawing.Size(44, 13);
            this._lblPartner.TabIndex = 7;
            this._lblPartner.Text = "Partner:";
            // 
            // _lblLocationName
            // 
            this._lblLocationName.AutoSize = true;
            this._lblLocationName.Location = new System.Drawing.Point(64, 16);
            this._lblLocationName.Name = "_lblLocationName";
            this._lblLocationName.Size = new System.Drawing.Size(79, 13);
            this._lblLocationName.TabIndex = 6;
            this._lblLocationName.Text = "Location Name";
            // 
            // _lblLocation
            // 
            this._lblLocation.AutoSize = true;
            this._lblLocation.Location = new System.Drawing.Point(10, 16);
            this._lblLocation.Name = "_lblLocation";
            this._lblLocation.Size = new System.Drawing.Size(51, 13);
            this._lblLocation.TabIndex = 5;
            this._lblLocation.Text = "Location:";
            // 
            // _egvArticleDetails
            // 
            this._egvArticleDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._egvArticleDetails.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._egvArticleDetails.EmbeddedNavigator.Name = "";
            this._egvArticleDetails.Location = new System.Drawing.Point(11, 98);
            this._egvArticleDetails.MainView = this.gridView1;
            this._egvArticleDetails.Name = "_egvArticleDetails";
            this._egvArticleDetails.Size = new System.Drawing.Size(710, 350);
            this._egvArticleDetails.TabIndex = 8;
            this._egvArticleDetails.Text = "gridControl1";
            this._egvArticleDetails.MouseClick += new System.Windows.Forms.MouseEventHandler(this._egvArticleDetails_MouseClick);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._egvArticleDetails;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // _cmRightMB
            // 
            this._cmRightMB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._miDelete});
            this._cmRightMB.Name = "_cmRightMB";
            this._cmRightMB.Size = new System.Drawing.Size(108, 26);
            // 
            // _miDelete
            // 
            this._miDelete.Name = "_miDelete";
            this._miDelete.Size = new System.Drawing.Size(107, 22);
            this._miDelete.Text = "&Delete";
            this._miDelete.Click += new System.EventHandler(this._miDelete_Click);
            // 
            // _gbEasterEgg
            // 
            this._gbEasterEgg.Controls.Add(this._SearchEan);
            this._gbEasterEgg.Controls.Add(this._tbSerchEan);
            this._gbEasterEgg.Location = new System.Drawing.Point(422, 36);
            this._gbEasterEgg.Name = "_gbEasterEgg";
            this._gbEasterEgg.Size = new System.Drawing.Size(270, 49);
            this._gbEasterEgg.TabIndex = 15;
            this._gbEasterEgg.TabStop = false;
            this._gbEasterEgg.Text = "Easteregg for Alex";
            // 
            // _tbSerchEan
            // 
            this._tbSerchEan.Location = new System.Drawing.Point(96, 18);
            this._tbSerchEan.Name = "_tbSerchEan";
            this._tbSerchEan.Size = new System.Drawing.Size(165, 20);
            this._tbSerchEan.TabIndex = 0;
            this._tbSerchEan.Enter += new System.EventHandler(this._tbSerchEan_Enter);
            // 
            // _SearchEan
            // 
            this._SearchEan.Location = new System.Drawing.Point(6, 17);
            this._SearchEan.Name = "_SearchEan";
            this._SearchEan.Size = new System.Drawing.Size(84, 21);
            this._SearchEan.TabIndex = 1;
            this._SearchEan.Text = "&Search Ean";
            this._SearchEan.UseVisualStyleBackColor = true;
            this._SearchEan.Click += new System.EventHandler(this._SearchEan_Click);
            // 
            // LocationArticleDetailSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 450);
            this.Controls.Add(this._egvArticleDetails);
            this.Controls.Add(this._gbArtikel);
            this.Name = "LocationArticleDetailSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LocationArticleDetailSelection";
            this.Load += new System.EventHandler(this.LocationArticleDetailSelection_Load);
            this._gbArtikel.ResumeLayout(false);
            this._gbArtikel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._egvArticleDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this._cmRightMB.ResumeLayout(false);
            this._gbEasterEgg.ResumeLayout(false);
            this._gbEasterEgg.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _gbArtikel;
        private System.Windows.Forms.Label _lblArticleDescription;
        private System.Windows.Forms.Label _lblArticleDesc;
        private System.Windows.Forms.Label _lblArticleNumber;
        private System.Windows.Forms.Label _lblArticle;
        private System.Windows.Forms.Label _lblGLN;
        private System.Windows.Forms.Label _lblILN;
        private System.Windows.Forms.Label _lblPartnerName;
        private System.Windows.Forms.Label _lblPartner;
        private System.Windows.Forms.Label _lblLocationName;
        private System.Windows.Forms.Label _lblLocation;
        private DevExpress.XtraGrid.GridControl _egvArticleDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.ContextMenuStrip _cmRightMB;
        private System.Windows.Forms.ToolStripMenuItem _miDelete;
        private System.Windows.Forms.GroupBox _gbEasterEgg;
        private System.Windows.Forms.Button _SearchEan;
        private System.Windows.Forms.TextBox _tbSerchEan;
    }
}
