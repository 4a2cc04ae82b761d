namespace ixneVio.GuiControls.Controls {
  partial class LocationArticleSelection {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._cmRightMB = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._miShowArticleDetails = new System.Windows.Forms.ToolStripMenuItem();
            this._gbArtikel = new System.Windows.Forms.GroupBox();
            this._lblGLN = new System.Windows.Forms.Label();
            this._lblILN = new System.Windows.Forms.Label();
            this._lblPartnerName = new System.Windows.Forms.Label();
            this._lblPartner = new System.Windows.Forms.Label();
            this._lblLocationName = new System.Windows.Forms.Label();
            this._lblLocation = new System.Windows.Forms.Label();
            this._egvArticles = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._cmRightMB.SuspendLayout();
            this._gbArtikel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._egvArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // _cmRightMB
            // 
            this._cmRightMB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._miDelete,
            this._miShowArticleDetails});
            this._cmRightMB.Name = "_cmRightMB";
            this._cmRightMB.Size = new System.Drawing.Size(176, 48);
            // 
            // _miDelete
            // 
            this._miDelete.Name = "_miDelete";
            this._miDelete.Size = new System.Drawing.Size(175, 22);
            this._miDelete.Text = "&Delete";
            this._miDelete.Click += new System.EventHandler(this._miDelete_Click);
            // 
            // _miShowArticleDetails
            // 
            this._miShowArticleDetails.Name = "_miShowArticleDetails";
            this._miShowArticleDetails.Size = new System.Drawing.Size(175, 22);
            this._miShowArticleDetails.Text = "&Show ArticleDetails";
            this._miShowArticleDetails.Click += new System.EventHandler(this._miShowArticleDetails_Click);
            // 
            // _gbArtikel
            // 
            this._gbArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbArtikel.Controls.Add(this._lblGLN);
            this._gbArtikel.Controls.Add(this._lblILN);
            this._gbArtikel.Controls.Add(this._lblPartnerName);
            this._gbArtikel.Controls.Add(this._lblPartner);
            this._gbArtikel.Controls.Add(this._lblLocationName);
            this._gbArtikel.Controls.Add(this._lblLocation);
            this._gbArtikel.Location = new System.Drawing.Point(12, 2);
            this._gbArtikel.Name = "_gbArtikel";
            this._gbArtikel.Size = new System.Drawing.Size(608, 42);
            this._gbArtikel.TabIndex = 6;
            this._gbArtikel.TabStop = false;
            // 
            // _lblGLN
            // 
            this._lblGLN.AutoSize = true;
            this._lblGLN.Location = new System.Drawing.Point(479, 16);
            this._lblGLN.Name = "_lblGLN";
            this._lblGLN.Size = new System.Drawing.Size(29, 13);
            this._lblGLN.TabIndex = 10;
            this._lblGLN.Text = "GLN";
            // 
            // _lblILN
            // 
            this._lblILN.AutoSize = true;
            this._lblILN.Location = new System.Drawing.Point(425, 16);
            this._lblILN.Name = "_lblILN";
            this._lblILN.Size = new System.Drawing.Size(27, 13);
            this._lblILN.TabIndex = 9;
            this._lblILN.Text = "ILN:";
            // 
            // _lblPartnerName
            // 
            this._lblPartnerName.AutoSize = true;
            this._lblPartnerName.Location = new System.Drawing.Point(270, 16);
            this._lblPartnerName.Name = "_lblPartnerName";
            this._lblPartnerName.Size = new System.Drawing.Size(72, 13);
            this._lblPartnerName.TabIndex = 8;
            this._lblPartnerName.Text = "Partner Name";
            // 
            // _lblPartner
            // 
            this._lblPartner.AutoSize = true;
            this._lblPartner.Location = new System.Drawing.Point(216, 16);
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
            // _egvArticles
            // 
            this._egvArticles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._egvArticles.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._egvArticles.EmbeddedNavigator.Name = "";
            this._egvArticles.Location = new System.Drawing.Point(9, 50);
            this._egvArticles.MainView = this.gridView1;
            this._egvArticles.Name = "_egvArticles";
            this._egvArticles.Size = new System.Drawing.Size(611, 399);
            this._egvArticles.TabIndex = 7;
            this._egvArticles.Text = "gridControl1";
            this._egvArticles.MouseClick += new System.Windows.Forms.MouseEventHandler(this._egvArticles_MouseClick);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._egvArticles;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // LocationArticleSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 450);
            this.Controls.Add(this._egvArticles);
            this.Controls.Add(this._gbArtikel);
            this.Name = "LocationArticleSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LocationArticleSelection";
            this.Load += new System.EventHandler(this.LocationArticleSelection_Load);
            this._cmRightMB.ResumeLayout(false);
            this._gbArtikel.ResumeLayout(false);
            this._gbArtikel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._egvArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

    }

    

    #endregion
  }
}
