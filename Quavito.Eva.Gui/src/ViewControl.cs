using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Eva.Gui
{
	using Quavito.Eva.Core;

	/// <summary>Defines the base class a control that provides
	/// data bindings to the controls it manage.</summary>
	[ToolboxItem(false)]
	public class ViewControl : UserControl, ISupportInitialize, IBindingAdapterContainer
	{
		#region Constructor

		/// <summary>Initializes a new instance of the ViewControl class.</summary>
		/// <param name="container">the container of the new instance.</param>
		public ViewControl(IContainer container) : this()
		{
			if(container == null)
			{
				throw new ArgumentNullException("container");
			}
			// Adding to the container lets the container dispose this control together with its
			// other components.
			container.Add(this);
		}

		/// <summary>Initializes a new instance of the ViewControl class.</summary>
		public ViewControl()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>Provides access to controls to the underlying <see cref="View"/>.</summary>
		protected internal View view;

		#region IField implementation

		/// <summary>Type managed to manage by this container.</summary>
		[ReadOnly(true)]
		[Category("Eva Settings")]
		[EditorAttribute("Quavito.Eva.Gui.Design.TypeDropDownTypeEditor, Quavito.Eva.Gui.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
		[Description("Type managed to manage by this container.")]
		[DefaultValue(null)]
		public System.Type DataType
		{
			get
			{
				// The type always comes from the inner view; the setter does nothing, so designer
				// assignments have no effect.
				return view.DataType;
			}
			set
			{
			}
		}

		#endregion

		private BindingAdapterCollection _adapters = new BindingAdapterCollection();

		/// <summary>Grants access to binding adapters of the control.</summary>
		[EditorAttribute("Quavito.Eva.Gui.Design.BindingAdapterCollectionEditor, Quavito.Eva.Gui.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Adapters bound to this container.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Eva Settings")]
		[Browsable(true)]
		public BindingAdapterCollection Adapters
		{
			get
			{
				return _adapters;
			}
		}

		/// <summary>Defines the master of this container.</summary>
		/// <remarks>This depends of view type.
		/// This container is master of itself, if <see cref="View.ViewRole"/>
		/// is set to <see cref="Quavito.Eva.Gui.ViewRole.Master"/>.
		/// If its <see cref="View"/> container is set to a slave role,
		/// the master is retreived from the first <see cref="View"/> container ascendant,
		/// with <see cref="Quavito.Eva.Gui.ViewRole"/> set to <see cref="Quavito.Eva.Gui.ViewRole.Master"/></remarks>
		[ReadOnly(true)]
		[Category("Eva Settings")]
		[Browsable(true)]
		[Description("Defines the master of this container; depends on view relationships.")]
		[DefaultValue(null)]
		public View MasterView
		{
			get
			{
				return view.MasterView;
			}
		}

		/// <summary>Defines the role of this container.</summary>
		/// <remarks>This role depends of the following rules:
		/// - if this control is within another <see cref="View"/>, then this control's
		/// role is the same as the container one.
		/// - otherwise, this role is retreived from the first <see cref="View"/> ascendant.</remarks>
		[ReadOnly(true)]
		[Category("Eva Settings")]
		[Browsable(true)]
		[Description("Defines the role of this container; depends on view relationships.")]
		[DefaultValue(ViewRole.Master)]
		public ViewRole ViewRole
		{
			get
			{
				return view.ViewRole;
			}
		}

		/// <summary>Exposes internal Eva.NET <see cref="View"/>.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public View InternalView
		{
			get
			{
				return view;
			}
		}

		#region ISupportInitialize Members

		/// <summary>This method is called at design-time when the control is being
		/// initialized by a development environment.</summary>
		public virtual void BeginInit()
		{
			// The design-time check keeps the designer from changing the runtime adapter set of
			// the view.
			if(!IsDesignMode)
			{
				// The inner view is only reopened for init when it is already active, and the flag
				// records that EndInit must activate it again.
				if(view.IsActivated)
				{
					((ISupportInitialize)view).BeginInit();
					_sendViewEndInit = true;
				}
				// The adapters are taken out of the view while the designer code reloads them, and
				// EndInit adds the current set back.
				foreach(IBindingAdapter adapter in _adapters)
				{
					view.Adapters.Remove(adapter);
				}
			}
		}

		/// <summary>This method is called at design-time when the control
		/// initialization is complete.</summary>
		public virtual void EndInit()
		{
			if(!IsDesignMode)
			{
				foreach(IBindingAdapter adapter in _adapters)
				{
					view.Adapters.Add(adapter);
				}
				if(_sendViewEndInit)
				{
					// Activation is skipped if something activated the view again between
					// BeginInit and EndInit.
					if(!view.IsActivated)
					{
						view.Activate();
					}
					_sendViewEndInit = false;
				}
			}
		}

		#endregion

		/// <summary>Raise to focus this bound <see cref="View"/>.</summary>
		public void FocusView()
		{
			view.Focus();
		}

		private ViewControllerSynchronizer _synchronizer = null;

		/// <summary>Synchonizes controllers of this <see cref="ViewControl"/> with given one.</summary>
		/// <param name="baseView">view which controller is to be used by this container.</param>
		public void SynchronizeControllers(View baseView)
		{
			// Only one synchronizer is kept; the old one is detached first so two cannot drive the
			// same view.
			if(_synchronizer != null)
			{
				UnsynchronizeControllers();
			}
			_synchronizer = new ViewControllerSynchronizer(baseView, view);
		}

		/// <summary>Raise to detach controller synchronization.</summary>
		public void UnsynchronizeControllers()
		{
			if(_synchronizer != null)
			{
				_synchronizer.Detach();
				_synchronizer = null;
			}
		}

		#region Overrides

		/// <summary>Releases the unmanaged resources used and optionally releases
		/// the managed resources.</summary>
		/// <param name="disposing"><see langword="true"/> to release both managed and
		/// unmanaged resources; <see langword="false"/> to release only unmanaged ones.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Detaches controller synchronization before the components, which include the
				// inner view, are disposed.
				if(_synchronizer != null)
				{
					UnsynchronizeControllers();
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.Container components = null;

		/// <summary>Required method for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.view = new View(components);
			((ISupportInitialize)view).BeginInit();
			view.Description = "<untyped> view";
			view.HostingControl = this;
			// 
			// ViewControl
			// 
			this.Name = "ViewControl";
			this.Size = new System.Drawing.Size(364, 188);
			((ISupportInitialize)view).EndInit();
		}
		#endregion

		#region Implementation
		private bool _sendViewEndInit = false;

		/// <summary>
		/// Returns <value>true</value> if control is in design-time mode.
		/// </summary>
		protected bool IsDesignMode
		{
			get
			{
				// DesignMode stays false until the control is sited, so without a site the
				// LicenseManager usage mode decides instead.
				bool isDesignMode = base.DesignMode;
				if(Site == null)
					isDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
				return isDesignMode;
			}
		}
		#endregion Implementation
	}
}
