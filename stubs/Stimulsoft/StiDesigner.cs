// Stand-in for the Stimulsoft report designer (Stimulsoft.Report.Design). A report designer is a renderer, so
// this is a plain stand-in that lets the code run: it shows the report's name and its dictionary (data
// sources and their columns), redrawn when the dictionary is synchronized, and edits nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design {
	/// <summary>Shows a report's dictionary in a tree.</summary>
	public class StiDesignerControl : UserControl {
		private TreeView _tree = new TreeView();
		private StiReport _report;

		public StiDesignerControl() {
			_tree.Dock = DockStyle.Fill;
			Controls.Add(_tree);
		}

		public StiReport Report {
			get { return _report; }
			set {
				if (_report != null) _report.Dictionary.Synchronized -= OnSynchronized;
				_report = value;
				if (_report != null) _report.Dictionary.Synchronized += OnSynchronized;
				InvokeRefreshDictionary();
			}
		}

		private void OnSynchronized(object sender, EventArgs e) { InvokeRefreshDictionary(); }

		public void InvokeRefreshDictionary() {
			_tree.BeginUpdate();
			_tree.Nodes.Clear();
			if (_report != null) {
				TreeNode root = _tree.Nodes.Add(_report.ReportName ?? "Report");
				foreach (StiDataSource s in _report.DataSources) {
					TreeNode n = root.Nodes.Add(s.Name);
					foreach (string c in s.Columns) n.Nodes.Add(c);
				}
				root.Expand();
			}
			_tree.EndUpdate();
		}
	}

	/// <summary>The designer window of StiReport.Design.</summary>
	public class StiDesigner : Form {
		private StiDesignerControl _control = new StiDesignerControl();

		/// <summary>This designer changes nothing, so it never asks to save either way.</summary>
		public static bool DontAskSaveReport { get; set; }

		public StiDesigner() {
			_control.Dock = DockStyle.Fill;
			Controls.Add(_control);
			ClientSize = new Size(640, 480);
		}

		internal StiReport Report {
			set { _control.Report = value; Text = value.ReportName; }
		}
	}
}
