/*
 * A view control with a navigation tree on the left and a content panel on the right. The tree is
 * filled by a TreeViewAdapter that reads the "Self" field of a LocationView, and that view is
 * attached to this control's main view through an aspect adapter. When a tree node is selected,
 * the panel's content is replaced by a view control that matches the node's data type, and that
 * control is given the node's value and this control's Context.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ixneVio.GuiApi;
using ixneVio.ClassLib;
using Quavito.Eva.Gui;
using ViewControl = ixneVio.GuiApi.ViewControl;
using Quavito.Eva.Gui.Adapters;
using ixneVio.Data;
using Quavito.Eva.Core;

using ixneVio.BaseLib;

namespace ixneVio.GuiControls.Controls {
    public class LocationBrowserControl : ViewControl {
        #region VisualStuff
        private System.Windows.Forms.TreeView _navTree;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel _controlPanel;
        private Quavito.Eva.Gui.View _locationView;
        private AspectViewAdapter aspectViewAdapter1;
        private TreeViewAdapter treeViewAdapter1;
        private System.ComponentModel.IContainer components;

        #endregion



        #region Constructors/Destructors/Reset
        public LocationBrowserControl() {
            InitializeComponent();
        }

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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._navTree = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._controlPanel = new System.Windows.Forms.Panel();
            this._locationView = new Quavito.Eva.Gui.View(this.components);
            this.treeViewAdapter1 = new Quavito.Eva.Gui.Adapters.TreeViewAdapter();
            this.aspectViewAdapter1 = new Quavito.Eva.Gui.AspectViewAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._locationView)).BeginInit();
            this.SuspendLayout();
            // 
            // _navTree
            // 
            this._navTree.Dock = System.Windows.Forms.DockStyle.Left;
            this._navTree.Location = new System.Drawing.Point(0, 0);
            this._navTree.Name = "_navTree";
            this._navTree.Size = new System.Drawing.Size(144, 408);
            this._navTree.TabIndex = 0;
            this._navTree.Text = "Self";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(144, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 408);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // _controlPanel
            // 
            this._controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlPanel.Location = new System.Drawing.Point(147, 0);
            this._controlPanel.Name = "_controlPanel";
            this._controlPanel.Size = new System.Drawing.Size(405, 408);
            this._controlPanel.TabIndex = 2;
            // 
            // view
            // 
            this.view.Adapters.Add(this.aspectViewAdapter1);
            this.view.ApplicationType = typeof(ixneVio.Data.Application);
            this.view.DataType = typeof(Location);
            this.view.Description = "Location Browser view";
            // 
            // _locationView
            // 
            this._locationView.Adapters.Add(this.treeViewAdapter1);
            this._locationView.ApplicationType = typeof(ixneVio.Data.Application);
            this._locationView.DataType = typeof(LocationView);
            this._locationView.Description = "LocationView view";
            this._locationView.HostingControl = this;
            this._locationView.Enter += new Quavito.Eva.Gui.ViewEventHandler(this._locationView_Enter);
            // 
            // treeViewAdapter1
            // 
            this.treeViewAdapter1.Component = this._navTree;
            this.treeViewAdapter1.Field = "Self";
            this.treeViewAdapter1.NodeSelectionChanged += new Quavito.Eva.Gui.Adapters.NodeSelectionChangedEventHandler(this.treeViewAdapter1_NodeSelectionChanged);
            // 
            // aspectViewAdapter1
            // 
            this.aspectViewAdapter1.Component = this._locationView;
            // 
            // LocationBrowserControl
            // 
            this.Controls.Add(this._controlPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this._navTree);
            this.Name = "LocationBrowserControl";
            this.Size = new System.Drawing.Size(552, 408);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._locationView)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion










        /// <summary>
        /// Empties the panel, creates the control type through PluginManager, docks it to fill,
        /// hands it the selected value and the current Context, and then adds its main view to this
        /// control's views.
        /// </summary>
        void RegisterControl(Type t, object instance) {
            _controlPanel.Controls.Clear();

            ViewControl vc = PluginManager.CreateInstance(t) as ViewControl;

            this._controlPanel.Controls.Add(vc);
            vc.Dock = DockStyle.Fill;

            vc.DataInstance = instance;
            vc.Context = Context;

            AddView(vc.MainView);
        }


        #region Event handler

        #region NodeSelection
        /// <summary>
        /// Location, LookupTable, Partner and CoreListView nodes each map to their own control; a
        /// node of any other type leaves the panel as it was.
        /// </summary>
        void treeViewAdapter1_NodeSelectionChanged(object sender, Quavito.Eva.Gui.Adapters.NodeSelectionChangedEventArgs e) {
            if (e.ValueClass.Type == typeof(Location))
                RegisterControl(typeof(LocationViewControl), e.Value);
            else if ( e.ValueClass.Type == typeof(LookupTable) )
                RegisterControl(typeof(LookupTableEntryGrid), e.Value);
            else if (e.ValueClass.Type == typeof(Partner))
                RegisterControl(typeof(PartnerViewControl), e.Value);
            else if ( e.ValueClass.Type == typeof(ixneVio.Data.CoreListView) )
                RegisterControl(typeof(ixneVio.GuiControls.Controls.CoreListView), e.Value);
        }
        #endregion

        private void _locationView_Enter(object sender, Quavito.Eva.Gui.ViewEventArgs e) {

        }
        #endregion

    }
}
