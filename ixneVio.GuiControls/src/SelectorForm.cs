/*
 * Shows a modal list over any enumerable and hands back what the user picked. Select and
 * SelectMulti build the form, run ShowDialog and read the list box before the using block disposes
 * the form. OK, Enter or a double-click on an entry confirms the pick, and Cancel or Escape
 * returns null.
 */
using System.Collections;
using System.Windows.Forms;

namespace ixneVio.GuiControls
{
	/// <summary>
	/// Lets the user pick one or more entries of a list. Select and SelectMulti return the pick,
	/// or null when the dialog is cancelled.
	/// </summary>
	public class SelectorForm : System.Windows.Forms.Form
	{
		private ListBox _lbItems;
		private Button _btnOk;
		private Button _btnCancel;

		public SelectorForm(IEnumerable list, string displayMember, bool multiSelect)
		{
			_lbItems = new ListBox();
			_btnOk = new Button();
			_btnCancel = new Button();
			this.SuspendLayout();
			_lbItems.Dock = DockStyle.Top;
			_lbItems.Height = 240;
			_lbItems.SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
			if (displayMember != null)
				_lbItems.DisplayMember = displayMember;
			foreach (object o in list)
				_lbItems.Items.Add(o);
			// Single mode preselects the first entry, so pressing OK at once returns it; an empty
			// list leaves nothing selected, and Select then returns null even on OK.
			if (!multiSelect && _lbItems.Items.Count > 0)
				_lbItems.SelectedIndex = 0;
			_lbItems.DoubleClick += new System.EventHandler(_lbItems_DoubleClick);
			_btnOk.Text = "OK";
			_btnOk.DialogResult = DialogResult.OK;
			_btnOk.Location = new System.Drawing.Point(216, 248);
			_btnCancel.Text = "Cancel";
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnCancel.Location = new System.Drawing.Point(300, 248);
			this.AcceptButton = _btnOk;
			this.CancelButton = _btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 280);
			this.Controls.AddRange(new Control[] { _lbItems, _btnOk, _btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select";
			this.ResumeLayout(false);
		}

		public static object Select(IEnumerable list)
		{
			return Select(list, null);
		}

		public static object Select(IEnumerable list, string displayMember)
		{
			using (SelectorForm f = new SelectorForm(list, displayMember, false))
			{
				if (f.ShowDialog() != DialogResult.OK)
					return null;
				return f._lbItems.SelectedItem;
			}
		}

		public static object[] SelectMulti(IEnumerable list)
		{
			using (SelectorForm f = new SelectorForm(list, null, true))
			{
				if (f.ShowDialog() != DialogResult.OK)
					return null;
				// The array is sized from the selection, so OK with nothing selected returns an
				// empty array, not null.
				object[] picked = new object[f._lbItems.SelectedItems.Count];
				f._lbItems.SelectedItems.CopyTo(picked, 0);
				return picked;
			}
		}

		private void _lbItems_DoubleClick(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal form, so a double-click acts like OK, but only
			// while an entry is selected.
			if (_lbItems.SelectedItem != null)
				this.DialogResult = DialogResult.OK;
		}
	}
}
