/*
 * The base view control for this GUI. It carries the GuiContext, exposes the inherited view as
 * MainView, forwards DataInstance to it, and keeps a collection of views tied to their view
 * controllers. GuiContext.ShowControl sets Context and DataInstance inside a read transaction. It
 * then uses ViewCpation in the container title. Derived controls override the virtual members to
 * supply bars to merge, extra saving and a caption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Eva.Gui.XtraAdapters;

using Quavito.Eva.Gui;

namespace ixneVio.GuiApi
{
	public class ViewControl : Quavito.Eva.Gui.ViewControl
	{
		private Quavito.Eva.Gui.ViewCollection _viewCol;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ixneVio.GuiApi.GuiContext _guiContext;
		public ixneVio.GuiApi.GuiContext Context
		{
			get { return _guiContext;}
			set { _guiContext = value;}
		}
		public ViewControl()
		{
			InitializeComponent();
			_viewCol = new Quavito.Eva.Gui.ViewCollection();
			// The collection has to exist before AddView, which adds the main view to it.
			AddView(view);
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// ViewControl
			// 
			this.Name = "ViewControl";
			((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
		
		public Quavito.Eva.Gui.View MainView
		{
			get {return view;}
		}

		#region DataInstance

		/// <summary>
		/// This is runtime data, so it is hidden from the property grid and not serialized by the
		/// designer.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object DataInstance
		{
			get
			{
				return view.DataInstance;
			}
			set
			{
				view.DataInstance = value;
			}
		}
		
		#endregion
		
		#region Views (ViewCol) 

		public Quavito.Eva.Gui.ViewCollection Views
		{
			get {return _viewCol;}
		}
		
		protected void AddView(Quavito.Eva.Gui.View view)
		{
			_viewCol.Add(view);
			// The view is linked into each of its controllers' ControlledViews unless already
			// present, so a repeated AddView does not add duplicate controller links.
			foreach (ViewController vc in view.ViewControllers)
			{
				if (!vc.ControlledViews.Contains(view)) vc.ControlledViews.Add(view);
			}
		}
		#endregion
		
		/// <summary>
		/// The base class has no bar to merge and returns null. Derived controls override this to
		/// supply one.
		/// </summary>
		public virtual DevExpress.XtraBars.Bar MergeToolBar
		{
			get {return null;}
		}
		public virtual DevExpress.XtraBars.Bar MergeStatusBar
		{
			get {return null;}
		}
		
		public virtual void SaveAdditionalChanges()
		{
		}

		/// <summary>
		/// The caption is the main view's Description. ShowControl displays it as "&lt;caption&gt;
		/// - &lt;AppName&gt;".
		/// </summary>
		public virtual string ViewCpation
		{
			get { return view.Description; }
		}
	}
}
