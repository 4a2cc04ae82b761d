/*
 * Persists and restores three settings of a GridControl's default grid view: group panel
 * visibility, grouped columns and sorted columns. Writing joins the field names of the grouped and
 * sorted columns with semicolons and stores them, together with the panel flag, in the repository.
 * Reading loads those strings and applies them to the view. While the adapter is activated, the
 * settings are also reapplied whenever the data source changes to a non-null value whose column
 * set differs from the last snapshot.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quavito.Eva.Gui.Settings;

namespace Quavito.Eva.Gui.XtraAdapters.Settings
{
	/// <summary>
	/// Used to manage settings for <see cref="GridControl"/> controls.
	/// </summary>
	public class XtraGridControlAdapter: Quavito.Eva.Gui.Settings.ControlAdapter
	{
		#region Constants ****************************************************

		/// <summary>
		/// Repository keys for the three stored strings.
		/// </summary>
		protected const string GROUPPANEL = "Grouppanel";
		protected const string GROUPING = "Grouping";
		protected const string SORTING = "Sorting";

		#endregion

		#region Private fields ***********************************************

		/// <summary>
		/// Snapshot of the view's columns taken when settings were last applied on a data source
		/// change; null forces a reapply on the next non-null data source.
		/// </summary>
		GridColumnCollection _prevColumns = null;
		private GridControl _control;
		private bool _groupPanel = false;
		private string _grouping = "";
		private string _sorting = "";
		
		#endregion

		#region Ctor *********************************************************
		
		/// <summary>
		/// Initializes a new instance of the <see cref="XtraGridControlAdapter"/> class.
		/// </summary>
		/// <param name="control">Reference to <see cref="GridControl"/>.</param>
		public XtraGridControlAdapter(Control control): base(control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			if (!(control is GridControl))
			{
				throw new ArgumentException("Control must be of type DevExpress.XtraGrid.GridControl", "control");
			}
			_control = (GridControl) control;
		}

		#endregion

		#region Overridden member functions **********************************
		
		/// <summary>
		/// Invoked when the adapter is started.
		/// </summary>
		protected override void OnActivate()
		{
			_control.DataSourceChanged += new EventHandler(OnDataSourceChanged);
		}

		/// <summary>
		/// Invoked when the adapter is stopped.
		/// </summary>
		protected override void OnDeactivate()
		{
			_control.DataSourceChanged -= new EventHandler(OnDataSourceChanged);
		}

		/// <summary>
		/// Reads the settings for the underlying control.
		/// </summary>
		protected override void OnReadSettings()
		{
			//
			// Get settings
			//
			_groupPanel = (Repository.GetString(GROUPPANEL, "False") == "True");
			// Missing keys yield empty strings, which leave grouping and sorting untouched; the
			// panel flag is true only for the exact text "True".
			_grouping = Repository.GetString(GROUPING, "");
			_sorting = Repository.GetString(SORTING, "");

			ApplySettings();
		}

		/// <summary>
		/// Writes the settings for the underlying control.
		/// </summary>
		protected override void OnWriteSettings()
		{
			GridView view = _control.DefaultView as GridView;
			if (view != null)
			{
				_grouping = "";
				_sorting = "";
				
				// Example: grouping by Region, then Year gives "Region;Year", and on reading that
				// order becomes the group index order.
				foreach(GridColumn col in view.GroupedColumns)
				{
					if (_grouping.Length > 0)
					{
						_grouping += ";";
					}
					_grouping += col.FieldName;
				}
				
				foreach(GridColumn col in view.SortedColumns)
				{
						if (_sorting.Length > 0)
							_sorting += ";";
						_sorting += col.FieldName;
				}
				_groupPanel = view.OptionsView.ShowGroupPanel;
				//
				// Store settings
				//
				Repository.Settings[GROUPPANEL] = (_groupPanel) ? "True" : "False";
				Repository.Settings[GROUPING] = _grouping;
				Repository.Settings[SORTING] = _sorting;
			}
		}
		#endregion		

		#region Private and protected member functions ***********************

		/// <summary>
		/// Returns the first column whose FieldName matches exactly, or null when none does.
		/// </summary>
		protected GridColumn GetColumnByFieldName(string fieldName, GridView gridView)
		{
			if(gridView == null)
			{
				throw new ArgumentNullException("gridView");
			}
			GridColumn column = null;
			foreach (GridColumn col in gridView.Columns)
			{
				if (col.FieldName == fieldName)
				{
					column = col;
					break;
				}
			}
			return column;
		}

		protected void ApplySettings()
		{
			GridView view = _control.DefaultView as GridView;
			if (view != null)
			{
				try
				{
					// BeginUpdate and EndUpdate batch the changes into one update; the finally
					// block makes EndUpdate run even if applying throws.
					view.BeginUpdate();

					// Thoroughly apply the grouping
					if (_grouping.Length > 0)
					{
						int index = 0;
						foreach(string fieldName in _grouping.Split(';'))
						{
							GridColumn col = GetColumnByFieldName(fieldName, view);
							if (view.CanGroupColumn(col))
							{
								// Indices count only the columns that can be grouped. Example:
								// "A;X;B", where X cannot be grouped, gives A index 0 and B index
								// 1.
								col.GroupIndex = index++;
							}
						}
					}

					if (_sorting.Length > 0)
					{
						int index = 0;
						foreach(string fieldName in _sorting.Split(';'))
						{
							GridColumn col = GetColumnByFieldName(fieldName, view);
							if (view.CanSortColumn(col))
							{
								// Sort indices follow the same rule, in stored order.
								col.SortIndex = index++;
							}
						}
					}

					view.OptionsView.ShowGroupPanel = _groupPanel;

				}
				finally
				{
					view.EndUpdate();
				}
			}
		}
		#endregion

		#region Event handling ***********************************************
		private void OnDataSourceChanged(object sender, EventArgs e)
		{
			GridView view = _control.DefaultView as GridView;
			if (view != null 
				&& _control.DataSource != null)
			{
				if (_prevColumns == null 
					|| !(_prevColumns.Equals(view.Columns)))
				{
					// Keeps a new collection for the view, to compare against on later data source
					// changes.
					_prevColumns = new GridColumnCollection(view);
					ApplySettings();
				}
			}
			else
			{
				// Unbinding the data source clears the snapshot, so binding again reapplies the
				// settings.
				_prevColumns = null;
			}
		}
		#endregion
	}
}
