/*
 * Shows a node's job definitions in a read-only, multi-select grid that an adapter binds to the
 * "Jobs" field, with a toolbar to import, export and run jobs. Import reads each chosen .ejob file
 * into a Job and stores it as a new JobDef on the current node inside a write transaction. Export
 * writes the Job of each selected row into a chosen folder under one read transaction. Run starts
 * the focused row's job in a cloned session, moved to the job's node when that differs from the
 * context's node.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ixneVio.GuiApi;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.Api;
using ixneVio.ClassLib;
using ixneVio.BaseLib;

using Quavito.Eva.Gui;
using ViewControl = ixneVio.GuiApi.ViewControl;
using Quavito.Eva.Gui.Adapters;
using Quavito.Eva.Gui.XtraAdapters;
using Quavito.Eva.Core;
using Quavito.Services.Commands;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraBars;

#endregion

namespace ixneVio.GuiControls
{
    #region JobDefGridControl Class

    public class JobDefGridControl : ViewControl
    {
        private GridControl _grdJobDefs;
        private GridView gridView1;
        private GridControlAdapter _adpJobDefs;
        private BarManager _barMan;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar _toolBar;
        private BarButtonItem biImport;
        private BarButtonItem biExport;
        private ImageList _imlBars;
        private OpenFileDialog _ofdJobs;
        private FolderBrowserDialog _fbdJobs;
        private BarButtonItem biRunJob;
        private System.ComponentModel.IContainer components;

        public JobDefGridControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the container is disposed here; it owns the image list that was created with it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JobDefGridControl));
            this._grdJobDefs = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._adpJobDefs = new Quavito.Eva.Gui.XtraAdapters.GridControlAdapter();
            this._barMan = new DevExpress.XtraBars.BarManager();
            this._toolBar = new DevExpress.XtraBars.Bar();
            this.biImport = new DevExpress.XtraBars.BarButtonItem();
            this.biExport = new DevExpress.XtraBars.BarButtonItem();
            this.biRunJob = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this._imlBars = new System.Windows.Forms.ImageList(this.components);
            this._ofdJobs = new System.Windows.Forms.OpenFileDialog();
            this._fbdJobs = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdJobDefs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._barMan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.Adapters.Add(this._adpJobDefs);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(ixneVio.Data.Node);
            this.view.Description = "Node view";
            // 
            // _grdJobDefs
            // 
            this._grdJobDefs.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // _grdJobDefs.EmbeddedNavigator
            // 
            this._grdJobDefs.EmbeddedNavigator.Name = "";
            this._grdJobDefs.Location = new System.Drawing.Point(0, 26);
            this._grdJobDefs.MainView = this.gridView1;
            this._grdJobDefs.Name = "_grdJobDefs";
            this._grdJobDefs.Size = new System.Drawing.Size(576, 214);
            this._grdJobDefs.TabIndex = 0;
            this._grdJobDefs.Text = "Jobs";
            this._grdJobDefs.DoubleClick += new System.EventHandler(this._grdJobDefs_DoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridView1.GridControl = this._grdJobDefs;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // _adpJobDefs
            // 
            this._adpJobDefs.Component = this._grdJobDefs;
            this._adpJobDefs.EnableDynamicStyles = false;
            this._adpJobDefs.Field = "Jobs";
            this._adpJobDefs.CommandCollection += new Quavito.Eva.Gui.CommandCollectionEventHandler(this._adpJobDefs_CommandCollection);
            // 
            // _barMan
            // 
            this._barMan.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._toolBar});
            this._barMan.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("ToolBar", new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94"))});
            this._barMan.DockControls.Add(this.barDockControlTop);
            this._barMan.DockControls.Add(this.barDockControlBottom);
            this._barMan.DockControls.Add(this.barDockControlLeft);
            this._barMan.DockControls.Add(this.barDockControlRight);
            this._barMan.Form = this;
            this._barMan.Images = this._imlBars;
            this._barMan.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.biImport,
            this.biExport,
            this.biRunJob});
            this._barMan.MaxItemId = 3;
            // 
            // _toolBar
            // 
            this._toolBar.BarName = "ToolBar";
            this._toolBar.DockCol = 0;
            this._toolBar.DockRow = 0;
            this._toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this._toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biImport, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biExport, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biRunJob, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu)});
            this._toolBar.Text = "ToolBar";
            // 
            // biImport
            // 
            this.biImport.Caption = "Import Jobs";
            this.biImport.CategoryGuid = new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94");
            this.biImport.Id = 0;
            this.biImport.ImageIndex = 1;
            this.biImport.Name = "biImport";
            this.biImport.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            this.biImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biImport_ItemClick);
            // 
            // biExport
            // 
            this.biExport.Caption = "Export Jobs";
            this.biExport.CategoryGuid = new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94");
            this.biExport.Id = 1;
            this.biExport.ImageIndex = 1;
            this.biExport.Name = "biExport";
            this.biExport.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            this.biExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biExport_ItemClick);
            // 
            // biRunJob
            // 
            this.biRunJob.Caption = "Run Job";
            this.biRunJob.CategoryGuid = new System.Guid("8589937a-a628-40c7-9492-d77cc392dc94");
            this.biRunJob.Id = 2;
            this.biRunJob.ImageIndex = 2;
            this.biRunJob.Name = "biRunJob";
            this.biRunJob.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRunJob_ItemClick);
            // 
            // _imlBars
            // 
            this._imlBars.ImageSize = new System.Drawing.Size(16, 16);
            this._imlBars.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imlBars.ImageStream")));
            this._imlBars.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _ofdJobs
            // 
            this._ofdJobs.DefaultExt = "ejob";
            this._ofdJobs.Filter = "ixneVio Jobs|*.ejob";
            this._ofdJobs.InitialDirectory = ".";
            this._ofdJobs.Multiselect = true;
            this._ofdJobs.RestoreDirectory = true;
            this._ofdJobs.Title = "Select Jobs to import";
            // 
            // _fbdJobs
            // 
            this._fbdJobs.Description = "Select folder to save selected Jobs to";
            // 
            // JobDefGridControl
            // 
            this.Controls.Add(this._grdJobDefs);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "JobDefGridControl";
            this.Size = new System.Drawing.Size(576, 240);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdJobDefs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._barMan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void _grdJobDefs_DoubleClick(object sender, EventArgs e)
        {

        }
        private void biImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            if( _ofdJobs.ShowDialog() != DialogResult.OK )
                return ;

            foreach( string filename in _ofdJobs.FileNames )
            {
                // Each file gets its own try, so a bad file shows its message and the loop moves
                // on; files imported earlier stay committed.
                try
                {
                    Job job = ( Job ) LazySerializer.Deserialize( filename );
                    // DataInstance is cast to Node with as, so this control assumes it is bound to
                    // a Node; Commit runs only after SaveJob returns.
                    Node node = DataInstance as Node;
                    using( ITransaction t = node.Application.WriteTransaction() )
                    {
                        JobDef def = node.CreateJobDef();
                        def.Job = job;

                        def.SaveJob();

                        t.Commit();
                    }
                }
                catch( Exception x )
                {
                    MessageBox.Show( x.Message );
                }
            }
		}

        private void biRunJob_ItemClick( object sender, ItemClickEventArgs e )
        {
            // With no focused row there is nothing to run.
            if( gridView1.FocusedRowHandle == GridControl.InvalidRowHandle )
                return ;

            JobDef job = gridView1.GetRow( gridView1.FocusedRowHandle ) as JobDef;
            if( job == null )
                return ;
            string jobName = string.Empty;
            string nodeName = null;

            // Name and Node are read inside a read transaction; nodeName stays null when the job
            // belongs to the context's own node, so the session node is left unchanged.
            using( job.Application.ReadTransaction() )
            {
                jobName = job.Name;
                if( job.Node != base.Context.App.Node )
                    nodeName = job.Node.Name;
            }

            // The node switch is applied to the clone returned by CloneSession, not to
            // base.Context.
            GuiControlContext context = base.Context.CloneSession() as GuiControlContext;

            if( nodeName != null )
                context.Session.ChangeSessionNode( nodeName );
            
            context.RunWatchedJob( jobName );
        }

		private void biExport_ItemClick(object sender, ItemClickEventArgs e)
		{
            if( _fbdJobs.ShowDialog() != DialogResult.OK )
                return ;


            GridView view = gridView1;
            // Only selected rows are exported; with none selected this returns after the folder
            // dialog was already shown.
            int[] handles = view.GetSelectedRows();
            if( handles == null || handles.Length == 0 )
                return ;

            // A single try wraps the loop, so the first failing row stops the rest and rows
            // already written remain on disk.
            try
            {
                using( this.view.Application.ReadTransaction() )
                {
                    foreach( int row in handles )
                    {
                        JobDef jobDef = view.GetRow( row ) as JobDef;
                        // For example a job named Nightly and folder C:\out give
                        // C:\out/Nightly.ejob; jobs with the same name map to the same path.
                        string fileName = jobDef.Name + ".ejob";

                        LazySerializer.Serialize( _fbdJobs.SelectedPath + "/" + fileName , jobDef.Job );
                    }
                }
            }
            catch( Exception x )
            {
                MessageBox.Show( x.Message );
            }
        }

        private void _adpJobDefs_CommandCollection(object sender, CommandCollectionEventArgs e)
        {
            // The JobDef meta class is looked up from the adapter's application and handed to the
            // export command.
            IMetaClass jobDefMetaClass = e.Adapter.Application[ typeof( JobDef ) ];
            
            e.Commands.Add( new Commands.ExportJobFromGridCommand( jobDefMetaClass ) );
        }

        /// <summary>
        /// Returns the toolbar so a host can merge it into its own bars.
        /// </summary>
        public override DevExpress.XtraBars.Bar MergeToolBar
        {
            get{ return _toolBar;}
        }
    }

    #endregion
}
