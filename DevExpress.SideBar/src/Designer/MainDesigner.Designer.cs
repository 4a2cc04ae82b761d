namespace DevExpress.SideBar.Designer { 
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing.Design;
    using Microsoft.Win32;
    using DevExpress.SideBar.Objects;

	[ToolboxItem(false)]
	public class MainDesigner : DevExpress.SideBar.Designer.SideBarFrame {
        private Panel pnlControl;
        private Button btAdd;
        private Button btRemove;
		private MyPropertyGrid pgMain;
		private Splitter splitter1;
        private TabControl tbcMain;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ListBox lbGroups;
        private ListBox lbItems;

        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainDesigner));
            this.pnlControl = new System.Windows.Forms.Panel();
            this.btAdd = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.pgMain = new DevExpress.SideBar.Designer.MyPropertyGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tbcMain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lbGroups = new System.Windows.Forms.ListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lbItems = new System.Windows.Forms.ListBox();
            this.pnlMain.SuspendLayout();
            this.pnlControl.SuspendLayout();
            this.tbcMain.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.tbcMain});
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMain.Location = new System.Drawing.Point(0, 56);
            this.pnlMain.Size = new System.Drawing.Size(128, 220);
            // 
            // pnlControl
            // 
            this.pnlControl.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.btAdd,
                                                                                    this.btRemove});
            this.pnlControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlControl.Location = new System.Drawing.Point(0, 24);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(400, 32);
            this.pnlControl.TabIndex = 0;
            // 
            // btAdd
            // 
            this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAdd.Image = ((System.Drawing.Image)(resources.GetObject("btAdd.Image")));
            this.btAdd.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btAdd.Location = new System.Drawing.Point(0, 4);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(76, 24);
            this.btAdd.TabIndex = 3;
            this.btAdd.Text = "&Add                   ";
            this.btAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btRemove
            // 
            this.btRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRemove.Image = ((System.Drawing.Image)(resources.GetObject("btRemove.Image")));
            this.btRemove.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btRemove.Location = new System.Drawing.Point(80, 4);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(76, 24);
            this.btRemove.TabIndex = 5;
            this.btRemove.Text = "&Remove ";
            this.btRemove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // pgMain
            // 
            this.pgMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgMain.DrawFlat = true;
            this.pgMain.HelpVisible = false;
            this.pgMain.LargeButtons = false;
            this.pgMain.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgMain.Location = new System.Drawing.Point(132, 56);
            this.pgMain.Name = "pgMain";
            this.pgMain.Size = new System.Drawing.Size(268, 220);
            this.pgMain.TabIndex = 2;
            this.pgMain.Text = "pgMain";
            this.pgMain.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pgMain.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pgMain.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgMain_PropertyValueChanged);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(128, 56);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 220);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // tbcMain
            // 
            this.tbcMain.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.tabPage1,
                                                                                  this.tabPage2});
            this.tbcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;
            this.tbcMain.Size = new System.Drawing.Size(128, 220);
            this.tbcMain.TabIndex = 0;
            this.tbcMain.SelectedIndexChanged += new System.EventHandler(this.tbcMain_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.lbGroups});
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(120, 194);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Groups";
            // 
            // lbGroups
            // 
            this.lbGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbGroups.IntegralHeight = false;
            this.lbGroups.Name = "lbGroups";
            this.lbGroups.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbGroups.Size = new System.Drawing.Size(120, 194);
            this.lbGroups.TabIndex = 5;
            this.lbGroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_KeyDown);
            this.lbGroups.SelectedIndexChanged += new System.EventHandler(this.lbGroups_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.lbItems});
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(120, 194);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Items";
            // 
            // lbItems
            // 
            this.lbItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbItems.IntegralHeight = false;
            this.lbItems.Name = "lbItems";
            this.lbItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbItems.Size = new System.Drawing.Size(120, 194);
            this.lbItems.TabIndex = 8;
            this.lbItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_KeyDown);
            this.lbItems.SelectedIndexChanged += new System.EventHandler(this.lbItems_SelectedIndexChanged);
            // 
            // MainDesigner
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.pgMain,
                                                                          this.splitter1,
                                                                          this.pnlMain,
                                                                          this.pnlControl,
                                                                          this.lbCaption});
            this.Name = "MainDesigner";

            this.pnlMain.ResumeLayout(false);
            this.pnlControl.ResumeLayout(false);
            this.tbcMain.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private SideBarCtl SideBarControl { get { return InitInfo.EditingObject as SideBarCtl; } }
		bool listUpdate = false;
		public MainDesigner() : base(0) {
			InitializeComponent();
			pgMain.BringToFront();
			try {
                ((Bitmap)this.btAdd.Image).MakeTransparent();
				((Bitmap)btRemove.Image).MakeTransparent();
			} catch {}
		}
		public override void InitComponent() {
			this.lbCaption.Text = "Groups / Items " + this.lbCaption.Text;
			if(SideBarControl.Site != null) {
				IComponentChangeService cs = ((IServiceProvider)SideBarControl.Site).GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				if(cs != null) {
					cs.ComponentRename += new ComponentRenameEventHandler(cs_Rename);
				}
			}
			FillData();
			ShowSelectedObjectsProperty();
		}
		private void UpdateGroup(Group group) {
			if(group == null) return;
			int index = SideBarControl.Groups.IndexOf(group);
			if(index != -1) {
				listUpdate = true;
				lbGroups.Items[index] = NameByControl(group);
				lbGroups.ClearSelected();
                listUpdate = false;
                lbGroups.SelectedIndex = index;
			}
		}
		private void UpdateItem(Item item) {
			if(item == null) return;
			int index = SideBarControl.Items.IndexOf(item);
			if(index != -1) {
				listUpdate = true;
				lbItems.Items[index] = NameByControl(item);
				lbItems.ClearSelected();
				listUpdate = false;
                lbItems.SelectedIndex = index;
			}
		}
		private void cs_Rename(object sender, ComponentRenameEventArgs e) {
			if(e.Component is Group) UpdateGroup(e.Component as Group);
			if(e.Component is Item) UpdateItem(e.Component as Item);
		}
		private void DeInit() {
			if(SideBarControl == null) return;
			if(SideBarControl.Site != null) {
				IComponentChangeService cs = ((IServiceProvider)SideBarControl.Site).GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				if(cs != null) {
					cs.ComponentRename -= new ComponentRenameEventHandler(cs_Rename);
				}
			}
		}
		protected override void Dispose(bool disposing) {
			if(disposing) DeInit();
			base.Dispose (disposing);
		}
		private void FillData() {
			FillGroups();
			FillItems();
		}
        private ListBox LBox { get { return tbcMain.SelectedIndex == 0 ? lbGroups : lbItems; } }
		private string NameByControl(Component c) {
			if(c.Site != null) return c.Site.Name;
			if(c is Group) return ((Group)c).Caption;
			if(c is Item) return ((Item)c).Caption;
			return "~ItemName";
		}
		private void FillGroups() {
			lbGroups.Items.Clear();
			foreach(Group g in SideBarControl.Groups) {
				lbGroups.Items.Add(NameByControl(g));
			}
			if(lbGroups.Items.Count > 0) lbGroups.SelectedIndex = 0;
		}
		private void FillItems() {
			lbItems.Items.Clear();
			foreach(Item item in SideBarControl.Items) {
				lbItems.Items.Add(NameByControl(item));
			}
			if(lbItems.Items.Count > 0) lbItems.SelectedIndex = 0;
		}
		private object[] SelectedObjects {
			get {
				int count = LBox.SelectedItems.Count;
				object[] obj = new object[count];
				for(int i = 0; i < count; i ++) {
					if(LBox == lbGroups) 
						obj[i] = SideBarControl.Groups[LBox.SelectedIndices[i]];
					else
						obj[i] = SideBarControl.Items[LBox.SelectedIndices[i]];
				}
				return obj;
			}
		}
		private void ShowSelectedObjectsProperty() {
			pgMain.SelectedObjects = SelectedObjects;
			int count = pgMain.SelectedObjects.Length;
			btRemove.Enabled = !(count == 0);
		}

		private void lbGroups_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(listUpdate) return;
			if(LBox == lbGroups) {
				ShowSelectedObjectsProperty();
			}
		}

		private void lbItems_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(listUpdate) return;
			if(LBox == lbItems) {
				ShowSelectedObjectsProperty();
			}
		}

		private void tbcMain_SelectedIndexChanged(object sender, System.EventArgs e) {
			ShowSelectedObjectsProperty();
		}
		private void DoAdd() {
			listUpdate = true;
			if(LBox == lbGroups) {
				int index = SideBarControl.Groups.Add();
				FillGroups();
				SideBarControl.ActiveGroup = SideBarControl.Groups[index];
			} else {
				SideBarControl.Items.Add();
				FillItems();
			}
			LBox.ClearSelected();
			listUpdate = false;
			this.LBox.SelectedIndex = LBox.Items.Count - 1;
		}

		private void btAdd_Click(object sender, System.EventArgs e) {
			DoAdd();
		}
        private void DoRemove() {
            listUpdate = true;
            int LastIndex = LBox.SelectedIndex;
            for(int i = LBox.SelectedIndices.Count - 1; i >= 0; i --) {
                if(LBox == lbGroups) 
                    SideBarControl.Groups[LBox.SelectedIndices[i]].Delete();
                else
                    SideBarControl.Items[LBox.SelectedIndices[i]].Delete();
            }
            if(LBox == lbGroups) FillGroups();
            else FillItems();
            SideBarControl.ActiveGroup = null;
            if(SideBarControl.Groups.Count > 0) SideBarControl.ActiveGroup = SideBarControl.Groups[SideBarControl.Groups.Count - 1];
            LBox.ClearSelected();
            listUpdate = false;
            if(LBox.Items.Count - 1 > LastIndex) 
                LBox.SelectedIndex = LastIndex;
            else
                if(LBox.Items.Count > 0) 
                    LBox.SelectedIndex = LBox.Items.Count - 1;
                else
                    ShowSelectedObjectsProperty();					
        }

		private void btRemove_Click(object sender, System.EventArgs e) {
			DoRemove();
		}

		private void lb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if(e.KeyCode == Keys.Delete)
				if(btRemove.Enabled)
					DoRemove();
			if(e.KeyCode == Keys.Add)
				DoAdd();
		}

		private void pgMain_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e) {
			SideBarControl.InvalidateGroup(null);
		}
 
	}
}
