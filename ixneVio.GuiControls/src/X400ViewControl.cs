/*
 * Displays one X400Address in a WinForms user control through ten DevExpress text editors inside a
 * group box. The constructor runs InitializeComponent, which builds each editor and its label,
 * pairs them through a TextEditAdapter that names a data field, and adds all ten adapters to the
 * inherited view. That view has X400Address as its DataType and Application as its
 * ApplicationType. Labels start as "-", and each editor's EditValue starts as its field name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Quavito.Eva;
using Quavito.Eva.Gui;
using Quavito.Eva.Gui.XtraAdapters;
using ixneVio.Data;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls
{
  /// <summary>
  /// Shows one ixneVio.Data.X400Address; each TextEditAdapter binds one editor and its label to the
  /// field named in its Field string, so those strings must match the data type's member names
  /// exactly.
  /// </summary>
  public class X400ViewControl : ixneVio.GuiApi.ViewControl
  {
    #region Private variables
    /// <summary>
    /// Each editor/label pair sits on one row of the group box, with the label at x=16 and the
    /// editor at x=120; rows are about 26 pixels apart, from y=24 (Country) to y=257 (DDAValue).
    /// </summary>
    private DevExpress.XtraEditors.TextEdit _teCountry;
    private System.Windows.Forms.Label _lblCountry;
    private DevExpress.XtraEditors.TextEdit _teAdminDomain;
    private System.Windows.Forms.Label _lblAdminDomain;
    private DevExpress.XtraEditors.TextEdit _tePrivateDomain;
    private System.Windows.Forms.Label _lblPrivateDomain;
    private DevExpress.XtraEditors.TextEdit _teOrganisation;
    private System.Windows.Forms.Label _lblOrganisation;
    private DevExpress.XtraEditors.TextEdit _teOrganisationUnit1;
    private System.Windows.Forms.Label _lblOrganisationUnit1;
    private DevExpress.XtraEditors.TextEdit _teSurname;
    private System.Windows.Forms.Label _lblSurname;
    private DevExpress.XtraEditors.TextEdit _teCommonName;
    private System.Windows.Forms.Label _lblCommonName;
    private DevExpress.XtraEditors.TextEdit _teGivenName;
    private System.Windows.Forms.Label _lblGivenName;
    private DevExpress.XtraEditors.TextEdit _teDDAType;
    private System.Windows.Forms.Label _lblDDAType;
    private DevExpress.XtraEditors.TextEdit _teDDAValue;
    private System.Windows.Forms.Label _lblDDAValue;
    /// <summary>
    /// Adapters 1 to 10 follow the rows from top to bottom and are added to view.Adapters in that
    /// same order.
    /// </summary>
    private TextEditAdapter textEditAdapter1;
    private TextEditAdapter textEditAdapter2;
    private TextEditAdapter textEditAdapter3;
    private TextEditAdapter textEditAdapter4;
    private TextEditAdapter textEditAdapter5;
    private TextEditAdapter textEditAdapter6;
    private TextEditAdapter textEditAdapter7;
    private TextEditAdapter textEditAdapter8;
    private TextEditAdapter textEditAdapter9;
    private TextEditAdapter textEditAdapter10;
    private GroupBox _gbX400;
    /// <summary>
    /// Nothing in InitializeComponent assigns this, so it stays null unless set elsewhere.
    /// </summary>
    private System.ComponentModel.IContainer components;
    #endregion

    #region Construktor
    public X400ViewControl()
    {
      // Without this call the inherited view gets no adapters and no DataType.
      InitializeComponent();
    }
    #endregion

    #region Diverse

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The null check matters because components is never assigned here; when disposing is false,
      // only the base class cleanup runs.
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
		#endregion

    #region InitializeComponent
    /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
    {
      this._gbX400 = new System.Windows.Forms.GroupBox();
      this._teDDAValue = new DevExpress.XtraEditors.TextEdit();
      this._lblDDAValue = new System.Windows.Forms.Label();
      this._teDDAType = new DevExpress.XtraEditors.TextEdit();
      this._lblDDAType = new System.Windows.Forms.Label();
      this._teGivenName = new DevExpress.XtraEditors.TextEdit();
      this._lblGivenName = new System.Windows.Forms.Label();
      this._teCommonName = new DevExpress.XtraEditors.TextEdit();
      this._lblCommonName = new System.Windows.Forms.Label();
      this._teSurname = new DevExpress.XtraEditors.TextEdit();
      this._lblSurname = new System.Windows.Forms.Label();
      this._teOrganisationUnit1 = new DevExpress.XtraEditors.TextEdit();
      this._lblOrganisationUnit1 = new System.Windows.Forms.Label();
      this._teOrganisation = new DevExpress.XtraEditors.TextEdit();
      this._lblOrganisation = new System.Windows.Forms.Label();
      this._tePrivateDomain = new DevExpress.XtraEditors.TextEdit();
      this._lblPrivateDomain = new System.Windows.Forms.Label();
      this._teAdminDomain = new DevExpress.XtraEditors.TextEdit();
      this._lblAdminDomain = new System.Windows.Forms.Label();
      this._teCountry = new DevExpress.XtraEditors.TextEdit();
      this._lblCountry = new System.Windows.Forms.Label();
      this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter6 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter7 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter8 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter9 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      this.textEditAdapter10 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
      ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
      this._gbX400.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._teDDAValue.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teDDAType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teGivenName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teCommonName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teSurname.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teOrganisationUnit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teOrganisation.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._tePrivateDomain.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teAdminDomain.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._teCountry.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // view
      // 
      this.view.Adapters.Add(this.textEditAdapter1);
      this.view.Adapters.Add(this.textEditAdapter2);
      this.view.Adapters.Add(this.textEditAdapter3);
      this.view.Adapters.Add(this.textEditAdapter4);
      this.view.Adapters.Add(this.textEditAdapter5);
      this.view.Adapters.Add(this.textEditAdapter6);
      this.view.Adapters.Add(this.textEditAdapter7);
      this.view.Adapters.Add(this.textEditAdapter8);
      this.view.Adapters.Add(this.textEditAdapter9);
      this.view.Adapters.Add(this.textEditAdapter10);
      this.view.ApplicationType = typeof(ixneVio.Data.Application);
      this.view.DataType = typeof(ixneVio.Data.X400Address);
      this.view.Description = "X400Address view";
      // 
      // _gbX400
      // 
      this._gbX400.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._gbX400.Controls.Add(this._teDDAValue);
      this._gbX400.Controls.Add(this._lblDDAValue);
      this._gbX400.Controls.Add(this._teDDAType);
      this._gbX400.Controls.Add(this._lblDDAType);
      this._gbX400.Controls.Add(this._teGivenName);
      this._gbX400.Controls.Add(this._lblGivenName);
      this._gbX400.Controls.Add(this._teCommonName);
      this._gbX400.Controls.Add(this._lblCommonName);
      this._gbX400.Controls.Add(this._teSurname);
      this._gbX400.Controls.Add(this._lblSurname);
      this._gbX400.Controls.Add(this._teOrganisationUnit1);
      this._gbX400.Controls.Add(this._lblOrganisationUnit1);
      this._gbX400.Controls.Add(this._teOrganisation);
      this._gbX400.Controls.Add(this._lblOrganisation);
      this._gbX400.Controls.Add(this._tePrivateDomain);
      this._gbX400.Controls.Add(this._lblPrivateDomain);
      this._gbX400.Controls.Add(this._teAdminDomain);
      this._gbX400.Controls.Add(this._lblAdminDomain);
      this._gbX400.Controls.Add(this._teCountry);
      this._gbX400.Controls.Add(this._lblCountry);
      this._gbX400.Location = new System.Drawing.Point(24, 8);
      this._gbX400.Name = "_gbX400";
      this._gbX400.Size = new System.Drawing.Size(328, 296);
      this._gbX400.TabIndex = 2;
      this._gbX400.TabStop = false;
      this._gbX400.Text = "X400";
      // 
      // _teDDAValue
      // 
      this._teDDAValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teDDAValue.EditValue = "DDAValue";
      this._teDDAValue.Location = new System.Drawing.Point(120, 257);
      this._teDDAValue.Name = "_teDDAValue";
      this._teDDAValue.Size = new System.Drawing.Size(184, 22);
      this._teDDAValue.TabIndex = 26;
      // 
      // _lblDDAValue
      // 
      this._lblDDAValue.Location = new System.Drawing.Point(16, 257);
      this._lblDDAValue.Name = "_lblDDAValue";
      this._lblDDAValue.Size = new System.Drawing.Size(96, 22);
      this._lblDDAValue.TabIndex = 25;
      this._lblDDAValue.Text = "-";
      this._lblDDAValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teDDAType
      // 
      this._teDDAType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teDDAType.EditValue = "DDAType";
      this._teDDAType.Location = new System.Drawing.Point(120, 232);
      this._teDDAType.Name = "_teDDAType";
      this._teDDAType.Size = new System.Drawing.Size(184, 22);
      this._teDDAType.TabIndex = 24;
      // 
      // _lblDDAType
      // 
      this._lblDDAType.Location = new System.Drawing.Point(16, 232);
      this._lblDDAType.Name = "_lblDDAType";
      this._lblDDAType.Size = new System.Drawing.Size(96, 22);
      this._lblDDAType.TabIndex = 23;
      this._lblDDAType.Text = "-";
      this._lblDDAType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teGivenName
      // 
      this._teGivenName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teGivenName.EditValue = "GivenName";
      this._teGivenName.Location = new System.Drawing.Point(120, 206);
      this._teGivenName.Name = "_teGivenName";
      this._teGivenName.Size = new System.Drawing.Size(184, 22);
      this._teGivenName.TabIndex = 22;
      // 
      // _lblGivenName
      // 
      this._lblGivenName.Location = new System.Drawing.Point(16, 206);
      this._lblGivenName.Name = "_lblGivenName";
      this._lblGivenName.Size = new System.Drawing.Size(96, 22);
      this._lblGivenName.TabIndex = 21;
      this._lblGivenName.Text = "-";
      this._lblGivenName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teCommonName
      // 
      this._teCommonName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teCommonName.EditValue = "CommonName";
      this._teCommonName.Location = new System.Drawing.Point(120, 180);
      this._teCommonName.Name = "_teCommonName";
      this._teCommonName.Size = new System.Drawing.Size(184, 22);
      this._teCommonName.TabIndex = 20;
      // 
      // _lblCommonName
      // 
      this._lblCommonName.Location = new System.Drawing.Point(16, 180);
      this._lblCommonName.Name = "_lblCommonName";
      this._lblCommonName.Size = new System.Drawing.Size(96, 22);
      this._lblCommonName.TabIndex = 19;
      this._lblCommonName.Text = "-";
      this._lblCommonName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teSurname
      // 
      this._teSurname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teSurname.EditValue = "Surname";
      this._teSurname.Location = new System.Drawing.Point(120, 154);
      this._teSurname.Name = "_teSurname";
      this._teSurname.Size = new System.Drawing.Size(184, 22);
      this._teSurname.TabIndex = 18;
      // 
      // _lblSurname
      // 
      this._lblSurname.Location = new System.Drawing.Point(16, 154);
      this._lblSurname.Name = "_lblSurname";
      this._lblSurname.Size = new System.Drawing.Size(96, 22);
      this._lblSurname.TabIndex = 17;
      this._lblSurname.Text = "-";
      this._lblSurname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teOrganisationUnit1
      // 
      this._teOrganisationUnit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teOrganisationUnit1.EditValue = "OrganisationUnit1";
      this._teOrganisationUnit1.Location = new System.Drawing.Point(120, 128);
      this._teOrganisationUnit1.Name = "_teOrganisationUnit1";
      this._teOrganisationUnit1.Size = new System.Drawing.Size(184, 22);
      this._teOrganisationUnit1.TabIndex = 16;
      // 
      // _lblOrganisationUnit1
      // 
      this._lblOrganisationUnit1.Location = new System.Drawing.Point(16, 128);
      this._lblOrganisationUnit1.Name = "_lblOrganisationUnit1";
      this._lblOrganisationUnit1.Size = new System.Drawing.Size(96, 22);
      this._lblOrganisationUnit1.TabIndex = 15;
      this._lblOrganisationUnit1.Text = "-";
      this._lblOrganisationUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teOrganisation
      // 
      this._teOrganisation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teOrganisation.EditValue = "Organisation";
      this._teOrganisation.Location = new System.Drawing.Point(120, 102);
      this._teOrganisation.Name = "_teOrganisation";
      this._teOrganisation.Size = new System.Drawing.Size(184, 22);
      this._teOrganisation.TabIndex = 14;
      // 
      // _lblOrganisation
      // 
      this._lblOrganisation.Location = new System.Drawing.Point(16, 102);
      this._lblOrganisation.Name = "_lblOrganisation";
      this._lblOrganisation.Size = new System.Drawing.Size(96, 22);
      this._lblOrganisation.TabIndex = 13;
      this._lblOrganisation.Text = "-";
      this._lblOrganisation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _tePrivateDomain
      // 
      this._tePrivateDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._tePrivateDomain.EditValue = "PrivateDomain";
      this._tePrivateDomain.Location = new System.Drawing.Point(120, 76);
      this._tePrivateDomain.Name = "_tePrivateDomain";
      this._tePrivateDomain.Size = new System.Drawing.Size(184, 22);
      this._tePrivateDomain.TabIndex = 12;
      // 
      // _lblPrivateDomain
      // 
      this._lblPrivateDomain.Location = new System.Drawing.Point(16, 76);
      this._lblPrivateDomain.Name = "_lblPrivateDomain";
      this._lblPrivateDomain.Size = new System.Drawing.Size(96, 22);
      this._lblPrivateDomain.TabIndex = 11;
      this._lblPrivateDomain.Text = "-";
      this._lblPrivateDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teAdminDomain
      // 
      this._teAdminDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teAdminDomain.EditValue = "AdministrativeDomain";
      this._teAdminDomain.Location = new System.Drawing.Point(120, 50);
      this._teAdminDomain.Name = "_teAdminDomain";
      this._teAdminDomain.Size = new System.Drawing.Size(184, 22);
      this._teAdminDomain.TabIndex = 10;
      // 
      // _lblAdminDomain
      // 
      this._lblAdminDomain.Location = new System.Drawing.Point(16, 50);
      this._lblAdminDomain.Name = "_lblAdminDomain";
      this._lblAdminDomain.Size = new System.Drawing.Size(96, 22);
      this._lblAdminDomain.TabIndex = 9;
      this._lblAdminDomain.Text = "-";
      this._lblAdminDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _teCountry
      // 
      this._teCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this._teCountry.EditValue = "Country";
      this._teCountry.Location = new System.Drawing.Point(120, 24);
      this._teCountry.Name = "_teCountry";
      this._teCountry.Size = new System.Drawing.Size(184, 22);
      this._teCountry.TabIndex = 8;
      // 
      // _lblCountry
      // 
      this._lblCountry.Location = new System.Drawing.Point(16, 24);
      this._lblCountry.Name = "_lblCountry";
      this._lblCountry.Size = new System.Drawing.Size(96, 22);
      this._lblCountry.TabIndex = 6;
      this._lblCountry.Text = "-";
      this._lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // textEditAdapter1
      // 
      this.textEditAdapter1.Component = this._teCountry;
      this.textEditAdapter1.Field = "Country";
      this.textEditAdapter1.Label = this._lblCountry;
      // 
      // textEditAdapter2
      // 
      this.textEditAdapter2.Component = this._teAdminDomain;
      this.textEditAdapter2.Field = "AdministrativeDomain";
      this.textEditAdapter2.Label = this._lblAdminDomain;
      // 
      // textEditAdapter3
      // 
      this.textEditAdapter3.Component = this._tePrivateDomain;
      this.textEditAdapter3.Field = "PrivateDomain";
      this.textEditAdapter3.Label = this._lblPrivateDomain;
      // 
      // textEditAdapter4
      // 
      this.textEditAdapter4.Component = this._teOrganisation;
      this.textEditAdapter4.Field = "Organisation";
      this.textEditAdapter4.Label = this._lblOrganisation;
      // 
      // textEditAdapter5
      // 
      this.textEditAdapter5.Component = this._teOrganisationUnit1;
      this.textEditAdapter5.Field = "OrganisationUnit1";
      this.textEditAdapter5.Label = this._lblOrganisationUnit1;
      // 
      // textEditAdapter6
      // 
      this.textEditAdapter6.Component = this._teSurname;
      this.textEditAdapter6.Field = "Surname";
      this.textEditAdapter6.Label = this._lblSurname;
      // 
      // textEditAdapter7
      // 
      this.textEditAdapter7.Component = this._teCommonName;
      this.textEditAdapter7.Field = "CommonName";
      this.textEditAdapter7.Label = this._lblCommonName;
      // 
      // textEditAdapter8
      // 
      this.textEditAdapter8.Component = this._teGivenName;
      this.textEditAdapter8.Field = "GivenName";
      this.textEditAdapter8.Label = this._lblGivenName;
      // 
      // textEditAdapter9
      // 
      this.textEditAdapter9.Component = this._teDDAType;
      this.textEditAdapter9.Field = "DDAType";
      this.textEditAdapter9.Label = this._lblDDAType;
      // 
      // textEditAdapter10
      // 
      this.textEditAdapter10.Component = this._teDDAValue;
      this.textEditAdapter10.Field = "DDAValue";
      this.textEditAdapter10.Label = this._lblDDAValue;
      // 
      // X400ViewControl
      // 
      this.Controls.Add(this._gbX400);
      this.Name = "X400ViewControl";
      this.Size = new System.Drawing.Size(364, 312);
      ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
      this._gbX400.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._teDDAValue.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teDDAType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teGivenName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teCommonName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teSurname.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teOrganisationUnit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teOrganisation.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._tePrivateDomain.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teAdminDomain.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._teCountry.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion
  }
}
