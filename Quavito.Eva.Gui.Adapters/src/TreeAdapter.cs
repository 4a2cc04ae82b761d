using System.ComponentModel;
using System.Windows.Forms;

using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Services.Commands;

namespace Quavito.Eva.Gui.Adapters {
	/// <summary>
	/// Abstract base class which represents a hierarchy of data instances which are
	/// interlinked by meta relationships.<br/>
	/// Inherit from this class if you want to create a meta relationship specific implementation.
	/// </summary>
	public abstract class TreeAdapter : CollectionAdapter {
		TreeCommandCreationStrategy _commandStrategy;
		IImageManager	_imageManager	= null;
		bool			_showRootReference	= false;
		bool			_autoSelection	= true;

		/// <summary>
		/// Inheritable constructor of abstract default class.
		/// </summary>
		protected TreeAdapter() {
			Visibility		= "Default.TreeNode";
			_commandStrategy = new TreeCommandCreationStrategyAdapter(this);
		}

		#region Adapter Member

		/// <summary>
		/// A new image manager is made on each activation and disposed on deactivation, so the
		/// property is null while inactive.
		/// </summary>
		protected override void OnActivate() {
			base.OnActivate();

			_imageManager = new ImageManager();
		}

		/// <summary>
		/// Deactivating without a prior activation throws, since the manager is then null.
		/// </summary>
		protected override void OnDeactivate() {
			_imageManager.Dispose();
			_imageManager = null;

			base.OnDeactivate();
		}

		#endregion		

		/// <summary>
		/// Determines whether the adapter tries to automatically select nodes as possible. 
		/// </summary>
		[
		Category("Behavior"), Browsable(true), DefaultValue(true),
		Description("Determines whether the adapter tries to automatically select nodes as possible.")
		]
		public bool AutoSelection	{
			get { return _autoSelection; }
			set { _autoSelection = value; }
		}

		/// <summary>
		/// Determines the visibility context of this adapter.
		/// Only elements of the specified context will be shown.
		/// </summary>
		/// <remarks>In general the visibility stage is <see langword="Tree"/>.</remarks>
		[
		Category("Appearance"), Browsable(true), DefaultValue("Default.TreeNode"),
		Description("Determines the visibility context of this adapter. Only elements of the specified context will be shown.")
		]
		public string Visibility { 
			get { return base.Visibility; }
			set { base.Visibility = value; }
		}

		/// <summary>
		/// Determines the visibility of a root reference node.
		/// </summary>
		[
		Category("Appearance"), Browsable(true), DefaultValue(false),
		Description("Determines the visibility of a root reference node.")
		]
		public bool ShowRootReference {
			// At design time or while inactive the setting alone decides; at run time the bound
			// field must also be a reference.
			get {
				bool show = true;

				if (IsActivated && !IsDesignMode)
					show = MetaField.IsReference;

				return _showRootReference ? show : false;
			}
			set { _showRootReference = value; }
		}

		/// <summary>
		/// Hidden from the designer, so a custom strategy must be assigned in code.
		/// </summary>
		[
		Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public TreeCommandCreationStrategy CommandCreationStrategy {
			get { return _commandStrategy; }
			set { _commandStrategy = value; }
		}
		
		#region Events
		
		/// <summary>
		/// Occurs after a new node was selected.
		/// </summary>
		[Category("Behavior"), Description("Occurs after a new node was selected.")]
		public event NodeSelectionChangedEventHandler NodeSelectionChanged;

		/// <summary>
		/// Raises the <see cref="NodeSelectionChanged"/> event.
		/// </summary>
		protected void RaiseNodeSelectionChanged(IMetaClass parentClass, IMetaClass valueClass, object parent, object value) {
			// No event arguments are built when there are no subscribers.
			if (NodeSelectionChanged != null) {
				NodeSelectionChangedEventArgs e = new NodeSelectionChangedEventArgs(parentClass, valueClass, parent, value);

				NodeSelectionChanged(this, e);
			}
		}
		#endregion
		
		#region Properties

		/// <summary>
		/// Contains the <see cref="IImageManager"/> manager instance used by this instance.<br/>
		/// You can exchange the <see cref="IImageManager"/> to bind another manager instance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public IImageManager ImageManager {
			// A manager set while active is replaced on the next activation.
			get { return _imageManager; }
			set { _imageManager = value; }
		}
		#endregion
	}
}
