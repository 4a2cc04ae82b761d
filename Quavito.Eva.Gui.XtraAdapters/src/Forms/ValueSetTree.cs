/*
 * A borderless form, hidden from the taskbar, that shows a value set in a single DevExpress
 * TreeList docked to fill it. The context goes to the ValueSetForm base, and the designer code
 * builds the layout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;

namespace Quavito.Eva.Gui.XtraAdapters.Forms
{
	public class ValueSetTree : ValueSetForm
	{
		#region Private Fields
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraTreeList.TreeList treeList1;
		#endregion
		#region Constructor
		/// <summary>
		/// The context is handed to the base constructor before the designer code creates the tree
		/// list.
		/// </summary>
		public ValueSetTree(IValueSetContext context) : base(context)
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so this null check is what stops the
			// call here.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeList1 = new DevExpress.XtraTreeList.TreeList();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
			this.SuspendLayout();
			// 
			// treeList1
			// 
			this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeList1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.treeList1.LookAndFeel.UseWindowsXPTheme = false;
			this.treeList1.Location = new System.Drawing.Point(0, 0);
			this.treeList1.Name = "treeList1";
			this.treeList1.Size = new System.Drawing.Size(430, 200);
			this.treeList1.TabIndex = 0;
			// 
			// ValueSetTree
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(430, 200);
			this.Controls.Add(this.treeList1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "ValueSetTree";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
