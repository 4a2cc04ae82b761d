/*
 * A WinForms control for editing a Location. Each tab page holds editors or grids, and an adapter
 * binds each one, with its label, to a named field of some view's data type. The inherited `view`
 * handles the Location itself. Nested views for Article, ArticleDetail, ArticlePool and
 * ArticleSubscription are reached through detail adapters on collection fields.
 * InitializeComponent builds all of this. The GLN box records its text on Enter. On Leave, if the
 * text has changed, a query looks for a Location with the same Node, PartnerType and GLN; when one
 * is found, a message is shown and focus returns to the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Erweiterter View User Control für ixneVio.Data.Location.
	/// </summary>
	public class  LocationViewControl
        : ixneVio.GuiApi.ViewControl  
	{
		/// <summary>
		/// Adapters pair a component (Component), its caption control (Label) and a field name of
		/// the owning view's DataType. Only adapters added to a view's Adapters list take part in
		/// binding.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter _adpLocationType;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpLocationName;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpGLN;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpEditJobs;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateUser;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateNodes;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter _adpCreateJobs;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter _adpNode;
		private System.Windows.Forms.TabPage _tpGeneral;
		private System.Windows.Forms.TabControl _tcUser;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpPassword;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter _adpName;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter _adpAccessRights;
		private DevExpress.XtraEditors.ButtonEdit _beLocationBackendRef;
		private System.Windows.Forms.Label _lblLocationBackendReference;
		private DevExpress.XtraEditors.TextEdit _teLocationName;
		private System.Windows.Forms.Label _lblLocationName;
		private DevExpress.XtraEditors.ComboBoxEdit _cbxLocationType;
		private System.Windows.Forms.Label _lblLocationType;
		private DevExpress.XtraEditors.TextEdit _teLocationGLN;
		private System.Windows.Forms.Label _lblLocationGLN;
		private System.Windows.Forms.TabPage _tpLookups;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.GridControl _gcLookups;
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter1;
		private System.Windows.Forms.TabPage _tcArticles;
		private DevExpress.XtraGrid.GridControl _gcArticleDetails;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.GridControl _gcArticles;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		/// <summary>
		/// Article view reached from the Location view through detailAdapter1 on field "Articles".
		/// Its own detail adapters lead on to the ArticleDetail views view3 and view4.
		/// </summary>
		private Quavito.Eva.Gui.View _vwArticle;
		private Quavito.Eva.Gui.DetailAdapter detailAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter2;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter3;
		private System.Windows.Forms.TabPage _tpArticleSubscriptions;
		private System.Windows.Forms.Label _lblValue;
		private System.Windows.Forms.Label _lblFieldName;
		private DevExpress.XtraEditors.ComboBoxEdit _cbValue;
		private DevExpress.XtraEditors.ComboBoxEdit _cbFieldName;
		private DevExpress.XtraGrid.GridControl _gcSubscriptions;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
		private Quavito.Eva.Gui.View _vwArticleSubscription;
		private Quavito.Eva.Gui.DetailAdapter detailAdapter2;
		/// <summary>
		/// The only adapter here set to RefreshType.Always; it feeds the subscriptions grid from
		/// field "ArticleSubscriptions".
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter4;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter1;
		private Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter comboBoxEditAdapter2;
        private System.Windows.Forms.GroupBox _grpAddress;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
        private System.Windows.Forms.Label _lblLocationCountry;
        private DevExpress.XtraEditors.TextEdit _teLocationCountry;
        private DevExpress.XtraEditors.TextEdit _teLocationCity;
        private System.Windows.Forms.Label _lblLocationStreet2;
        private DevExpress.XtraEditors.TextEdit _teLocationStreet2;
        private System.Windows.Forms.Label _lblLocationStreet;
        private DevExpress.XtraEditors.TextEdit _teLocationStreet;
        private DevExpress.XtraEditors.TextEdit _teLocationName2;
        private System.Windows.Forms.Label _lblLocationName2;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter3;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter4;
        private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter5;
        private System.Windows.Forms.Label _lblLocationCity;
		private System.Windows.Forms.TabPage _tpVariables;
		private ixneVio.GuiControls.Controls.VariableContainerViewControl _variableContainerViewControl1;
		/// <summary>
		/// Binds the variable container control; unlike the field adapters it is given no Field.
		/// </summary>
		private Quavito.Eva.Gui.AspectAdapter aspectAdapter1;
        private System.Windows.Forms.TabPage _tpArticlepool;
        private Quavito.Eva.Gui.View view1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private Quavito.Eva.Gui.DetailAdapter detailAdapter4;
        private DevExpress.XtraGrid.GridControl _gcPoolArticle;
        /// <summary>
        /// Article view nested under the ArticlePool view (view1) through detailAdapter3 on field
        /// "Article"; it shows that article's "Details" in _gcPoolArticle.
        /// </summary>
        private Quavito.Eva.Gui.View view2;
        private Quavito.Eva.Gui.DetailAdapter detailAdapter3;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter6;
        private DevExpress.XtraGrid.GridControl _gcEANs;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private Quavito.Eva.Gui.View _vwunnötig;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private Quavito.Eva.Gui.DetailAdapter detailAdapter6;
        private Quavito.Eva.Gui.View view3;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter7;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private Quavito.Eva.Gui.DetailAdapter detailAdapter5;
        private Quavito.Eva.Gui.View view4;
        private Quavito.Eva.Gui.XtraAdapters.GridControlAdapter gridControlAdapter8;
        private System.ComponentModel.IContainer components;
		
		#region Öffentliche Methoden / Konstruktoren
		
		/// <summary>
		/// All wiring of components, adapters and views happens in InitializeComponent; nothing
		/// else is set up here.
		/// </summary>
		public LocationViewControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Öffentliche Methoden / Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on an explicit dispose: the View instances were created with this.components as
			// their container, so disposing it disposes them too.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Aktionen - Öffentliche Methoden

        #region InitializeComponent

        /// <summary>
        /// BeginInit and SuspendLayout run before any property is set, and EndInit and ResumeLayout
        /// run after, so grids, editors and views apply their settings as a batch. The chains built
        /// here are Location.Articles to Article.Details to ArticleDetail.ArticleDetailPreislinien
        /// or ArticleEAN, and Location.ArticlePool to ArticlePool.Article to Article.Details.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._adpEditJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
            this._adpCreateUser = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
            this._adpCreateNodes = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
            this._adpCreateJobs = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
            this._adpNode = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
            this._tpGeneral = new System.Windows.Forms.TabPage();
            this._grpAddress = new System.Windows.Forms.GroupBox();
            this._lblLocationCountry = new System.Windows.Forms.Label();
            this._teLocationCountry = new DevExpress.XtraEditors.TextEdit();
            this._lblLocationCity = new System.Windows.Forms.Label();
            this._teLocationCity = new DevExpress.XtraEditors.TextEdit();
            this._lblLocationStreet2 = new System.Windows.Forms.Label();
            this._teLocationStreet2 = new DevExpress.XtraEditors.TextEdit();
            this._lblLocationStreet = new System.Windows.Forms.Label();
            this._teLocationStreet = new DevExpress.XtraEditors.TextEdit();
            this._teLocationName2 = new DevExpress.XtraEditors.TextEdit();
            this._lblLocationName2 = new System.Windows.Forms.Label();
            this._beLocationBackendRef = new DevExpress.XtraEditors.ButtonEdit();
            this._lblLocationBackendReference = new System.Windows.Forms.Label();
            this._teLocationName = new DevExpress.XtraEditors.TextEdit();
            this._lblLocationName = new System.Windows.Forms.Label();
            this._cbxLocationType = new DevExpress.XtraEditors.ComboBoxEdit();
            this._lblLocationType = new System.Windows.Forms.Label();
            this._teLocationGLN = new DevExpress.XtraEditors.TextEdit();
            this._lblLocationGLN = new System.Windows.Forms.Label();
            this._tcUser = new System.Windows.Forms.TabControl();
            this._tcArticles = new System.Windows.Forms.TabPage();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView8 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gcArticleDetails = new DevExpress.XtraGrid.GridControl();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gcArticles = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._tpArticlepool = new System.Windows.Forms.TabPage();
            this._gcEANs = new DevExpress.XtraGrid.GridControl();
            this.gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._gcPoolArticle = new DevExpress.XtraGrid.GridControl();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._tpLookups = new System.Windows.Forms.TabPage();
            this._gcLookups = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._tpArticleSubscriptions = new System.Windows.Forms.TabPage();
            this._lblFieldName = new System.Windows.Forms.Label();
            this._cbValue = new DevExpress.XtraEditors.ComboBoxEdit();
            this._cbFieldName = new DevExpress.XtraEditors.ComboBoxEdit();
            this._gcSubscriptions = new DevExpress.XtraGrid.GridControl();
            this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._lblValue = new System.Windows.Forms.Label();
            this._tpVariables = new System.Windows.Forms.TabPage();
            this._variableContainerViewControl1 = new ixneVio.GuiControls.Controls.VariableContainerViewControl();
            this._adpPassword = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._adpName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._adpAccessRights = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._adpLocationType = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this._adpLocationName = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this._adpGLN = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
            this.gridControlAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._vwArticle = new Quavito.Eva.Gui.View(this.components);
            this.gridControlAdapter3 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.detailAdapter6 = new Quavito.Eva.Gui.DetailAdapter();
            this.view3 = new Quavito.Eva.Gui.View(this.components);
            this.gridControlAdapter7 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._vwunnötig = new Quavito.Eva.Gui.View(this.components);
            this.detailAdapter1 = new Quavito.Eva.Gui.DetailAdapter();
            this.gridControlAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._vwArticleSubscription = new Quavito.Eva.Gui.View(this.components);
            this.comboBoxEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this.comboBoxEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.ComboBoxEditAdapter();
            this.detailAdapter2 = new Quavito.Eva.Gui.DetailAdapter();
            this.gridControlAdapter4 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter4 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.textEditAdapter5 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
            this.aspectAdapter1 = new Quavito.Eva.Gui.AspectAdapter();
            this.view1 = new Quavito.Eva.Gui.View(this.components);
            this.detailAdapter3 = new Quavito.Eva.Gui.DetailAdapter();
            this.view2 = new Quavito.Eva.Gui.View(this.components);
            this.gridControlAdapter6 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.gridControlAdapter5 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this.detailAdapter4 = new Quavito.Eva.Gui.DetailAdapter();
            this.gridControl3 = new DevExpress.XtraGrid.GridControl();
            this.gridView9 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.detailAdapter5 = new Quavito.Eva.Gui.DetailAdapter();
            this.view4 = new Quavito.Eva.Gui.View(this.components);
            this.gridControlAdapter8 = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this._tpGeneral.SuspendLayout();
            this._grpAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationStreet2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationName2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._beLocationBackendRef.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbxLocationType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationGLN.Properties)).BeginInit();
            this._tcUser.SuspendLayout();
            this._tcArticles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcArticleDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this._tpArticlepool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gcEANs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcPoolArticle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this._tpLookups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gcLookups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this._tpArticleSubscriptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbFieldName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcSubscriptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            this._tpVariables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._variableContainerViewControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwArticle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.view3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwunnötig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwArticleSubscription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.view1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.view2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.view4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this._adpLocationName);
            this.view.Adapters.Add(this._adpLocationType);
            this.view.Adapters.Add(this._adpGLN);
            this.view.Adapters.Add(this.gridButtonEditAdapter1);
            this.view.Adapters.Add(this.gridControlAdapter1);
            this.view.Adapters.Add(this.detailAdapter1);
            this.view.Adapters.Add(this.gridControlAdapter2);
            this.view.Adapters.Add(this.detailAdapter2);
            this.view.Adapters.Add(this.gridControlAdapter4);
            this.view.Adapters.Add(this.textEditAdapter1);
            this.view.Adapters.Add(this.textEditAdapter2);
            this.view.Adapters.Add(this.textEditAdapter3);
            this.view.Adapters.Add(this.textEditAdapter4);
            this.view.Adapters.Add(this.textEditAdapter5);
            this.view.Adapters.Add(this.aspectAdapter1);
            this.view.Adapters.Add(this.gridControlAdapter5);
            this.view.Adapters.Add(this.detailAdapter4);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.Location);
            this.view.Description = "Location view";
            // 
            // _adpEditJobs
            // 
            this._adpEditJobs.Field = "CanEditJobs";
            // 
            // _adpCreateUser
            // 
            this._adpCreateUser.Field = "CanCreateUsers";
            // 
            // _adpCreateNodes
            // 
            this._adpCreateNodes.Field = "CanCreateNodes";
            // 
            // _adpCreateJobs
            // 
            this._adpCreateJobs.Field = "CanCreateJobs";
            // 
            // _adpNode
            // 
            this._adpNode.Field = "Node";
            // 
            // _tpGeneral
            // 
            this._tpGeneral.BackColor = System.Drawing.SystemColors.Control;
            this._tpGeneral.Controls.Add(this._grpAddress);
            this._tpGeneral.Controls.Add(this._beLocationBackendRef);
            this._tpGeneral.Controls.Add(this._lblLocationBackendReference);
            this._tpGeneral.Controls.Add(this._teLocationName);
            this._tpGeneral.Controls.Add(this._lblLocationName);
            this._tpGeneral.Controls.Add(this._cbxLocationType);
            this._tpGeneral.Controls.Add(this._lblLocationType);
            this._tpGeneral.Controls.Add(this._teLocationGLN);
            this._tpGeneral.Controls.Add(this._lblLocationGLN);
            this._tpGeneral.Location = new System.Drawing.Point(4, 22);
            this._tpGeneral.Name = "_tpGeneral";
            this._tpGeneral.Size = new System.Drawing.Size(624, 454);
            this._tpGeneral.TabIndex = 0;
            this._tpGeneral.Text = "Allgemein";
            // 
            // _grpAddress
            // 
            this._grpAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._grpAddress.Controls.Add(this._lblLocationCountry);
            this._grpAddress.Controls.Add(this._teLocationCountry);
            this._grpAddress.Controls.Add(this._lblLocationCity);
            this._grpAddress.Controls.Add(this._teLocationCity);
            this._grpAddress.Controls.Add(this._lblLocationStreet2);
            this._grpAddress.Controls.Add(this._teLocationStreet2);
            this._grpAddress.Controls.Add(this._lblLocationStreet);
            this._grpAddress.Controls.Add(this._teLocationStreet);
            this._grpAddress.Controls.Add(this._teLocationName2);
            this._grpAddress.Controls.Add(this._lblLocationName2);
            this._grpAddress.Location = new System.Drawing.Point(16, 168);
            this._grpAddress.Name = "_grpAddress";
            this._grpAddress.Size = new System.Drawing.Size(592, 208);
            this._grpAddress.TabIndex = 5;
            this._grpAddress.TabStop = false;
            this._grpAddress.Text = "Address";
            // 
            // _lblLocationCountry
            // 
            this._lblLocationCountry.Location = new System.Drawing.Point(15, 159);
            this._lblLocationCountry.Name = "_lblLocationCountry";
            this._lblLocationCountry.Size = new System.Drawing.Size(144, 23);
            this._lblLocationCountry.TabIndex = 28;
            this._lblLocationCountry.Text = "_lblLocationCountry";
            // 
            // _teLocationCountry
            // 
            this._teLocationCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teLocationCountry.EditValue = "Country";
            this._teLocationCountry.Location = new System.Drawing.Point(200, 158);
            this._teLocationCountry.Name = "_teLocationCountry";
            this._teLocationCountry.Size = new System.Drawing.Size(368, 20);
            this._teLocationCountry.TabIndex = 10;
            // 
            // _lblLocationCity
            // 
            this._lblLocationCity.Location = new System.Drawing.Point(16, 126);
            this._lblLocationCity.Name = "_lblLocationCity";
            this._lblLocationCity.Size = new System.Drawing.Size(144, 23);
            this._lblLocationCity.TabIndex = 26;
            this._lblLocationCity.Text = "_lblLocationCity";
            // 
            // _teLocationCity
            // 
            this._teLocationCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teLocationCity.EditValue = "City";
            this._teLocationCity.Location = new System.Drawing.Point(200, 126);
            this._teLocationCity.Name = "_teLocationCity";
            this._teLocationCity.Size = new System.Drawing.Size(368, 20);
            this._teLocationCity.TabIndex = 9;
            // 
            // _lblLocationStreet2
            // 
            this._lblLocationStreet2.Location = new System.Drawing.Point(16, 94);
            this._lblLocationStreet2.Name = "_lblLocationStreet2";
            this._lblLocationStreet2.Size = new System.Drawing.Size(144, 23);
            this._lblLocationStreet2.TabIndex = 24;
            this._lblLocationStreet2.Text = "_lblLocationStreet2";
            // 
            // _teLocationStreet2
            // 
            this._teLocationStreet2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teLocationStreet2.EditValue = "Street2";
            this._teLocationStreet2.Location = new System.Drawing.Point(200, 94);
            this._teLocationStreet2.Name = "_teLocationStreet2";
            this._teLocationStreet2.Size = new System.Drawing.Size(368, 20);
            this._teLocationStreet2.TabIndex = 8;
            // 
            // _lblLocationStreet
            // 
            this._lblLocationStreet.Location = new System.Drawing.Point(16, 62);
            this._lblLocationStreet.Name = "_lblLocationStreet";
            this._lblLocationStreet.Size = new System.Drawing.Size(144, 23);
            this._lblLocationStreet.TabIndex = 22;
            this._lblLocationStreet.Text = "_lblLocationStreet";
            // 
            // _teLocationStreet
            // 
            this._teLocationStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teLocationStreet.EditValue = "Street";
            this._teLocationStreet.Location = new System.Drawing.Point(200, 64);
            this._teLocationStreet.Name = "_teLocationStreet";
            this._teLocationStreet.Size = new System.Drawing.Size(368, 20);
            this._teLocationStreet.TabIndex = 7;
            // 
            // _teLocationName2
            // 
            this._teLocationName2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teLocationName2.EditValue = "Name2";
            this._teLocationName2.Location = new System.Drawing.Point(200, 32);
            this._teLocationName2.Name = "_teLocationName2";
            this._teLocationName2.Size = new System.Drawing.Size(368, 20);
            this._teLocationName2.TabIndex = 6;
            this._teLocationName2.EditValueChanged += new System.EventHandler(this._teLocationName2_EditValueChanged);
            // 
            // _lblLocationName2
            // 
            this._lblLocationName2.Location = new System.Drawing.Point(16, 32);
            this._lblLocationName2.Name = "_lblLocationName2";
            this._lblLocationName2.Size = new System.Drawing.Size(144, 23);
            this._lblLocationName2.TabIndex = 0;
            this._lblLocationName2.Text = "_lblLocationName2";
            // 
            // _beLocationBackendRef
            // 
            this._beLocationBackendRef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._beLocationBackendRef.EditValue = "BackendReference";
            this._beLocationBackendRef.Location = new System.Drawing.Point(168, 120);
            this._beLocationBackendRef.Name = "_beLocationBackendRef";
            this._beLocationBackendRef.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._beLocationBackendRef.Size = new System.Drawing.Size(424, 20);
            this._beLocationBackendRef.TabIndex = 4;
            // 
            // _lblLocationBackendReference
            // 
            this._lblLocationBackendReference.Location = new System.Drawing.Point(8, 120);
            this._lblLocationBackendReference.Name = "_lblLocationBackendReference";
            this._lblLocationBackendReference.Size = new System.Drawing.Size(144, 23);
            this._lblLocationBackendReference.TabIndex = 15;
            this._lblLocationBackendReference.Text = "_lblLocationBackendReference";
            // 
            // _teLocationName
            // 
            this._teLocationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teLocationName.EditValue = "Name";
            this._teLocationName.Location = new System.Drawing.Point(168, 56);
            this._teLocationName.Name = "_teLocationName";
            this._teLocationName.Size = new System.Drawing.Size(424, 20);
            this._teLocationName.TabIndex = 2;
            // 
            // _lblLocationName
            // 
            this._lblLocationName.Location = new System.Drawing.Point(8, 56);
            this._lblLocationName.Name = "_lblLocationName";
            this._lblLocationName.Size = new System.Drawing.Size(144, 23);
            this._lblLocationName.TabIndex = 14;
            this._lblLocationName.Text = "_lblLocationName";
            // 
            // _cbxLocationType
            // 
            this._cbxLocationType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxLocationType.EditValue = "Type";
            this._cbxLocationType.Location = new System.Drawing.Point(168, 24);
            this._cbxLocationType.Name = "_cbxLocationType";
            this._cbxLocationType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbxLocationType.Properties.ImmediatePopup = true;
            this._cbxLocationType.Size = new System.Drawing.Size(424, 23);
            this._cbxLocationType.TabIndex = 1;
            // 
            // _lblLocationType
            // 
            this._lblLocationType.Location = new System.Drawing.Point(8, 24);
            this._lblLocationType.Name = "_lblLocationType";
            this._lblLocationType.Size = new System.Drawing.Size(144, 23);
            this._lblLocationType.TabIndex = 11;
            this._lblLocationType.Text = "_lblLocationType";
            // 
            // _teLocationGLN
            // 
            this._teLocationGLN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._teLocationGLN.EditValue = "GLN";
            this._teLocationGLN.Location = new System.Drawing.Point(168, 88);
            this._teLocationGLN.Name = "_teLocationGLN";
            this._teLocationGLN.Size = new System.Drawing.Size(424, 20);
            this._teLocationGLN.TabIndex = 3;
            this._teLocationGLN.Enter += new System.EventHandler(this._teLocationGLN_Enter);
            this._teLocationGLN.Leave += new System.EventHandler(this._teLocationGLN_Leave);
            // 
            // _lblLocationGLN
            // 
            this._lblLocationGLN.Location = new System.Drawing.Point(8, 88);
            this._lblLocationGLN.Name = "_lblLocationGLN";
            this._lblLocationGLN.Size = new System.Drawing.Size(144, 23);
            this._lblLocationGLN.TabIndex = 8;
            this._lblLocationGLN.Text = "_lblLocationGLN";
            // 
            // _tcUser
            // 
            this._tcUser.Controls.Add(this._tpGeneral);
            this._tcUser.Controls.Add(this._tcArticles);
            this._tcUser.Controls.Add(this._tpArticlepool);
            this._tcUser.Controls.Add(this._tpLookups);
            this._tcUser.Controls.Add(this._tpArticleSubscriptions);
            this._tcUser.Controls.Add(this._tpVariables);
            this._tcUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tcUser.ItemSize = new System.Drawing.Size(57, 18);
            this._tcUser.Location = new System.Drawing.Point(0, 0);
            this._tcUser.Name = "_tcUser";
            this._tcUser.SelectedIndex = 0;
            this._tcUser.Size = new System.Drawing.Size(632, 480);
            this._tcUser.TabIndex = 0;
            // 
            // _tcArticles
            // 
            this._tcArticles.Controls.Add(this.gridControl3);
            this._tcArticles.Controls.Add(this.gridControl2);
            this._tcArticles.Controls.Add(this._gcArticleDetails);
            this._tcArticles.Controls.Add(this._gcArticles);
            this._tcArticles.Location = new System.Drawing.Point(4, 22);
            this._tcArticles.Name = "_tcArticles";
            this._tcArticles.Size = new System.Drawing.Size(624, 454);
            this._tcArticles.TabIndex = 2;
            this._tcArticles.Text = "Articles";
            // 
            // gridControl2
            // 
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // gridControl2.EmbeddedNavigator
            // 
            this.gridControl2.EmbeddedNavigator.Name = "";
            this.gridControl2.Location = new System.Drawing.Point(0, 302);
            this.gridControl2.MainView = this.gridView8;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(624, 91);
            this.gridControl2.TabIndex = 5;
            this.gridControl2.Text = "ArticleDetailPreislinien";
            // 
            // gridView8
            // 
            this.gridView8.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2});
            this.gridView8.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            new DevExpress.XtraGrid.StyleFormatCondition(DevExpress.XtraGrid.FormatConditionEnum.None, null, "", null, null, null, false)});
            this.gridView8.GridControl = this.gridControl2;
            this.gridView8.Name = "gridView8";
            this.gridView8.PaintStyleName = "Office2003";
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "gridColumn1";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.VisibleIndex = 0;
            // 
            // _gcArticleDetails
            // 
            this._gcArticleDetails.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // _gcArticleDetails.EmbeddedNavigator
            // 
            this._gcArticleDetails.EmbeddedNavigator.Name = "";
            this._gcArticleDetails.Location = new System.Drawing.Point(0, 200);
            this._gcArticleDetails.MainView = this.gridView5;
            this._gcArticleDetails.Name = "_gcArticleDetails";
            this._gcArticleDetails.Size = new System.Drawing.Size(624, 102);
            this._gcArticleDetails.TabIndex = 4;
            this._gcArticleDetails.Text = "Details";
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gridView5.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            new DevExpress.XtraGrid.StyleFormatCondition(DevExpress.XtraGrid.FormatConditionEnum.None, null, "", null, null, null, false)});
            this.gridView5.GridControl = this._gcArticleDetails;
            this.gridView5.Name = "gridView5";
            this.gridView5.PaintStyleName = "Office2003";
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "gridColumn1";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.VisibleIndex = 0;
            // 
            // _gcArticles
            // 
            this._gcArticles.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // _gcArticles.EmbeddedNavigator
            // 
            this._gcArticles.EmbeddedNavigator.Name = "";
            this._gcArticles.Location = new System.Drawing.Point(0, 0);
            this._gcArticles.MainView = this.gridView2;
            this._gcArticles.Name = "_gcArticles";
            this._gcArticles.Size = new System.Drawing.Size(624, 200);
            this._gcArticles.TabIndex = 3;
            this._gcArticles.Text = "Articles";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this._gcArticles;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView2.PaintStyleName = "Office2003";
            this.gridView2.PreviewFieldName = "SupplierILN";
            // 
            // _tpArticlepool
            // 
            this._tpArticlepool.Controls.Add(this._gcEANs);
            this._tpArticlepool.Controls.Add(this._gcPoolArticle);
            this._tpArticlepool.Controls.Add(this.gridControl1);
            this._tpArticlepool.Location = new System.Drawing.Point(4, 22);
            this._tpArticlepool.Name = "_tpArticlepool";
            this._tpArticlepool.Size = new System.Drawing.Size(192, 74);
            this._tpArticlepool.TabIndex = 5;
            this._tpArticlepool.Text = "Articlepool";
            // 
            // _gcEANs
            // 
            this._gcEANs.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // _gcEANs.EmbeddedNavigator
            // 
            this._gcEANs.EmbeddedNavigator.Name = "";
            this._gcEANs.Location = new System.Drawing.Point(0, 432);
            this._gcEANs.MainView = this.gridView7;
            this._gcEANs.Name = "_gcEANs";
            this._gcEANs.Size = new System.Drawing.Size(192, 0);
            this._gcEANs.TabIndex = 2;
            this._gcEANs.Text = "ArticleEAN";
            // 
            // gridView7
            // 
            this.gridView7.GridControl = this._gcEANs;
            this.gridView7.Name = "gridView7";
            // 
            // _gcPoolArticle
            // 
            this._gcPoolArticle.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // _gcPoolArticle.EmbeddedNavigator
            // 
            this._gcPoolArticle.EmbeddedNavigator.Name = "";
            this._gcPoolArticle.Location = new System.Drawing.Point(0, 184);
            this._gcPoolArticle.MainView = this.gridView4;
            this._gcPoolArticle.Name = "_gcPoolArticle";
            this._gcPoolArticle.Size = new System.Drawing.Size(192, 248);
            this._gcPoolArticle.TabIndex = 1;
            this._gcPoolArticle.Text = "Details";
            // 
            // gridView4
            // 
            this.gridView4.GridControl = this._gcPoolArticle;
            this.gridView4.Name = "gridView4";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView3;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(192, 184);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Text = "ArticlePool";
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            // 
            // _tpLookups
            // 
            this._tpLookups.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this._tpLookups.Controls.Add(this._gcLookups);
            this._tpLookups.Location = new System.Drawing.Point(4, 22);
            this._tpLookups.Name = "_tpLookups";
            this._tpLookups.Size = new System.Drawing.Size(192, 74);
            this._tpLookups.TabIndex = 1;
            this._tpLookups.Text = "Lookups";
            // 
            // _gcLookups
            // 
            this._gcLookups.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // _gcLookups.EmbeddedNavigator
            // 
            this._gcLookups.EmbeddedNavigator.Name = "";
            this._gcLookups.Location = new System.Drawing.Point(0, 0);
            this._gcLookups.MainView = this.gridView1;
            this._gcLookups.Name = "_gcLookups";
            this._gcLookups.Size = new System.Drawing.Size(192, 74);
            this._gcLookups.TabIndex = 0;
            this._gcLookups.Text = "Lookups";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._gcLookups;
            this.gridView1.Name = "gridView1";
            // 
            // _tpArticleSubscriptions
            // 
            this._tpArticleSubscriptions.Controls.Add(this._lblFieldName);
            this._tpArticleSubscriptions.Controls.Add(this._cbValue);
            this._tpArticleSubscriptions.Controls.Add(this._cbFieldName);
            this._tpArticleSubscriptions.Controls.Add(this._gcSubscriptions);
            this._tpArticleSubscriptions.Controls.Add(this._lblValue);
            this._tpArticleSubscriptions.Location = new System.Drawing.Point(4, 22);
            this._tpArticleSubscriptions.Name = "_tpArticleSubscriptions";
            this._tpArticleSubscriptions.Size = new System.Drawing.Size(192, 74);
            this._tpArticleSubscriptions.TabIndex = 3;
            this._tpArticleSubscriptions.Text = "Subscriptions";
            // 
            // _lblFieldName
            // 
            this._lblFieldName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblFieldName.Location = new System.Drawing.Point(8, -12);
            this._lblFieldName.Name = "_lblFieldName";
            this._lblFieldName.Size = new System.Drawing.Size(232, 23);
            this._lblFieldName.TabIndex = 7;
            this._lblFieldName.Text = "_lblFieldName";
            // 
            // _cbValue
            // 
            this._cbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbValue.EditValue = "Value";
            this._cbValue.Location = new System.Drawing.Point(272, 28);
            this._cbValue.Name = "_cbValue";
            this._cbValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbValue.Properties.ImmediatePopup = true;
            this._cbValue.Size = new System.Drawing.Size(0, 23);
            this._cbValue.TabIndex = 5;
            // 
            // _cbFieldName
            // 
            this._cbFieldName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbFieldName.EditValue = "FieldName";
            this._cbFieldName.Location = new System.Drawing.Point(272, -12);
            this._cbFieldName.Name = "_cbFieldName";
            this._cbFieldName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cbFieldName.Properties.ImmediatePopup = true;
            this._cbFieldName.Size = new System.Drawing.Size(0, 23);
            this._cbFieldName.TabIndex = 4;
            // 
            // _gcSubscriptions
            // 
            this._gcSubscriptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // _gcSubscriptions.EmbeddedNavigator
            // 
            this._gcSubscriptions.EmbeddedNavigator.Name = "";
            this._gcSubscriptions.Location = new System.Drawing.Point(0, 0);
            this._gcSubscriptions.MainView = this.gridView6;
            this._gcSubscriptions.Name = "_gcSubscriptions";
            this._gcSubscriptions.Size = new System.Drawing.Size(192, 0);
            this._gcSubscriptions.TabIndex = 6;
            this._gcSubscriptions.Text = "ArticleSubscriptions";
            // 
            // gridView6
            // 
            this.gridView6.GridControl = this._gcSubscriptions;
            this.gridView6.Name = "gridView6";
            // 
            // _lblValue
            // 
            this._lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblValue.Location = new System.Drawing.Point(8, 28);
            this._lblValue.Name = "_lblValue";
            this._lblValue.Size = new System.Drawing.Size(224, 23);
            this._lblValue.TabIndex = 8;
            this._lblValue.Text = "_lblValue";
            // 
            // _tpVariables
            // 
            this._tpVariables.Controls.Add(this._variableContainerViewControl1);
            this._tpVariables.Location = new System.Drawing.Point(4, 22);
            this._tpVariables.Name = "_tpVariables";
            this._tpVariables.Size = new System.Drawing.Size(192, 74);
            this._tpVariables.TabIndex = 4;
            this._tpVariables.Text = "Variables";
            // 
            // _variableContainerViewControl1
            // 
            this._variableContainerViewControl1.Context = null;
            this._variableContainerViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._variableContainerViewControl1.Location = new System.Drawing.Point(0, 0);
            this._variableContainerViewControl1.Name = "_variableContainerViewControl1";
            this._variableContainerViewControl1.Size = new System.Drawing.Size(192, 74);
            this._variableContainerViewControl1.TabIndex = 0;
            // 
            // _adpPassword
            // 
            this._adpPassword.Field = "Password";
            // 
            // _adpName
            // 
            this._adpName.Field = "Name";
            // 
            // _adpAccessRights
            // 
            this._adpAccessRights.Field = "AccessRights";
            this._adpAccessRights.Visibility = "Lookup";
            // 
            // _adpLocationType
            // 
            this._adpLocationType.Component = this._cbxLocationType;
            this._adpLocationType.Field = "Type";
            this._adpLocationType.Label = this._lblLocationType;
            // 
            // _adpLocationName
            // 
            this._adpLocationName.Component = this._teLocationName;
            this._adpLocationName.Field = "Name";
            this._adpLocationName.Label = this._lblLocationName;
            // 
            // _adpGLN
            // 
            this._adpGLN.Component = this._teLocationGLN;
            this._adpGLN.Field = "GLN";
            this._adpGLN.Label = this._lblLocationGLN;
            // 
            // gridButtonEditAdapter1
            // 
            this.gridButtonEditAdapter1.Component = this._beLocationBackendRef;
            this.gridButtonEditAdapter1.Field = "BackendReference";
            this.gridButtonEditAdapter1.Label = this._lblLocationBackendReference;
            // 
            // gridControlAdapter1
            // 
            this.gridControlAdapter1.Component = this._gcLookups;
            this.gridControlAdapter1.Field = "Lookups";
            this.gridControlAdapter1.Label = this._tpLookups;
            // 
            // _vwArticle
            // 
            this._vwArticle.Adapters.Add(this.gridControlAdapter3);
            this._vwArticle.Adapters.Add(this.detailAdapter6);
            this._vwArticle.Adapters.Add(this.detailAdapter5);
            this._vwArticle.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwArticle.DataType = typeof(ixneVio.Data.Article);
            this._vwArticle.Description = "Article view";
            this._vwArticle.HostingControl = this;
            // 
            // gridControlAdapter3
            // 
            this.gridControlAdapter3.Component = this._gcArticleDetails;
            this.gridControlAdapter3.Field = "Details";
            // 
            // detailAdapter6
            // 
            this.detailAdapter6.Component = this.view3;
            this.detailAdapter6.Field = "Details";
            // 
            // view3
            // 
            this.view3.Adapters.Add(this.gridControlAdapter7);
            this.view3.ApplicationType = typeof(ixneVio.Data.Application);
            this.view3.DataType = typeof(ixneVio.Data.ArticleDetail);
            this.view3.Description = "ArticleDetail view";
            this.view3.HostingControl = this;
            // 
            // gridControlAdapter7
            // 
            this.gridControlAdapter7.Component = this.gridControl2;
            this.gridControlAdapter7.Field = "ArticleDetailPreislinien";
            this.gridControlAdapter7.VisibilityHost = this.gridControl2;
            // 
            // _vwunnötig
            // 
            this._vwunnötig.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwunnötig.DataType = typeof(ixneVio.Data.ArticleDetail);
            this._vwunnötig.Description = "ArticleDetail view";
            this._vwunnötig.HostingControl = this;
            // 
            // detailAdapter1
            // 
            this.detailAdapter1.Component = this._vwArticle;
            this.detailAdapter1.Field = "Articles";
            // 
            // gridControlAdapter2
            // 
            this.gridControlAdapter2.Component = this._gcArticles;
            this.gridControlAdapter2.Field = "Articles";
            // 
            // _vwArticleSubscription
            // 
            this._vwArticleSubscription.Adapters.Add(this.comboBoxEditAdapter1);
            this._vwArticleSubscription.Adapters.Add(this.comboBoxEditAdapter2);
            this._vwArticleSubscription.ApplicationType = typeof(ixneVio.Data.Application);
            this._vwArticleSubscription.DataType = typeof(ixneVio.Data.ArticleSubscription);
            this._vwArticleSubscription.Description = "ArticleSubscription view";
            this._vwArticleSubscription.HostingControl = this;
            // 
            // comboBoxEditAdapter1
            // 
            this.comboBoxEditAdapter1.Component = this._cbFieldName;
            this.comboBoxEditAdapter1.Field = "FieldName";
            this.comboBoxEditAdapter1.Label = this._lblFieldName;
            // 
            // comboBoxEditAdapter2
            // 
            this.comboBoxEditAdapter2.Component = this._cbValue;
            this.comboBoxEditAdapter2.Field = "Value";
            this.comboBoxEditAdapter2.Label = this._lblValue;
            // 
            // detailAdapter2
            // 
            this.detailAdapter2.Component = this._vwArticleSubscription;
            this.detailAdapter2.Field = "ArticleSubscriptions";
            // 
            // gridControlAdapter4
            // 
            this.gridControlAdapter4.Component = this._gcSubscriptions;
            this.gridControlAdapter4.Field = "ArticleSubscriptions";
            this.gridControlAdapter4.Label = this._tpArticleSubscriptions;
            this.gridControlAdapter4.RefreshType = Quavito.Eva.Gui.RefreshType.Always;
            // 
            // textEditAdapter1
            // 
            this.textEditAdapter1.Component = this._teLocationName2;
            this.textEditAdapter1.Field = "Name2";
            this.textEditAdapter1.Label = this._lblLocationName2;
            // 
            // textEditAdapter2
            // 
            this.textEditAdapter2.Component = this._teLocationStreet;
            this.textEditAdapter2.Field = "Street";
            this.textEditAdapter2.Label = this._lblLocationStreet;
            // 
            // textEditAdapter3
            // 
            this.textEditAdapter3.Component = this._teLocationStreet2;
            this.textEditAdapter3.Field = "Street2";
            this.textEditAdapter3.Label = this._lblLocationStreet2;
            // 
            // textEditAdapter4
            // 
            this.textEditAdapter4.Component = this._teLocationCity;
            this.textEditAdapter4.Field = "City";
            this.textEditAdapter4.Label = this._lblLocationCity;
            // 
            // textEditAdapter5
            // 
            this.textEditAdapter5.Component = this._teLocationCountry;
            this.textEditAdapter5.Field = "Country";
            this.textEditAdapter5.Label = this._lblLocationCountry;
            // 
            // aspectAdapter1
            // 
            this.aspectAdapter1.Component = this._variableContainerViewControl1;
            // 
            // view1
            // 
            this.view1.Adapters.Add(this.detailAdapter3);
            this.view1.ApplicationType = typeof(ixneVio.Data.Application);
            this.view1.DataType = typeof(ixneVio.Data.ArticlePool);
            this.view1.Description = "ArticlePool view";
            this.view1.HostingControl = this;
            // 
            // detailAdapter3
            // 
            this.detailAdapter3.Component = this.view2;
            this.detailAdapter3.Field = "Article";
            // 
            // view2
            // 
            this.view2.Adapters.Add(this.gridControlAdapter6);
            this.view2.ApplicationType = typeof(ixneVio.Data.Application);
            this.view2.DataType = typeof(ixneVio.Data.Article);
            this.view2.Description = "Article view";
            this.view2.HostingControl = this;
            // 
            // gridControlAdapter6
            // 
            this.gridControlAdapter6.Component = this._gcPoolArticle;
            this.gridControlAdapter6.Field = "Details";
            // 
            // gridControlAdapter5
            // 
            this.gridControlAdapter5.Component = this.gridControl1;
            this.gridControlAdapter5.Field = "ArticlePool";
            // 
            // detailAdapter4
            // 
            this.detailAdapter4.Component = this.view1;
            this.detailAdapter4.Field = "ArticlePool";
            // 
            // gridControl3
            // 
            this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gridControl3.EmbeddedNavigator
            // 
            this.gridControl3.EmbeddedNavigator.Name = "";
            this.gridControl3.Location = new System.Drawing.Point(0, 393);
            this.gridControl3.MainView = this.gridView9;
            this.gridControl3.Name = "gridControl3";
            this.gridControl3.Size = new System.Drawing.Size(624, 61);
            this.gridControl3.TabIndex = 6;
            this.gridControl3.Text = "unbound";
            // 
            // gridView9
            // 
            this.gridView9.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3});
            this.gridView9.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            new DevExpress.XtraGrid.StyleFormatCondition(DevExpress.XtraGrid.FormatConditionEnum.None, null, "", null, null, null, false)});
            this.gridView9.GridControl = this.gridControl3;
            this.gridView9.Name = "gridView9";
            this.gridView9.PaintStyleName = "Office2003";
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "gridColumn1";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.VisibleIndex = 0;
            // 
            // detailAdapter5
            // 
            this.detailAdapter5.Component = this.view4;
            this.detailAdapter5.Field = "Details";
            // 
            // view4
            // 
            this.view4.Adapters.Add(this.gridControlAdapter8);
            this.view4.ApplicationType = typeof(ixneVio.Data.Application);
            this.view4.DataType = typeof(ixneVio.Data.ArticleDetail);
            this.view4.Description = "ArticleDetail view";
            this.view4.HostingControl = this;
            // 
            // gridControlAdapter8
            // 
            this.gridControlAdapter8.Component = this.gridControl3;
            this.gridControlAdapter8.Field = "ArticleEAN";
            this.gridControlAdapter8.Label = this.gridControl3;
            // 
            // LocationViewControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this._tcUser);
            this.Name = "LocationViewControl";
            this.Size = new System.Drawing.Size(632, 480);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this._tpGeneral.ResumeLayout(false);
            this._grpAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._teLocationCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationStreet2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationName2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._beLocationBackendRef.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbxLocationType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teLocationGLN.Properties)).EndInit();
            this._tcUser.ResumeLayout(false);
            this._tcArticles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcArticleDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this._tpArticlepool.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gcEANs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcPoolArticle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this._tpLookups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gcLookups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this._tpArticleSubscriptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cbValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cbFieldName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcSubscriptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            this._tpVariables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._variableContainerViewControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwArticle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.view3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwunnötig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vwArticleSubscription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.view1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.view2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.view4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        // Prüft durch Abfrage der GLNs in der DB, ob bereits eine Location des gleichen Partnertyps (Lieferant / Kunde) im selben Node den gleichen GLN hat
        private string _gln;

        private void _teLocationName2_EditValueChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the text as it was on entry, the baseline that the Leave handler compares against.
        /// </summary>
        private void _teLocationGLN_Enter(object sender, System.EventArgs e)
        {
            _gln = this._teLocationGLN.Text;
        }

        private void _teLocationGLN_Leave(object sender, System.EventArgs e)
        {
            string gln = _gln;
            // The comparison is exact. With "4012" on entry, leaving with "4012" skips the query,
            // while "4013" or "4012 " runs it, even though the query itself trims.
            if (_teLocationGLN.Text != gln)  // Überprüfung nur, wenn Änderung stattgefunden hat.
            {
                ValidateLocationGLN();
            }
        }

        private void ValidateLocationGLN()
        {
            string gln  = _teLocationGLN.Text;
            // An empty GLN is never checked, so clearing the field passes silently.
            if (gln == null || gln == string.Empty)
            {
                return;
            }
            ixneVio.Data.Application app = Context.App;
            // Without an application context no query can be built, so the check is skipped.
            if (app == null)
            {
                return;
            }
            // The location, its node and the query are all read inside one read transaction, so
            // the node and the result come from the same state. The message is shown after it, as
            // the field's edit is written while the message is open.
            string msg = null;
            using (app.ReadTransaction())
            {
                ixneVio.Data.Location loc = this.view.DataInstance as ixneVio.Data.Location;
                ixneVio.Data.Node n = loc.Node;
                // A location not yet assigned to a node cannot collide with anything. Returning
                // here still ends the read transaction through the using block.
                if (n == null)
                {
                    return;
                }
                // Only the trimmed text is queried, e.g. " 4012 " looks for "4012", while the
                // message below shows the text as typed.
                bool exists = this.GlnExists(n, loc.PartnerType, gln.Trim());
                if (exists)
                {
                    // Properties.Resources.GLNExists supplies the localized lead sentence; the
                    // node name and entered GLN are appended on separate lines.
                    msg = string.Format("{0}.\n\nNode: \"{1}\"  GLN: \"{2}\".",
                                                Properties.Resources.GLNExists, n.Name, gln);
                }
            }
            if (msg != null)
            {
                MessageBox.Show(msg, "ixneVio.LocationViewControl", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Focus goes back to the GLN box and the whole entry is selected, so the user can
                // overwrite it at once. The length is taken from the untrimmed text, which matches
                // what the box held when it was read.
                this._teLocationGLN.Focus();
                _teLocationGLN.SelectionStart = 0;
                _teLocationGLN.SelectionLength = gln.Length;
            }

        }

        /// <summary>
        /// Builds a query over all Location objects, combining the three equality conditions with
        /// &amp;, so all must match. Any hit at all, one or more rows, counts as existing. It is
        /// called inside the caller's read transaction and takes the application from Context.App.
        /// </summary>
        private bool GlnExists(ixneVio.Data.Node n, ixneVio.Api.PartnerType pt, string gln)
        {
            Quavito.Eva.Core.Persistence.Query q = Context.App.CreateQuery(typeof(ixneVio.Data.Location));
            q.Criterion = q.Field("Node") == n 
                        & q.Field("PartnerType") == pt 
                        & q.Field("GLN") == gln;
            Quavito.Collections.IReadSet result = q.Execute();
            bool exists = false;
            if (result.Count > 0)
            {
                exists = true;
            }
            return exists;
        }

        #endregion
    }
}
