using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Gui.Menu;
using Quavito.Eva.Gui.KeyService;

using Quavito.Gui.Controls;
using Quavito.Eva.Gui.Utilities;
using Quavito.Eva.Gui.Settings;




namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Represents the abstract base class for adapters of the Eva framework.
	/// </summary>
	public abstract class ControlAdapter : FieldAdapter
	{
        #region Private Declarartions

        #region WIN_API

        // Messages
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_SETFOCUS = 0x0007;
		private const int WM_KEYDOWN = 0x0100;

		// Control to Post Messages to:
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        static extern bool PostMessageWin32(IntPtr hWnd, uint msg, int wParam, int lParam);

		// user32 on Windows; Mono lacks it, so elsewhere a click focuses the control and a Tab key
		// moves the focus on.
		static bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				return PostMessageWin32(hWnd, msg, wParam, lParam);
			}
			Control control = Control.FromHandle(hWnd);
			if (control == null)
			{
				return false;
			}
			if (msg == WM_LBUTTONDOWN)
			{
				control.BeginInvoke(new MethodInvoker(delegate { control.Focus(); }));
			}
			else if (msg == WM_KEYDOWN && wParam == (int)Keys.Tab && control.Parent != null)
			{
				control.BeginInvoke(new MethodInvoker(delegate { control.Parent.SelectNextControl(control, true, true, true, true); }));
			}
			return true;
		}

		#endregion WIN_API

		// Fields
		private InfoBox _infoBox = null;
		private Control _label = null;
		private bool _ignoreStyle = false;

		private bool _tabOnEnter = true;
		private bool _focusing = false;

		#endregion Private Declarartions

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <b>ControlAdapter</b> class.
		/// </summary>
		protected ControlAdapter() : base()
		{
		}

		#endregion Constructors

		#region Public Methods

		#region Overrides

		/// <override />
		protected override void OnEnable()
		{
			base.OnEnable();
			// Set tab stop to true for keyboard navigation
			if (Control != null)
			{
				Control.TabStop = true;
			}
		}

		/// <override />
		protected override void OnDisable()
		{
			// Set tab stop to false for keyboard navigation
			if (Control != null)
			{
				Control.TabStop = false;
			}
			base.OnDisable();
		}
		
		/// <override />
		protected override void OnBindComponent(IComponent target)
		{
			// Only the type is checked here; Control casts Component and assumes this check
			// passed.
			if (!(target is Control ))
			{
				throw new ArgumentException("Component has to be derived from Control.", "target");
			}
		}

		/// <override />
		protected override void OnActivate()
		{
			base.OnActivate();
			// subscribe
			Control.GotFocus += new EventHandler(OnGotFocus);
			Control.LostFocus += new EventHandler(OnLostFocus);
			Control.MouseUp += new MouseEventHandler(OnMouseUp);
			Control.KeyUp += new KeyEventHandler(OnKeyUp);
			// label
			if (_label != null)
			{
				_label.Text = MetaField.Resources.FieldName;
			}
		}

		/// <override />
		protected override void OnDeactivate()
		{
			// unsubscribe
			Control.GotFocus -= new EventHandler(OnGotFocus);
			Control.LostFocus -= new EventHandler(OnLostFocus);
			Control.MouseUp -= new MouseEventHandler(OnMouseUp);
			Control.KeyUp -= new KeyEventHandler(OnKeyUp);
			base.OnDeactivate();
		}

		/// <override />
		protected override void OnRefreshProperties()
		{
			base.OnRefreshProperties();
			if (IsAssigned)
			{
				// A read-only adapter disables the control and picks the disabled colours.
				bool isReadOnly = ReadOnly;
				Color foreColor = StyleController.DefaultForeColor;
				Color backColor = StyleController.DefaultBackColor;
				if (isReadOnly)
				{
					Disable();
					foreColor = StyleController.DisabledForeColor;
					backColor = StyleController.DisabledBackColor;
				}
				else
				{
					Enable();
				}
				// Priority of colours: focus beats error, error beats warning, warning beats the
				// default or disabled colours.
				if (!IgnoreStyleController)
				{
					if (HasErrors)
					{
						foreColor = StyleController.ErrorForeColor;
						backColor = StyleController.ErrorBackColor;
					}
					else if (HasWarnings)
					{
						foreColor = StyleController.WarningForeColor;
						backColor = StyleController.WarningBackColor;
					}

					if (Control.Focused)
					{
						foreColor = StyleController.ActiveForeColor;
						backColor = StyleController.ActiveBackColor;
					}

					Control.ForeColor = foreColor;
					Control.BackColor = backColor;
				}

			}
			else
			{
				Disable();
				if (!IgnoreStyleController)
				{
					Control.ForeColor = StyleController.DisabledForeColor;
					Control.BackColor = StyleController.DisabledBackColor;
				}
			}
		}

		/// <summary>
		/// Determines if the control associated with this adapter can receive input focus.
		/// </summary>
		/// <returns>Boolean value true if control can receive input focus, otherwise false. </returns>
		public override bool CanFocus()
		{
			return IsEnabled && !ReadOnly;
		}

		/// <summary>
		/// Moves focus to the control associated with this adapter..
		/// </summary>
		public override void Focus()
		{
			Focus(Control);	
		}	

		/// <summary>
		/// Makes a given control get the input focus of a Windows form.
		/// </summary>
		/// <param name="control">Control to receive focus.</param>
		protected void Focus(Control control)
		{
			// Set before posting, so the LostFocus that the synthetic click can cause is ignored
			// until GotFocus clears the flag.
			_focusing = !control.Focused;
			// Focus is moved by a posted click rather than by Control.Focus, so the control
			// handles it as a normal mouse press once the queue is pumped.
			PostMessage(control.Handle, WM_LBUTTONDOWN, 0, 0);
			PostMessage(control.Handle, WM_LBUTTONUP, 0, 0);
		}

		#endregion Overrides

		#endregion Public Methods

		#region Events

		/// <summary>
		/// Occurs when a context menu is about to be created.
		/// </summary>
		[Description("Occurs when a context menu is about to be created.")]
		[Category(Constants.CustomCategory)]
		public event CommandCollectionEventHandler CommandCollection;

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets Enter keys tabing behavior.
		/// </summary>
		[Description("Determines if Enter key generates Tab message.")]
		[Category(Constants.BehaviorCategory), DefaultValue(true)]
		[Browsable(true)]
		public bool TabOnEnter
		{
			get
			{
				return _tabOnEnter;
			}
			set
			{
				_tabOnEnter = value;
			}
		}

		/// <summary>
		/// Determines if background &amp; forgound colors will be set according to associated ViewStyleController.
		/// </summary>
		[Description("Determines if background and forgound colors will be set according to associated ViewStyleController.")]
		[Browsable(true)]
		[DefaultValue(false)]
		[Category(Constants.AppearanceCategory)]
		public bool IgnoreStyleController
		{
			get
			{
				return _ignoreStyle;
			}
			set
			{
				_ignoreStyle = value;
			}
		}

		/// <summary>
		/// Gets/sets the control to use as label.
		/// </summary>
		[Category(Constants.AppearanceCategory), DefaultValue(null), Browsable(true), Description("Determines the control to use as label.")]
		public Control Label
		{
			get
			{
				return _label;
			}
			set
			{
				if (IsActivated)
				{
					throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				_label = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="System.Windows.Forms.Control"/>
		/// that is bound to the adapter.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control Control
		{
			get
			{
				return (Control)Component;
			}
		}
		#endregion Properties

		#region Protected Methods

		/// <summary>
		/// Shows the context menu.
		/// </summary>
		/// <param name="commands">The commands.</param>
		/// <param name="context">The context.</param>
		/// <param name="point">The point.</param>
		protected virtual void ShowContextMenu(ICommandCollection commands, ICommandContext context, Point point)
		{
			if (commands == null)
			{
				throw new ArgumentNullException("commands");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			ContextMenu menu = null;
			// The read transaction covers collecting, registering and building the commands; the
			// menu is shown only after it is disposed.
			ITransaction transaction = Application.ReadTransaction();
			try
			{
				RaiseCommandCollection(commands);
				RegisterCommands(commands);
				ContextMenuCreator creator = new ContextMenuCreator();
				menu = creator.Create(commands, context);
			}
			finally
			{
				if (transaction != null)
				{
					transaction.Dispose();
				}
			}
			if (menu != null)
			{
				menu.Show(Control, point);
			}
		}

		/// <summary>
		/// Raises the command collection event.
		/// </summary>
		/// <param name="commands">The commands.</param>
		protected void RaiseCommandCollection(ICommandCollection commands)
		{
			if (commands == null)
			{
				throw new ArgumentNullException("commands");
			}
			foreach (ICommand command in commands)
			{
				CoreCommand coreCommand = command as CoreCommand;
				if (coreCommand != null)
				{
					// Every CoreCommand follows the view's AutoChangeSet before subscribers of
					// CommandCollection see the collection.
					coreCommand.AutoChangeSet = View.AutoChangeSet;
				}
			}
			if (CommandCollection != null)
			{
				CommandCollectionEventArgs e = new CommandCollectionEventArgs(this, commands);
				CommandCollection(this, e);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the control associated with this adapter's content is empty.
		/// </summary>
		protected bool IsEmpty
		{
			get
			{
				// Empty means zero-length text; whitespace counts as content.
				return Control.Text.Length == 0;
			}
		}

		/// <summary>
		/// Handles the GotFocus event of the adapters Control.
		/// </summary>
		/// <param name="sender">The Control that fired the event.</param>
		/// <param name="e">An EventArgs that provides data.</param>
		protected virtual void OnGotFocus(object sender, EventArgs e)
		{
            if (CanHandleMessages)
            {
                RaiseEnter();
                if (IsAssigned)
                {
                    ChangeToActiveColors();
                }
            }
			_focusing = false;
		}

		/// <summary>
		/// Handles the LostFocus event of the adapters Control.
		/// </summary>
		/// <param name="sender">The Control that fired the event.</param>
		/// <param name="e">An EventArgs that provides data.</param>
		protected virtual void OnLostFocus(object sender, EventArgs e)
		{
			// Focus loss caused by Focus(Control) is skipped, so no commit or Leave is raised for
			// it.
			if (!_focusing)
			{
				if (CanHandleMessages)
				{
					if (IsAssigned)
					{
						bool committed = false;
						if (IsUncommitted && !IsCommitting && CommitType == CommitType.OnLostFocus)
						{
							committed = true;
							CommitChange();
						}
						// A commit refreshes the control itself, so colours are restored only when
						// nothing was committed.
						if (!committed)
						{
							// back to original colors
							ChangeToOriginalColors();
						}
					}
					RaiseLeave();
				}
			}
		}

		/// <summary>
		/// Changes the colors of the adapters Control to theise of the associated StyleController.
		/// </summary>
		protected virtual void ChangeToActiveColors()
		{
			if (!IgnoreStyleController)
			{
				Control.ForeColor = StyleController.ActiveForeColor;
				Control.BackColor = StyleController.ActiveBackColor;
			}
		}

		/// <summary>
		/// Changes the colors of the adapters Control to their original colors.
		/// </summary>
		protected virtual void ChangeToOriginalColors()
		{
			if (!IgnoreStyleController)
			{
				using (Application.ReadTransaction())
				{
					OnRefreshProperties();
				}
			}
		}

		/// <summary>
		/// Occurs when a mouse button is released over a control.
		/// </summary>
		protected virtual void OnMouseUp(object sender, MouseEventArgs e)
		{
            if (CanHandleMessages)
			{
				switch (e.Button)
				{
					case MouseButtons.Right:
                        if (Control.Visible)
                        {
                            OnShowContextMenu(new Point(e.X, e.Y));
                        }
						break;
				}
			}
		}

		/// <summary>
		/// Occurs when a key is released.
		/// </summary>
		protected virtual void OnKeyUp(object sender, KeyEventArgs e)
		{
            if (CanHandleMessages)
            {
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        // Shift+Enter does nothing here, so it neither commits nor tabs.
                        if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                        {
                            break;
                        }
                        if (IsUncommitted && CommitType == CommitType.OnEnterKey)
                        {
                            CommitChange();
                        }
                        if (_tabOnEnter)
                        {
                            // Posts a Tab key-down to the control so focus moves to the next
                            // control after the commit.
                            PostMessage(Control.Handle, WM_KEYDOWN, (int)Keys.Tab, 0x000F0001);
                        }
                        break;
                    case Keys.F5:
                        // F5 reloads the value from the data only when an instance is assigned.
                        if (!IsAssigned)
                        {
                            break;
                        }
                        using (ITransaction readTransaction = Application.ReadTransaction())
                        {
                            Refresh();
                        }
                        break;
                }
            }
        }

		/// <summary>
		/// Shows the singular context menu.
		/// </summary>
		protected virtual void OnShowContextMenu(Point point)
		{
		}

		/// <summary>
		/// Is called when a message is added to the collection.
		/// </summary>
		protected override void OnAddedMessage(IMessage message)
		{
			UpdateMessages();
		}

		/// <summary>
		/// Is called when a message is removed from the collection.
		/// </summary>
		protected override void OnRemovedMessage(IMessage message)
		{
			UpdateMessages();
		}
		#endregion Protected Methods

		#region Private Methods

		private void UpdateMessages()
		{
			// Any previous box is closed and disposed first, so at most one box is shown at a
			// time.
			if (_infoBox != null)
			{
				_infoBox.Close();
				_infoBox.Dispose();
				_infoBox = null;
			}
			// Only the most severe kind is shown: errors hide warnings, and warnings hide infos;
			// the texts are joined with "\n".
			if (HasErrors)
			{
				StringBuilder text = new StringBuilder();
				foreach (IMessage message in Messages)
				{
					if (message.MessageType == MessageType.Error)
					{
						if (text.Length > 0)
						{
							text.Append("\n");
						}
						text.Append(message.Text);
					}
				}
				_infoBox = new ControlErrorBox(this);
				_infoBox.Text = text.ToString();
				if (!IgnoreStyleController)
				{
					Control.BackColor = StyleController.ErrorBackColor;
					Control.ForeColor = StyleController.ErrorForeColor;
				}
			}
			else if (HasWarnings)
			{
				StringBuilder text = new StringBuilder();
				foreach (IMessage message in Messages)
				{
					if (message.MessageType == MessageType.Warning)
					{
						if (text.Length > 0)
						{
							text.Append("\n");
						}
						text.Append(message.Text);
					}
				}
				_infoBox = new ControlWarningBox(this);
				_infoBox.Text = text.ToString();
				if (!IgnoreStyleController)
				{
					Control.BackColor = StyleController.WarningBackColor;
					Control.ForeColor = StyleController.WarningForeColor;
				}
			}
			else if (HasInfos)
			{
				StringBuilder text = new StringBuilder();
				foreach (IMessage message in Messages)
				{
					if (message.MessageType == MessageType.Information)
					{
						if (text.Length > 0)
						{
							text.Append("\n");
						}
						text.Append(message.Text);
					}
				}
				_infoBox = new ControlInfoBox(this);
				_infoBox.Text = text.ToString();
			}
			// Infos leave colours at default, so this reset covers both the info case and no
			// messages.
			if (!IgnoreStyleController && (!HasErrors) && (!HasWarnings))
			{
				// full reset
				Control.BackColor = StyleController.DefaultBackColor;
				Control.ForeColor = StyleController.DefaultForeColor;
			}
			RaiseAdapterChanged();
		}
		#endregion Private Methods
	}
}
