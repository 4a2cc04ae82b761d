using System;
using System.ComponentModel;
using Quavito.Eva.Core;
using Quavito.Services.Commands;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Base class of the adapters that show and edit the data of the view's instance:
	/// refreshing, committing through a write transaction, messages and colours.
	/// </summary>
	public abstract class DataAdapter : BindingAdapter, IDataAdapter
	{
		private CommitType _commitType = CommitType.OnLostFocus;
		private RefreshType _refreshType = RefreshType.FieldChange;
		private bool _refreshOnCommit = true;
		private bool _readOnly = false;
		private bool _isEnabled = true;
		private bool _isCommitting = false;
		private bool _isRefreshing = false;
		private bool _isUncommitted = false;
		private bool _isRefreshPending = false;
		private IMessage _commitMessage = null;
		private readonly MessageCollection _messages;
		private string _column = null;
		private Type _cast = null;

		protected DataAdapter()
		{
			_messages = new MessageCollection(this);
		}

		#region Events

		[Category(Constants.CustomCategory), Description("Occurs when the user starts changing the data.")]
		public event DataAdapterEventHandler DataChanging;

		[Category(Constants.CustomCategory), Description("Occurs when the user changed the data.")]
		public event DataAdapterEventHandler DataChanged;

		[Category(Constants.CustomCategory), Description("Occurs when the messages or the state of the adapter changed.")]
		public event EventHandler AdapterChanged;

		#endregion

		#region Properties

		/// <summary>Gets/sets when edits are written to the field.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(CommitType.OnLostFocus), Browsable(true)]
		[Description("Determines when data is committed to assigned field.")]
		public CommitType CommitType
		{
			get { return _commitType; }
			set { _commitType = value; }
		}

		/// <summary>Gets/sets which changes refresh the adapter.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(RefreshType.FieldChange), Browsable(true)]
		[Description("Determines which changes refresh the adapter.")]
		public RefreshType RefreshType
		{
			get { return _refreshType; }
			set
			{
				if (IsActivated)
				{
					throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				_refreshType = value;
			}
		}

		/// <summary>Gets/sets whether the adapter shows the stored value again after a commit.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(true), Browsable(true)]
		[Description("Determines whether the adapter is refreshed after a commit.")]
		public bool RefreshOnCommit
		{
			get { return _refreshOnCommit; }
			set { _refreshOnCommit = value; }
		}

		/// <summary>Gets/sets whether the data may not be edited; a read-only view makes all its adapters read-only.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(false), Browsable(true)]
		[Description("Determines whether the data can be edited.")]
		public bool ReadOnly
		{
			get { return _readOnly || (View != null && View.ReadOnly) || (IsActivated && InternalGetReadOnly()); }
			set { _readOnly = value; }
		}

		/// <summary>Gets/sets the name of the column the designer bound the adapter to; a design-time setting only.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(null), Browsable(true)]
		public string Column
		{
			get { return _column; }
			set { _column = value; }
		}

		/// <summary>Gets/sets the type the designer casts the value to; a design-time setting only.</summary>
		[Category(Constants.BehaviorCategory), DefaultValue(null), Browsable(true)]
		public Type Cast
		{
			get { return _cast; }
			set { _cast = value; }
		}

		/// <summary>Gets the instance whose data is shown: the instance of the view.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object DataInstance
		{
			get { return View == null ? null : View.DataInstance; }
		}

		/// <summary>Gets whether the adapter is active and has an instance to show.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsAssigned
		{
			get { return IsActivated && DataInstance != null; }
		}

		IMetaField IDataAdapter.MetaField
		{
			get
			{
				IFieldAdapter adapter = this as IFieldAdapter;
				return adapter == null ? null : adapter.MetaField;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsCommitting
		{
			get { return _isCommitting; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsRefreshing
		{
			get { return _isRefreshing; }
		}

		/// <summary>Gets whether the control holds an edit not yet written to the field.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsUncommitted
		{
			get { return _isUncommitted; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEnabled
		{
			get { return _isEnabled; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MessageCollection Messages
		{
			get { return _messages; }
		}

		[Browsable(false)]
		public bool HasErrors
		{
			get { return _messages.Contains(MessageType.Error); }
		}

		[Browsable(false)]
		public bool HasWarnings
		{
			get { return _messages.Contains(MessageType.Warning); }
		}

		[Browsable(false)]
		public bool HasInfos
		{
			get { return _messages.Contains(MessageType.Information); }
		}

		/// <summary>Gets the colours of the adapter's control.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewStyleController StyleController
		{
			get { return ViewStyleController.Default; }
		}

		#endregion

		#region Refreshing

		/// <summary>Shows the value of the field again.</summary>
		public void Refresh()
		{
			Refresh(ChangeType.Set, null);
		}

		/// <summary>Shows a change of the field; the edit in progress is dropped.</summary>
		public void Refresh(ChangeType changeType, object value)
		{
			if (!IsActivated || _isRefreshing)
			{
				return;
			}
			// An adapter on a hidden visibility host is refreshed when the host is shown.
			IVisibilityHostee hostee = this as IVisibilityHostee;
			_isRefreshPending = hostee != null && hostee.VisibilityHost != null && !hostee.VisibilityHost.Visible;
			if (_isRefreshPending)
			{
				return;
			}
			_isRefreshing = true;
			try
			{
				_isUncommitted = false;
				RemoveCommitMessage();
				OnRefresh(changeType, value);
				OnRefreshProperties();
			}
			finally
			{
				_isRefreshing = false;
			}
		}

		internal override void InternalRefresh()
		{
			Refresh();
		}

		/// <summary>Does a refresh skipped while the visibility host was hidden.</summary>
		protected void RefreshIfPending()
		{
			if (_isRefreshPending)
			{
				using (Application.ReadTransaction())
				{
					Refresh();
				}
			}
		}

		protected virtual void OnRefresh(ChangeType changeType, object value)
		{
			OnRefresh();
		}

		protected virtual void OnRefresh()
		{
		}

		/// <summary>Updates enabled state and colours.</summary>
		protected virtual void OnRefreshProperties()
		{
		}

		protected virtual bool InternalGetReadOnly()
		{
			return false;
		}

		#endregion

		#region Committing

		/// <summary>
		/// Writes the pending edit to the field in a write transaction, within the application's
		/// change set when the view keeps one. A failure becomes an error message and leaves the
		/// edit pending.
		/// </summary>
		public void CommitChange()
		{
			if (!IsAssigned || _isCommitting)
			{
				return;
			}
			bool committed = false;
			_isCommitting = true;
			try
			{
				View.BeginChangeSet();
				using (ITransaction transaction = Application.WriteTransaction())
				{
					committed = OnCommit();
					if (committed)
					{
						transaction.Commit();
					}
				}
			}
			catch (Exception ex)
			{
				committed = false;
				RemoveCommitMessage();
				_commitMessage = new Message(MessageType.Error, ex.Message);
				_messages.Add(_commitMessage);
				if (!(ex is ValidateException) && !(ex is FormatException))
				{
					View.RaiseUnhandledException(this, ex);
				}
			}
			finally
			{
				_isCommitting = false;
			}
			if (committed)
			{
				_isUncommitted = false;
				RemoveCommitMessage();
				if (_refreshOnCommit)
				{
					using (Application.ReadTransaction())
					{
						Refresh();
					}
				}
				View.RaiseChanged();
			}
		}

		internal override bool InternalCommit()
		{
			if (_isUncommitted)
			{
				CommitChange();
			}
			return !_isUncommitted && !HasErrors;
		}

		/// <summary>Writes the control's value to the field; returns false if nothing was written.</summary>
		protected virtual bool OnCommit()
		{
			return false;
		}

		private void RemoveCommitMessage()
		{
			if (_commitMessage != null)
			{
				IMessage message = _commitMessage;
				_commitMessage = null;
				_messages.Remove(message);
			}
		}

		#endregion

		#region Enabling and focus

		public void Enable()
		{
			if (!_isEnabled)
			{
				_isEnabled = true;
				OnEnable();
			}
		}

		public void Disable()
		{
			if (_isEnabled)
			{
				_isEnabled = false;
				OnDisable();
			}
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		/// <summary>Determines whether the control can receive the focus.</summary>
		public virtual bool CanFocus()
		{
			return false;
		}

		/// <summary>Moves the focus to the control.</summary>
		public virtual void Focus()
		{
		}

		#endregion

		#region Raising

		/// <summary>
		/// Marks the edit as pending and opens the view's change set, as a control may write the
		/// value itself before it is committed; called when the user starts changing the value.
		/// </summary>
		protected void RaiseDataChanging()
		{
			_isUncommitted = true;
			if (IsAssigned)
			{
				View.BeginChangeSet();
			}
			if (DataChanging != null)
			{
				DataChanging(this, new DataAdapterEventArgs(this));
			}
		}

		/// <summary>Reports a changed value; commits it when the commit type asks for it.</summary>
		protected void RaiseDataChanged()
		{
			OnDataChanged();
			if (DataChanged != null)
			{
				DataChanged(this, new DataAdapterEventArgs(this));
			}
			switch (_commitType)
			{
				case CommitType.Immediate:
				case CommitType.Changed:
				case CommitType.DataChanged:
				case CommitType.TextChanged:
				case CommitType.OnChange:
				case CommitType.OnValueChanged:
					if (_isUncommitted && !_isCommitting && !_isRefreshing)
					{
						CommitChange();
					}
					break;
			}
		}

		protected virtual void OnDataChanged()
		{
		}

		/// <summary>Makes this adapter the active adapter of its view.</summary>
		protected void RaiseEnter()
		{
			View.InternalEnter(this);
		}

		protected void RaiseLeave()
		{
			View.InternalLeave(this);
		}

		protected void RaiseAdapterChanged()
		{
			if (AdapterChanged != null)
			{
				AdapterChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Messages and commands

		internal void InternalAddedMessage(IMessage message)
		{
			OnAddedMessage(message);
		}

		internal void InternalRemovedMessage(IMessage message)
		{
			OnRemovedMessage(message);
		}

		protected virtual void OnAddedMessage(IMessage message)
		{
		}

		protected virtual void OnRemovedMessage(IMessage message)
		{
		}

		/// <summary>Follows the commands about to be offered, so the view is refreshed after one ran.</summary>
		protected void RegisterCommands(ICommandCollection commands)
		{
			foreach (ICommand command in commands)
			{
				command.Executed += new CommandExecutedEventHandler(OnCommandExecuted);
			}
		}

		private void OnCommandExecuted(object sender, CommandExecutedEventArgs e)
		{
			((ICommand)sender).Executed -= new CommandExecutedEventHandler(OnCommandExecuted);
			if (!IsActivated)
			{
				return;
			}
			if (!e.Invocation.Successful)
			{
				_messages.Add(MessageType.Error, e.Invocation.Exception.Message);
			}
			using (Application.ReadTransaction())
			{
				View.Refresh();
			}
		}

		#endregion

		protected override void OnDeactivate()
		{
			_isUncommitted = false;
			RemoveCommitMessage();
			base.OnDeactivate();
		}
	}
}
