/*
 * Base for a borderless popup form that edits the set of values held by one relationship field,
 * with a toolbar offering Create, Delete, Cancel and Close. The constructor takes its value set
 * and selection from the context. The Create, Delete and Cancel handlers open a change set when
 * needed and run inside a write transaction. They update the sets of existing and newly created
 * values, then call the virtual RefreshData and RefreshButtons. Subclasses supply the actual view
 * by overriding RefreshData, GetCurrentSelection and SetCurrentSelection. Closing by key or by the
 * Close button is allowed only while every newly created value can be committed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;

using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;
using Quavito.Eva.Gui.XtraAdapters;

namespace Quavito.Eva.Gui.XtraAdapters.Forms
{
    public class ValueSetForm : Form, IApplicationBoundObject
    {
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar _bar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem _create;
        private DevExpress.XtraBars.BarButtonItem _delete;
        private DevExpress.XtraBars.BarButtonItem _cancel;
        private DevExpress.XtraBars.BarButtonItem _close;
        private System.ComponentModel.IContainer components;

        IValueSetContext _context;
        /// <summary>
        /// Values that were present when the form opened; a Delete removes the value from here as
        /// well.
        /// </summary>
        Set _valueSet = new Set();
        /// <summary>
        /// Values created in this form; Cancel deletes all of them, and the Cancel button is
        /// enabled only while this set is non-empty.
        /// </summary>
        Set _newSet = new Set();
        /// <summary>
        /// Starts as the context's selection and is replaced only when the form closes with
        /// setSelection true.
        /// </summary>
        object _selection = null;
        string _visbility = "Default";

        /// <summary>
        /// Protected, so only subclasses create the form; a null context is rejected before any
        /// control is built.
        /// </summary>
        protected ValueSetForm(IValueSetContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            InitializeComponent();

            _context = context;
            _selection = _context.CurrentSelection;
            _visbility = _context.Visibility;
            // The form fills its own Set instance, so removals made here change this set rather
            // than the context's collection.
            _valueSet.Clear();
            _valueSet.InsertRange(_context.ValueSet);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer Definition

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ValueSetGrid));
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this._bar = new DevExpress.XtraBars.Bar();
            this._create = new DevExpress.XtraBars.BarButtonItem();
            this._delete = new DevExpress.XtraBars.BarButtonItem();
            this._cancel = new DevExpress.XtraBars.BarButtonItem();
            this._close = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._bar});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this._create,
            this._delete,
            this._cancel,
            this._close});
            this.barManager1.MaxItemId = 6;
            // 
            // _bar
            // 
            this._bar.BarName = "Controller Actions";
            this._bar.DockCol = 0;
            this._bar.DockRow = 0;
            this._bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this._bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._create),
            new DevExpress.XtraBars.LinkPersistInfo(this._delete),
            new DevExpress.XtraBars.LinkPersistInfo(this._cancel),
            new DevExpress.XtraBars.LinkPersistInfo(this._close)});
            this._bar.OptionsBar.AllowQuickCustomization = false;
            this._bar.OptionsBar.DisableCustomization = true;
            this._bar.OptionsBar.DrawDragBorder = false;
            this._bar.Text = "Controller Actions";
            // 
            // _create
            // 
            this._create.Caption = "Create";
            this._create.Glyph = ((System.Drawing.Image)(resources.GetObject("_create.Glyph")));
            this._create.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("_create.GlyphDisabled")));
            this._create.Id = 0;
            this._create.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this._create.Name = "_create";
            this._create.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCreateClick);
            // 
            // _delete
            // 
            this._delete.Caption = "Delete";
            this._delete.Glyph = ((System.Drawing.Image)(resources.GetObject("_delete.Glyph")));
            this._delete.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("_delete.GlyphDisabled")));
            this._delete.Id = 1;
            this._delete.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this._delete.Name = "_delete";
            this._delete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDeleteClick);
            // 
            // _cancel
            // 
            this._cancel.Caption = "Cancel";
            this._cancel.Glyph = ((System.Drawing.Image)(resources.GetObject("_cancel.Glyph")));
            this._cancel.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("_cancel.GlyphDisabled")));
            this._cancel.Id = 2;
            this._cancel.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this._cancel.Name = "_cancel";
            this._cancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCancelClick);
            // 
            // _close
            // 
            this._close.Caption = "Close";
            this._close.Glyph = ((System.Drawing.Image)(resources.GetObject("_close.Glyph")));
            this._close.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("_close.GlyphDisabled")));
            this._close.Id = 3;
            this._close.Name = "_close";
            this._close.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCloseClick);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // ValueSetForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(358, 173);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ValueSetForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region  IApplicationBoundObject

        /// <summary>
        /// Delegated to the context; hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public Quavito.Eva.Core.Application Application { get { return _context.Application; } }

        #endregion        

        #region Public Interface

        public object Selection { get { return _selection; } }

        /// <summary>
        /// Existing values plus those created here; deleted values were already removed from both
        /// sets, so they do not appear.
        /// </summary>
        public IReadSet ValueSet { get { return _valueSet.Union(_newSet); }}

#endregion

        #region Protected 

        protected IValueSetContext ValueSetContext { get { return _context; } }

        protected IReadSet NewSet { get { return _newSet; } }

        /// <summary>
        /// The selection is read from the subclass view before the form hides, while that view is
        /// still available.
        /// </summary>
        protected void CloseForm(bool setSelection)
        {
            if (setSelection)
            {
                _selection = GetCurrentSelection();
            }

            Hide();
            Close();
        }

        protected virtual void RefreshData()
        {
        }

        protected virtual object GetCurrentSelection() 
        {
            return null; 
        }

        protected virtual void SetCurrentSelection(object value, bool edit) 
        { 
        }

        /// <summary>
        /// Throws when the context forbids creation. It prefers the relationship's own Create on
        /// the data instance and falls back to a plain new instance of the target class only when
        /// the relationship cannot create one.
        /// </summary>
        protected virtual object CreateValue()
        {
            object value = null;

            if (!_context.AllowCreate)
            {
                throw new InvalidOperationException("Create operation not permitted.");
            }

            IMetaField metaField = _context.MetaField;
            object instance = _context.DataInstance;
                
            if (metaField.Relationship.CanCreate(instance))
            {
                value = metaField.Relationship.Create(instance);
            }
            else
            {
                IMetaClass metaClass = metaField.Relationship.TargetClass;
                value = metaClass.CreateInstance();
            }

            return value;
        }

        /// <summary>
        /// forceDelete skips the CanDelete check; Cancel uses it to remove values this form
        /// created. The delete always goes through the relationship's target class.
        /// </summary>
        protected virtual void DeleteValue(object value, bool forceDelete)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!forceDelete && !CanDelete(value))
            {
                throw new InvalidOperationException("Delete operation nit not permitted.");
            }

            IMetaField metaField = _context.MetaField;
            object instance = _context.DataInstance;
                
            IMetaClass metaClass = metaField.Relationship.TargetClass;
            metaClass.DeleteInstance(value);
        }

        /// <summary>
        /// Returns false for null and for a target class with no Delete method; otherwise both the
        /// context and the class must permit the delete.
        /// </summary>
        protected virtual bool CanDelete(object instance)
        {
           bool canDelete = false;

            if (instance != null)
            {
                IMetaField metaField = _context.MetaField;
                IMetaClass metaClass = metaField.Relationship.TargetClass;

                if (metaClass.Methods.GetMethodByType(MethodType.Delete) != null)
                {
                    canDelete = _context.AllowDelete && metaClass.CanDelete(instance);
                }
            }
            return canDelete;
        }
  
        #endregion

        #region Private

        /// <summary>
        /// Begins a change set only when the view asks for automatic ones and none is active, so
        /// repeated actions share a single change set.
        /// </summary>
        void OpenChangeSet()
        {
            if (_context.View.AutoChangeSet && !Application.IsChangeSetActive)
            {
                Application.BeginChangeSet();
            }
        }

        /// <summary>
        /// True when nothing was created here. The class is looked up by each value's runtime type,
        /// and the loop stops at the first value its class refuses to commit.
        /// </summary>
        bool CanClose()
        {
            bool canClose = true;

            if (_newSet != null && _newSet.Count > 0)
            {
                IMetaClass metaClass;

                foreach (object value in _newSet)
                {
                    metaClass = Application[value.GetType()];
                    canClose = metaClass.CanCommit(value);
                    if (!canClose)
                    {
                        break;
                    }
                }
            }

            return canClose;
        }

        protected void RefreshButtons()
        {
            // CanDelete queries metadata and instance state, so the checks run inside a read
            // transaction.
            using (Application.ReadTransaction())
            {
                _delete.Enabled = CanDelete(GetCurrentSelection());
                _create.Enabled = _context.AllowCreate;
                // cancel button is only enabled if new items have been created.
                _cancel.Enabled = _newSet.Count > 0;
            }
        }

        #endregion

        #region  Event Handlers

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before its child controls. No key closes
        /// the form while a new value cannot be committed. Escape closes without a selection, and
        /// plain Enter does nothing.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (CanClose())
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        CloseForm(false);
                        break;
                    case Keys.Enter:
                        // select the highlighted member
                        if (e.Modifiers == Keys.Shift)
                        {
                            CloseForm(true);
                        }
                        break;
                    case Keys.F4:
                        // select the highlighted member
                        CloseForm(true);
                        break;
                }
            }
        }

        private void OnCloseClick(object sender, ItemClickEventArgs e)
        {
            if (CanClose())
            {
                CloseForm(false);
            }
        }

        /// <summary>
        /// The order matters: RefreshData must show the new value before SetCurrentSelection can
        /// select it for editing. If CreateValue throws, the commit is never reached.
        /// RefreshButtons runs after the write transaction because it opens its own read
        /// transaction.
        /// </summary>
        private void OnCreateClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenChangeSet();
            using (ITransaction t = Application.WriteTransaction())
            {
                object o = CreateValue();
                _newSet.Insert(o);
                RefreshData();
                SetCurrentSelection(o, true);
                t.Commit();
            }
            RefreshButtons();
        }

        private void OnDeleteClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        { 
            object o = GetCurrentSelection();
            // With nothing selected, only the buttons are refreshed.
            if (o != null)
            {
                OpenChangeSet();
                using (ITransaction t = Application.WriteTransaction())
                {
                    // Throws before either set is changed when the delete is not permitted.
                    DeleteValue(o, false);
                    // A value lives in exactly one of the two sets depending on where it came
                    // from, so both are checked.
                    if (_newSet.Contains(o))
                    {
                        _newSet.Remove(o);
                    }
                    if (_valueSet.Contains(o))
                    {
                        _valueSet.Remove(o);
                    }
                    RefreshData();
                    t.Commit();
                }
            }
            RefreshButtons();
        }

        /// <summary>
        /// Deletes every value created here, whatever CanDelete says, and then closes without a
        /// selection. CanClose is not consulted because the values it would check are gone. Deletes
        /// done earlier with the Delete button are not undone.
        /// </summary>
        private void OnCancelClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenChangeSet();
            using (ITransaction t = Application.WriteTransaction())
            {
                foreach (object o in _newSet) 
                {
                    DeleteValue(o, true);
                }
                _newSet.Clear();
                t.Commit();
            }
            CloseForm(false);
        }
		
        #endregion
    }
}
