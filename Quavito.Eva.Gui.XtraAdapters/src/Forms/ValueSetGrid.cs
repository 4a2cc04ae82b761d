/*
 * A borderless form that lists the value set of an IValueSetContext in a grid so the user can pick
 * one entry. A GridControlAdapter binds the grid to a private View whose DataInstance is the
 * context's, and it pulls its rows through GetValueSet. The context's current selection is
 * restored when the form opens, button state follows each selection change, and a double-click
 * closes the form with true. Whether a cell may be edited is decided per edit by the context's
 * AllowEdit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Gui;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using Quavito.Collections;

namespace Quavito.Eva.Gui.XtraAdapters.Forms
{	
	public class ValueSetGrid : ValueSetForm
	{
		private GridControl _grid;
		private GridView _gridView;

		private GridControlAdapter _gridControlAdapter;
		private View _view;
		
		public ValueSetGrid(IValueSetContext context) : base(context)
		{
			// The designer setup runs first because it creates _grid, which is handed to the
			// adapter below.
			InitializeComponent();
			
			_view = new View();			
			_view.DataType = this.ValueSetContext.View.DataType;

			_gridControlAdapter = new GridControlAdapter();
			
			_gridControlAdapter.AllowCreate = false;
			_gridControlAdapter.AllowDelete = false;
			_gridControlAdapter.AutoFocus = false;
			_gridControlAdapter.Component = _grid;
			_gridControlAdapter.Field = this.ValueSetContext.MetaField.Name;
			_gridControlAdapter.Visibility = ((IVisibilityConfiguration)this.ValueSetContext).Visibility;
			_gridControlAdapter.ValueHandler = new ValueHandler(GetValueSet);
			_gridControlAdapter.View = _view;
			_gridControlAdapter.EditingField += new EditEventHandler(OnEditingField);
			_gridControlAdapter.SelectionChanged += new SelectionEventHandler(OnSelectionChanged);

			// The view is activated and given its data instance only after the adapter is fully
			// wired, so its handlers are attached before any data arrives.
			_view.Activate();
			_view.DataInstance = ValueSetContext.DataInstance;

			// Restores the context's selection without opening an editor.
			SetCurrentSelection(ValueSetContext.CurrentSelection, false);
			RefreshButtons();
		}
					
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only the private view is disposed here; the grid and its adapter are left to the
				// form's base disposal.
				_view.Dispose();
				_view = null;
			}
			
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			_grid = new DevExpress.XtraGrid.GridControl();
			_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();

			((System.ComponentModel.ISupportInitialize)(_grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_gridView)).BeginInit();
			SuspendLayout();
			// 
			// _grid
			// 
			_grid.Dock = System.Windows.Forms.DockStyle.Fill;
			_grid.EmbeddedNavigator.Name = "";
			_grid.Location = new System.Drawing.Point(0, 0);
			_grid.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			_grid.LookAndFeel.UseDefaultLookAndFeel = false;
			_grid.LookAndFeel.UseWindowsXPTheme = false;
			_grid.MainView = _gridView;
			_grid.Name = "_grid";
			_grid.Size = new System.Drawing.Size(358, 173);
			this._grid.Styles.AddReplace("ColumnFilterButtonActive", new DevExpress.Utils.ViewStyleEx("ColumnFilterButtonActive", "Grid", System.Drawing.SystemColors.Control, System.Drawing.Color.Blue, System.Drawing.SystemColors.ControlLightLight, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			_grid.TabIndex = 0;
			_grid.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			// 
			// _gridView
			// 
			_gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
			_gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
			_gridView.Name = "_gridView";
			_gridView.OptionsBehavior.AllowIncrementalSearch = true;
			_gridView.OptionsMenu.EnableColumnMenu = true;
			_gridView.OptionsMenu.EnableFooterMenu = false;
			_gridView.OptionsMenu.EnableGroupPanelMenu = false;
			_gridView.OptionsView.ShowGroupPanel = false;
			_gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			// 
			// ValueSetGrid
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(358, 173);
			this.Controls.Add(this._grid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "ValueSetGrid";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			this.ResumeLayout(false);
		}
		
		protected virtual object GetValueSet(IFieldAdapter fieldAdapter)
		{
			return ValueSet;
		}
		
		protected override void RefreshData()
		{
			// The adapter reloads inside a read transaction opened on the application.
			using (Application.ReadTransaction())
			{
				_gridControlAdapter.Refresh();
			}
		}

		protected override object GetCurrentSelection()
		{	
			GridHelper helper = new GridHelper();
			
			return helper.GetCurrentSelection(_grid);
		}
		
		protected override void SetCurrentSelection(object value, bool edit)
		{
			// A null value leaves the grid's selection unchanged.
			if (value != null)
			{	
				GridHelper helper = new GridHelper();
				
				helper.SetCurrentSelection(_grid, value);

				if (_gridView != null)
				{
					// With edit true the focused cell's editor is opened right after selecting,
					// e.g. for direct typing.
					if (edit)
					{
						_gridView.ShowEditor();
					}
				}
			}
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			CloseForm(true);
		}
		
		private void OnEditingField(object sender, EditEventArgs e)
		{
			e.CanEdit = this.ValueSetContext.AllowEdit;
		}
		
		private void OnSelectionChanged(object sender, SelectionEventArgs e)
		{
			RefreshButtons();
		}
	}
}
