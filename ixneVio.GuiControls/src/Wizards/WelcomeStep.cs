/*
 * Sets up the opening page of a wizard that displays a task. The View is typed to Task, and an
 * adapter binds a text editor to the TaskMessage field, while three plain text boxes start as
 * "unbound". When the step is shown, it picks up the wizard's shared context.
 */
using ixneVio.GuiApi;
using Quavito.Eva.Gui.XtraAdapters;
using System.ComponentModel;
using System.Windows.Forms;

namespace ixneVio.GuiControls.Wizards
{
	public class WelcomeStep : ixneVio.GuiApi.Wizard.ViewWizardExteriourStep
	{
		private System.Windows.Forms.Label lblSourceObj;
		private System.Windows.Forms.Label lblResolveObj;
		private System.Windows.Forms.Label lblInfo;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _teSORef;
		private System.Windows.Forms.TextBox _teRORef;
		private System.Windows.Forms.TextBox _teInfo;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		/// <summary>
		/// Registered with View.Adapters; ties textEdit1 to the TaskMessage field and uses
		/// lblSourceObj as its label.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;

		private GuiContext _context = null;

		public WelcomeStep()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._teSORef = new System.Windows.Forms.TextBox();
			this.lblSourceObj = new System.Windows.Forms.Label();
			this._teRORef = new System.Windows.Forms.TextBox();
			this._teInfo = new System.Windows.Forms.TextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.lblResolveObj = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
			((System.ComponentModel.ISupportInitialize)(this.View)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			this.View.Adapters.Add(this.textEditAdapter1);
			this.View.DataType = typeof(ixneVio.Data.Task);
			this.View.Description = "Task view";
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Text = "The Wizard will guide You thru the steps in oder to solve the problems in this ta" +
				"sk.";
			// 
			// _teSORef
			// 
			this._teSORef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._teSORef.Location = new System.Drawing.Point(40, 120);
			this._teSORef.Name = "_teSORef";
			this._teSORef.Size = new System.Drawing.Size(240, 20);
			this._teSORef.TabIndex = 9;
			this._teSORef.Text = "unbound";
			// 
			// lblSourceObj
			// 
			this.lblSourceObj.Location = new System.Drawing.Point(38, 94);
			this.lblSourceObj.Name = "lblSourceObj";
			this.lblSourceObj.Size = new System.Drawing.Size(128, 18);
			this.lblSourceObj.TabIndex = 4;
			this.lblSourceObj.Text = "SourceObjectReference";
			// 
			// _teRORef
			// 
			this._teRORef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._teRORef.Location = new System.Drawing.Point(40, 176);
			this._teRORef.Name = "_teRORef";
			this._teRORef.Size = new System.Drawing.Size(240, 20);
			this._teRORef.TabIndex = 10;
			this._teRORef.Text = "unbound";
			// 
			// _teInfo
			// 
			this._teInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._teInfo.Location = new System.Drawing.Point(40, 232);
			this._teInfo.Multiline = true;
			this._teInfo.Name = "_teInfo";
			this._teInfo.Size = new System.Drawing.Size(240, 56);
			this._teInfo.TabIndex = 11;
			this._teInfo.Text = "unbound";
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(39, 209);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(32, 15);
			this.lblInfo.TabIndex = 6;
			this.lblInfo.Text = "Info";
			// 
			// lblResolveObj
			// 
			this.lblResolveObj.Location = new System.Drawing.Point(38, 152);
			this.lblResolveObj.Name = "lblResolveObj";
			this.lblResolveObj.Size = new System.Drawing.Size(128, 24);
			this.lblResolveObj.TabIndex = 5;
			this.lblResolveObj.Text = "ResolvObjectReference";
			// 
			// textEdit1
			// 
			this.textEdit1.EditValue = "TaskMessage";
			this.textEdit1.Location = new System.Drawing.Point(48, 64);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Size = new System.Drawing.Size(232, 22);
			this.textEdit1.TabIndex = 12;
			// 
			// textEditAdapter1
			// 
			this.textEditAdapter1.Component = this.textEdit1;
			this.textEditAdapter1.Field = "TaskMessage";
			this.textEditAdapter1.Label = this.lblSourceObj;
			// 
			// WelcomeStep
			// 
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this._teInfo);
			this.Controls.Add(this._teRORef);
			this.Controls.Add(this._teSORef);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.lblResolveObj);
			this.Controls.Add(this.lblSourceObj);
			this.Name = "WelcomeStep";
			this.StepDescription = "The Wizard will guide You thru the steps in oder to solve the problems in this ta" +
				"sk.";
			this.StepTitle = "Welcome to the ixneVio Error-Resolver Wizard.";
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.WelcomeStep_ShowStep);
			this.Controls.SetChildIndex(this.lblSourceObj, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this.lblResolveObj, 0);
			this.Controls.SetChildIndex(this.lblInfo, 0);
			this.Controls.SetChildIndex(this._teSORef, 0);
			this.Controls.SetChildIndex(this._teRORef, 0);
			this.Controls.SetChildIndex(this._teInfo, 0);
			this.Controls.SetChildIndex(this.textEdit1, 0);
			((System.ComponentModel.ISupportInitialize)(this.View)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		private void WelcomeStep_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			// Read on every show, so _context stays null until the step first appears.
			_context = ErrorResolveWizardMain.WizardContext;

		}
	}
}
