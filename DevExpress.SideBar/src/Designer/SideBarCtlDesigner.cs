/*
 * Design-time support for SideBarCtl. It offers About and Run Designer verbs, lists the control's
 * items and groups with its associated components, and keeps at most one editor form. The editor
 * is created when Run Designer is chosen and shown modally. It is disposed when it closes or when
 * the designer is disposed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;
using DevExpress.SideBar.Objects;
using DevExpress.SideBar.Designer;

namespace DevExpress.SideBar.Designer {
	public class SideBarCtlDesigner: ControlDesigner {
		DesignerVerbCollection verbs;
		frmEditor editor;
		public SideBarCtlDesigner() {
			verbs = new DesignerVerbCollection(new DesignerVerb[] {
				new DesignerVerb("About...", new EventHandler(OnAboutClick)),
				new DesignerVerb("Run Designer", new EventHandler(OnDesignerClick)),
			});
			editor = null;
		}

		protected override void Dispose(bool disposing) {
			if(disposing) Editor = null;
			base.Dispose(disposing);
		}
		/// <summary>
		/// Adds every item and group to the control's own associated components, so designer
		/// operations on the control also reach them.
		/// </summary>
		public override ICollection AssociatedComponents {
			get {
				if(SideBarControl == null) return base.AssociatedComponents;
				ArrayList list = new ArrayList(base.AssociatedComponents);
				foreach(Item item in SideBarControl.Items) 
					list.Add(item);
				foreach(Group group in SideBarControl.Groups)
					list.Add(group);
				return list;
			}
		}
		protected frmEditor Editor {
			get { return editor; }
			// Setting a new editor disposes the previous one, so assigning null both frees the
			// form and forgets it.
			set {
				if(Editor == value) return;
				if(Editor != null) Editor.Dispose();
				editor = value;
			}
		}
		public override DesignerVerbCollection Verbs { get {	return verbs; }}

		private void OnAboutClick(object sender, System.EventArgs e) {
			frmAbout.Show("XtraSideBar", SideBarControl.GetType());		
		}
		protected SideBarCtl SideBarControl { get { return Control as SideBarCtl; } }
		private void OnDesignerClick(object sender, System.EventArgs e) {
			SideBarCtl sb = SideBarControl;
			if(sb == null) return;
			// A form is created only when none exists. editorClosed clears the field, so each run
			// after a close gets a fresh form.
			if(Editor == null) {
				editor = new frmEditor();
				Editor.Closed += new EventHandler(editorClosed);
			}
			Editor.ShowInTaskbar = false;
			Editor.InitControl(sb);
			Editor.ShowDialog();
		}
		protected void editorClosed(object sender, System.EventArgs e) {
			Editor = null;
		}
	}
}
