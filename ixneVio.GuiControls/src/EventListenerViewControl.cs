/*
 * Shows a CoreEventListener, with adapters on the view binding Active, JobDef, Name, User and the
 * read-only LastTimeTriggered and LastChanged fields. When the view raises Assigned, view_Assigned
 * rebuilds the "Listener details" group box. It picks a details control by the listener's system
 * type, falling back to DefaultClassViewControl, and points it at the listener's nested
 * EventListener object. It then gives that control's MainView to the base class.
 */
namespace ixneVio.GuiControls
{
	/// <summary>
	/// Summary description for EventListenerViewControl.
	/// </summary>
	public class EventListenerViewControl : ixneVio.GuiApi.ViewControl
	{
		#region Fields

		#region Private
		private DevExpress.XtraEditors.CheckEdit _chkActive;
		private System.Windows.Forms.Label _lblJobDef;
		private DevExpress.XtraEditors.ButtonEdit _beJobDef;
		private Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter checkEditAdapter1;
		/// <summary>
		/// Binds _beJobDef to JobDef with the "Lookup" visibility setting. The User adapter below
		/// sets no visibility.
		/// </summary>
		private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter1;
		private System.Windows.Forms.Label _lblLastTime;
		private Quavito.Eva.Gui.XtraAdapters.DateEditAdapter dateEditAdapter1;
		/// <summary>
		/// Anchored on all four sides. It holds only the details control that view_Assigned
		/// inserts.
		/// </summary>
		private System.Windows.Forms.GroupBox _listenerBox;
		private System.Windows.Forms.Label _lblName;
		private DevExpress.XtraEditors.TextEdit _teName;
		private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter1;
	private System.Windows.Forms.Label _lblUser;
	private DevExpress.XtraEditors.ButtonEdit _beUser;
	private Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter gridButtonEditAdapter2;
	private DevExpress.XtraEditors.TextEdit _txLastTimeTriggered;
	/// <summary>
	/// Read-only and committing on DataChanged, it shows LastTimeTriggered with _lblLastTime as its
	/// caption. textEditAdapter3 does the same for LastChanged.
	/// </summary>
	private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter2;
	private DevExpress.XtraEditors.TextEdit _txLastChanged;
	private System.Windows.Forms.Label _lblLastChanged;
	private Quavito.Eva.Gui.XtraAdapters.TextEditAdapter textEditAdapter3;
		private System.ComponentModel.IContainer components;

		#endregion

		#endregion
		
		#region Construction and Destruction

		public EventListenerViewControl()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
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
			this._chkActive = new DevExpress.XtraEditors.CheckEdit();
			this._beJobDef = new DevExpress.XtraEditors.ButtonEdit();
			this._lblJobDef = new System.Windows.Forms.Label();
			this.checkEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.CheckEditAdapter();
			this.gridButtonEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
			this._lblLastTime = new System.Windows.Forms.Label();
			this.dateEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.DateEditAdapter();
			this._listenerBox = new System.Windows.Forms.GroupBox();
			this._lblName = new System.Windows.Forms.Label();
			this._teName = new DevExpress.XtraEditors.TextEdit();
			this.textEditAdapter1 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
		this._lblUser = new System.Windows.Forms.Label();
		this._beUser = new DevExpress.XtraEditors.ButtonEdit();
		this.gridButtonEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.GridButtonEditAdapter();
		this._txLastTimeTriggered = new DevExpress.XtraEditors.TextEdit();
		this.textEditAdapter2 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
		this._txLastChanged = new DevExpress.XtraEditors.TextEdit();
		this._lblLastChanged = new System.Windows.Forms.Label();
		this.textEditAdapter3 = new Quavito.Eva.Gui.XtraAdapters.TextEditAdapter();
		((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._chkActive.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._beJobDef.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._beUser.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._txLastTimeTriggered.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._txLastChanged.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// view
		// 
		this.view.Adapters.Add(this.checkEditAdapter1);
		this.view.Adapters.Add(this.gridButtonEditAdapter1);
		this.view.Adapters.Add(this.textEditAdapter1);
		this.view.Adapters.Add(this.gridButtonEditAdapter2);
		this.view.Adapters.Add(this.textEditAdapter2);
		this.view.Adapters.Add(this.textEditAdapter3);
		this.view.ApplicationType = typeof(ixneVio.Data.Application);
		this.view.DataType = typeof(ixneVio.Data.CoreEventListener);
		this.view.Description = "EventListener view";
		this.view.Assigned += new Quavito.Eva.Gui.ViewEventHandler(this.view_Assigned);
		// 
		// _chkActive
		// 
		this._chkActive.Location = new System.Drawing.Point(16, 112);
		this._chkActive.Name = "_chkActive";
		this._chkActive.Properties.Caption = "Active";
		this._chkActive.Size = new System.Drawing.Size(156, 19);
		this._chkActive.TabIndex = 0;
		// 
		// _beJobDef
		// 
		this._beJobDef.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this._beJobDef.EditValue = "JobDef";
		this._beJobDef.Location = new System.Drawing.Point(208, 51);
		this._beJobDef.Name = "_beJobDef";
		this._beJobDef.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																									new DevExpress.XtraEditors.Controls.EditorButton()});
		this._beJobDef.Size = new System.Drawing.Size(408, 22);
		this._beJobDef.TabIndex = 1;
		// 
		// _lblJobDef
		// 
		this._lblJobDef.Location = new System.Drawing.Point(24, 50);
		this._lblJobDef.Name = "_lblJobDef";
		this._lblJobDef.Size = new System.Drawing.Size(160, 23);
		this._lblJobDef.TabIndex = 5;
		this._lblJobDef.Text = "label1";
		// 
		// checkEditAdapter1
		// 
		this.checkEditAdapter1.Component = this._chkActive;
		this.checkEditAdapter1.Field = "Active";
		this.checkEditAdapter1.Label = this._chkActive;
		// 
		// gridButtonEditAdapter1
		// 
		this.gridButtonEditAdapter1.Component = this._beJobDef;
		this.gridButtonEditAdapter1.Field = "JobDef";
		this.gridButtonEditAdapter1.Label = this._lblJobDef;
		this.gridButtonEditAdapter1.Visibility = "Lookup";
		// 
		// _lblLastTime
		// 
		this._lblLastTime.Location = new System.Drawing.Point(216, 112);
		this._lblLastTime.Name = "_lblLastTime";
		this._lblLastTime.Size = new System.Drawing.Size(160, 27);
		this._lblLastTime.TabIndex = 7;
		this._lblLastTime.Text = "_lblLastTime";
		// 
		// dateEditAdapter1
		// 
		this.dateEditAdapter1.Field = "LastTime";
		// 
		// _listenerBox
		// 
		this._listenerBox.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this._listenerBox.Location = new System.Drawing.Point(8, 184);
		this._listenerBox.Name = "_listenerBox";
		this._listenerBox.Size = new System.Drawing.Size(616, 288);
		this._listenerBox.TabIndex = 9;
		this._listenerBox.TabStop = false;
		this._listenerBox.Text = "Listener details";
		// 
		// _lblName
		// 
		this._lblName.Location = new System.Drawing.Point(24, 12);
		this._lblName.Name = "_lblName";
		this._lblName.Size = new System.Drawing.Size(160, 23);
		this._lblName.TabIndex = 11;
		this._lblName.Text = "label1";
		// 
		// _teName
		// 
		this._teName.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this._teName.EditValue = "Name";
		this._teName.Location = new System.Drawing.Point(208, 16);
		this._teName.Name = "_teName";
		this._teName.Size = new System.Drawing.Size(408, 22);
		this._teName.TabIndex = 12;
		// 
		// textEditAdapter1
		// 
		this.textEditAdapter1.Component = this._teName;
		this.textEditAdapter1.Field = "Name";
		this.textEditAdapter1.Label = this._lblName;
		// 
		// _lblUser
		// 
		this._lblUser.Location = new System.Drawing.Point(24, 80);
		this._lblUser.Name = "_lblUser";
		this._lblUser.Size = new System.Drawing.Size(160, 23);
		this._lblUser.TabIndex = 14;
		this._lblUser.Text = "_lblUser";
		// 
		// _beUser
		// 
		this._beUser.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this._beUser.EditValue = "User";
		this._beUser.Location = new System.Drawing.Point(208, 80);
		this._beUser.Name = "_beUser";
		this._beUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																										new DevExpress.XtraEditors.Controls.EditorButton()});
		this._beUser.Size = new System.Drawing.Size(408, 22);
		this._beUser.TabIndex = 13;
		// 
		// gridButtonEditAdapter2
		// 
		this.gridButtonEditAdapter2.Component = this._beUser;
		this.gridButtonEditAdapter2.Field = "User";
		this.gridButtonEditAdapter2.Label = this._lblUser;
		// 
		// _txLastTimeTriggered
		// 
		this._txLastTimeTriggered.EditValue = "LastTimeTriggered";
		this._txLastTimeTriggered.Location = new System.Drawing.Point(392, 112);
		this._txLastTimeTriggered.Name = "_txLastTimeTriggered";
		this._txLastTimeTriggered.Size = new System.Drawing.Size(224, 22);
		this._txLastTimeTriggered.TabIndex = 15;
		// 
		// textEditAdapter2
		// 
		this.textEditAdapter2.CommitType = Quavito.Eva.Gui.CommitType.DataChanged;
		this.textEditAdapter2.Component = this._txLastTimeTriggered;
		this.textEditAdapter2.Field = "LastTimeTriggered";
		this.textEditAdapter2.Label = this._lblLastTime;
		this.textEditAdapter2.ReadOnly = true;
		// 
		// _txLastChanged
		// 
		this._txLastChanged.EditValue = "LastChanged";
		this._txLastChanged.Location = new System.Drawing.Point(392, 144);
		this._txLastChanged.Name = "_txLastChanged";
		this._txLastChanged.Size = new System.Drawing.Size(224, 22);
		this._txLastChanged.TabIndex = 17;
		// 
		// _lblLastChanged
		// 
		this._lblLastChanged.Location = new System.Drawing.Point(216, 144);
		this._lblLastChanged.Name = "_lblLastChanged";
		this._lblLastChanged.Size = new System.Drawing.Size(160, 27);
		this._lblLastChanged.TabIndex = 16;
		this._lblLastChanged.Text = "_lblLastChanged";
		// 
		// textEditAdapter3
		// 
		this.textEditAdapter3.CommitType = Quavito.Eva.Gui.CommitType.DataChanged;
		this.textEditAdapter3.Component = this._txLastChanged;
		this.textEditAdapter3.Field = "LastChanged";
		this.textEditAdapter3.Label = this._lblLastChanged;
		this.textEditAdapter3.ReadOnly = true;
		// 
		// EventListenerViewControl
		// 
		this.Controls.Add(this._txLastChanged);
		this.Controls.Add(this._lblLastChanged);
		this.Controls.Add(this._txLastTimeTriggered);
		this.Controls.Add(this._lblUser);
		this.Controls.Add(this._beUser);
		this.Controls.Add(this._teName);
		this.Controls.Add(this._lblName);
		this.Controls.Add(this._listenerBox);
		this.Controls.Add(this._lblLastTime);
		this.Controls.Add(this._lblJobDef);
		this.Controls.Add(this._beJobDef);
		this.Controls.Add(this._chkActive);
		this.Name = "EventListenerViewControl";
		this.Size = new System.Drawing.Size(632, 480);
		((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._chkActive.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._beJobDef.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._teName.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._beUser.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._txLastTimeTriggered.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._txLastChanged.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

		#region Event Handling

	
		private void view_Assigned(object sender, Quavito.Eva.Gui.ViewEventArgs e)
		{
			// The as cast yields null when no instance is set or the instance is another type.
			ixneVio.Data.CoreEventListener dataInstance = this.DataInstance as ixneVio.Data.CoreEventListener;

			// The box is cleared before the null check, so a details editor left from the previous
			// instance disappears even when the new instance is null.
			_listenerBox.Controls.Clear();
			if(dataInstance==null)
				return;
			// Type.Name has no namespace. A listener type Foo.TimerListener makes the lookup
			// string "ixneVio.GuiControls.TimerListenerViewControl".
			System.Type listenerType = dataInstance.ListenerSystemType;
			// The details editor is found by naming convention: a listener type named X needs a
			// class ixneVio.GuiControls.XViewControl. Renaming either side silently drops to the
			// default editor.
			System.Type viewType = BaseLib.PluginManager.GetTypeByName("ixneVio.GuiControls." + listenerType.Name + "ViewControl");
			if(viewType==null)
				viewType = typeof(DefaultClassViewControl);

			if(viewType!=null)
			{	
				// Built with an empty argument array, so the details control needs a parameterless
				// constructor.
				GuiApi.ViewControl view = BaseLib.PluginManager.CreateInstance(viewType, 
					new object[]{})  as GuiApi.ViewControl;
				_listenerBox.Controls.Add(view);
				view.Context = this.Context;
				view.Dock = System.Windows.Forms.DockStyle.Fill;
				// The child edits the nested EventListener object, not the CoreEventListener this
				// control shows.
				view.DataInstance = dataInstance.EventListener;
				base.AddView(view.MainView);
			}
		} // end of view_Assigned
		

		#endregion Event Handling		
	} // end of EventListenerViewControl
} // end of ixneVio.GuiControls
