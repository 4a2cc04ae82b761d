/*
 * Shows the lookup fields as checkable items, each initially checked according to its IsIncluded
 * flag, and writes every check change straight back to that flag on the same field object, so the
 * caller's array reflects the user's choice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Gui.XtraAdapters.Search;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Drawing;

namespace Quavito.Eva.Gui.XtraAdapters.Controls
{
	[ToolboxItem(false)]
	public class QuickSearchPopupControl: UserControl
	{			
		private CheckedListBoxControl _lookupFieldsControl;
		private LookupField[] _lookupFields;

		public QuickSearchPopupControl(LookupField[] fields)
		{
			if (fields == null)
			{
				throw new ArgumentNullException("fields");
			}
			InitializeComponent();
			_lookupFields = fields;
			
			CheckedListBoxItem item;
			foreach (LookupField field in _lookupFields)
			{
				item = new CheckedListBoxItem(field);
				item.CheckState = (field.IsIncluded) ? CheckState.Checked : CheckState.Unchecked;
				_lookupFieldsControl.Items.Add(item);
			}
			_lookupFieldsControl.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(OnItemCheck);
		}
		
		private void InitializeComponent()
		{
			this._lookupFieldsControl = new CheckedListBoxControl();
			((ISupportInitialize)(this._lookupFieldsControl)).BeginInit();
			this.SuspendLayout();
			//
			// _lookupFieldsControl
			//
			this._lookupFieldsControl.CheckOnClick = true;
			this._lookupFieldsControl.DisplayMember = "Name";
			this._lookupFieldsControl.Dock = DockStyle.Fill;
			this._lookupFieldsControl.Location = new Point(0, 0);
			this._lookupFieldsControl.Name = "_lookupFieldsControl";
			this._lookupFieldsControl.Size = new Size(192, 120);
			this._lookupFieldsControl.SortOrder = SortOrder.Ascending;
			this._lookupFieldsControl.TabIndex = 0;			
			//
			// QuickSearchPopupControl
			//			
			this.Controls.Add(this._lookupFieldsControl);
			this.Name = "QuickSearchPopupControl";
			this.Size = new Size(192, 120);
			((ISupportInitialize)(this._lookupFieldsControl)).EndInit();
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// The item's Value is the field object passed to the constructor; Checked sets IsIncluded
		/// to true, and any other state sets it to false.
		/// </summary>
		private void OnItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			CheckedListBoxItem item = _lookupFieldsControl.Items[e.Index];
			LookupField field = (LookupField) item.Value;
			field.IsIncluded = (e.State ==  CheckState.Checked);
		}
	}
}
