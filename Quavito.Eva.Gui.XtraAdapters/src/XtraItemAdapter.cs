/*
 * Adapts a meta field to a DevExpress RepositoryItem rather than to a control. Activation captures
 * the field's parser and subscribes to the item's edit-value, enter, leave and parse events, and
 * deactivation removes them. Refresh does nothing, and commit only raises ExternalCommit, so a
 * subscriber must carry the value into the data. Typed strings are parsed through the captured
 * parser, and relationship values are returned as the target class's internal text.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// RepositoryItem Adapter class.
	/// </summary>
	public class XtraItemAdapter : global::Quavito.Eva.Gui.FieldAdapter
	{
		#region Public ExternalCommit Event
		private XtraItemAdapterEventHandler ExternalCommitEvent;
		[
		Category("Data"),
		Description("Occurs when the XtraItemAdapter needs external commit support.")
		]
		public event XtraItemAdapterEventHandler ExternalCommit
		{
			// Synchronized accessors lock the adapter instance while the delegate is combined or
			// removed.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				ExternalCommitEvent += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				ExternalCommitEvent -= value;
			}
		}
		protected void RaiseExternalCommit()
		{
			// When nobody subscribes, no event arguments are created and the commit silently does
			// nothing.
			if (ExternalCommitEvent != null)
			{
				XtraItemAdapterEventArgs xe = new XtraItemAdapterEventArgs(this);
				ExternalCommitEvent(this, xe);
			}
		}
		#endregion
		#region Public IFieldParser Property
		private global::Quavito.Eva.Core.IFieldParser _parser;
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public global::Quavito.Eva.Core.IFieldParser Parser
		{
			get
			{
				return _parser;
			}
			set
			{
				_parser = value;
			}
		}
		#endregion
		#region Protected RepositoryItem Property
		private DevExpress.XtraEditors.Repository.RepositoryItem _item;
		protected virtual DevExpress.XtraEditors.Repository.RepositoryItem Item
		{
			get
			{
				return _item;
			}
			set
			{
				_item = value;
			}
		}
		#endregion
		#region Protected ParseEditValue Method
		/// <summary>
		/// The parse uses the current data instance as context and relies on Parser, which
		/// OnActivate sets from the meta field.
		/// </summary>
		protected virtual object ParseEditValue(FormatType formatType, string value)
		{
			ParserContext parserContext = new ParserContext(DataInstance, formatType);
			return Parser.Parse(parserContext, value);
		}
		#endregion

		#region Public Constructor
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="item">Assigned RepositoryEditor instance.</param>
		public XtraItemAdapter(RepositoryItem item)
		{
			if (item == null) throw new ArgumentNullException("item");
			_item = item;
		}
		#endregion
		#region External Binding Logic
		protected override void OnBindComponent(IComponent target)
		{
			// Rebinding replaces the item, and any component that is not a RepositoryItem is
			// rejected.
			if (target == null) throw new ArgumentNullException("target");
			if (!(target is DevExpress.XtraEditors.Repository.RepositoryItem))
				throw new ArgumentException("Component has to be derived from RepositoryItem.", "target");
			Item = ((DevExpress.XtraEditors.Repository.RepositoryItem)target);
		}
		protected override void OnUnbindComponent()
		{
			Item = null;
		}
		#endregion
		#region External Activation Logic
		protected override void OnActivate()
		{
			base.OnActivate();
			// The parser is captured before subscribing, so the parse handler is attached only for
			// fields that have a parser.
			_parser = MetaField.Parser;
			Item.EditValueChanged += new EventHandler(OnEditValueChanged);
			Item.Enter += new EventHandler(OnGotFocus);
			Item.Leave += new EventHandler(OnLostFocus);
			if (Parser != null ) Item.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(OnParseEditValue);
		}
		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			// Removing a new delegate instance works because delegates with the same target and
			// method compare equal.
			Item.EditValueChanged -= new EventHandler(OnEditValueChanged);
			Item.Enter -= new EventHandler(OnGotFocus);
			Item.Leave -= new EventHandler(OnLostFocus);
			// Parser is tested before being cleared, so this removal mirrors the subscription made
			// in OnActivate.
			if (Parser != null ) Item.ParseEditValue -= new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(OnParseEditValue);
			_parser = null;
		}
		#endregion
		#region External Refresh / Commit Logic
		protected override void OnRefresh()
		{		
		}
		protected override bool OnCommit()
		{
			// Success is reported whether or not any handler was attached.
			RaiseExternalCommit();
			return true;
		}
		#endregion
		#region Event Handlers
		protected void OnEditValueChanged(object sender, EventArgs e)
		{
			// Edits caused by the adapter's own refresh or commit are ignored, which prevents
			// re-entry.
			if (CanHandleMessages && IsAssigned && !IsRefreshing && !IsCommitting)
			{
				RaiseDataChanging();
				// With Immediate commit the value is written between DataChanging and DataChanged.
				// Other commit types only raise the events and leave the change for a later
				// commit, e.g. on leave.
				if (CommitType == CommitType.Immediate) CommitChange();
				RaiseDataChanged();
			}
		}
		private void OnParseEditValue(object sender, ConvertEditValueEventArgs e)
		{
			if (CanHandleMessages && IsAssigned && !ReadOnly)
			{
				if (e.Value is String)
				{
					// Strings arriving during a commit are parsed in external format, and all
					// others in internal format.
					FormatType formatType = IsCommitting ? FormatType.External : FormatType.Internal;
					if (MetaField.IsRelationship)
					{
						// During a refresh a relationship string is left with Handled false, so
						// the item does its own default parsing.
						if (!IsRefreshing)
						{
							using (ITransaction transaction = Application.ReadTransaction())
							{
								object o = ParseEditValue(formatType, ((String)e.Value));
								if (o != null)
								{
									IMetaClass c = MetaField.Relationship.TargetClass;
									// The parsed target object is formatted back to the target
									// class's internal text, so the item holds a string rather
									// than the object.
									e.Value = c.Formatter.Format(FormatType.Internal, o);
								}
								else
								{
									e.Value = null;
								}
								e.Handled = true;
							}
						}

					}
					else
					{
						// For a non-relationship field the parsed value itself replaces the edit
						// value.
						e.Value = ParseEditValue(formatType, ((String)e.Value));
						e.Handled = true;
					}
				}
			}
		}
		private void OnGotFocus(object sender, EventArgs e)
		{
			if (CanHandleMessages) RaiseEnter();
		}
		private void OnLostFocus(object sender, EventArgs e)
		{
			if (CanHandleMessages)
			{
				// On leave, pending changes are committed only with OnLeave commit type and when
				// no commit is already running; Leave is raised either way.
				if (IsAssigned && IsUncommitted && !IsCommitting && CommitType == CommitType.OnLeave) CommitChange();
				RaiseLeave();
			}
		}
		#endregion
	}
}
