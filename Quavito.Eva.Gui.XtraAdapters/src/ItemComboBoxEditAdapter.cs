/*
 * Binds a meta field to a combo box repository item that lists the field's value set. Each loaded
 * value is added as formatted text, and a Hashtable maps the returned item index to the value
 * itself, so a commit turns the selected index back into the value. Values are loaded on refresh
 * when the adapter is assigned, or on first popup otherwise; a dynamic value set is dropped on
 * every refresh. The popup is cancelled while no values are available.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Gui;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Represents an <see cref="IFieldAdapter"/> that binds to a <see cref="ComboBoxEdit"/> field.
	/// </summary>
	public abstract class ItemComboBoxEditAdapter : XtraItemAdapter
	{
		/// <summary>
		/// The repository item whose Items hold the formatted texts; it is set through Item and
		/// must be a RepositoryItemComboBox.
		/// </summary>
		private RepositoryItemComboBox _item = null;
		
		/// <summary>
		/// Maps item index to the value it shows; null means nothing has been loaded yet.
		/// </summary>
		private Hashtable _values = null;
		/// <summary>
		/// Set by LoadValues when the value set is a DynamicValueSet, so the next refresh drops the
		/// cached items.
		/// </summary>
		private bool _isDynamicValueSet = false;

		/// <summary>
		/// Initializes a new instance of the ItemComboBoxEditAdapter class.
		/// </summary>
		protected ItemComboBoxEditAdapter(RepositoryItem item) : base(item)
		{
			// The base setter is used here because the new CommitType setter throws while the
			// adapter is activated.
			base.CommitType = CommitType.OnValueChanged;
		}
		
		protected override void OnRefresh()
		{
			base.OnRefresh();
			
			if (_isDynamicValueSet)
			{
				_item.Items.Clear();
				_values = null;
			}
			
			// When assigned, the list is rebuilt from scratch so stale indexes never map to old
			// values.
			if (this.IsAssigned)
			{
				_item.Items.Clear();
				_values = null;
				
				LoadValues();
			}
		}
		
		protected override bool OnCommit()
		{
			bool hasChanges = false;

			if (_values != null)
			{
				object currentValue = this.MetaField.GetValue(this.DataInstance);
				// The selected index looks up the value loaded for that row; an index with no
				// entry, such as -1, yields null, which is written to an optional field only.
				object newValue = _values[this.Editor.SelectedIndex];

				// A negative index, with no row selected, is written only when the field is
				// optional, so a required field keeps its value.
				if (newValue != currentValue && (this.Editor.SelectedIndex >= 0 || this.MetaField.IsOptional))
				{
					this.MetaField.SetValue(this.DataInstance, newValue);
					hasChanges = true;
				}
			}
	
			return hasChanges;
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			
			// Autocomplete is set again on every activation, and the popup handler is attached so
			// values can be loaded lazily.
			_item.AutoComplete = true;
			_item.QueryPopUp += new System.ComponentModel.CancelEventHandler(OnQueryPopUp);
		}

		protected override void OnDeactivate()
		{
			// The handler is detached before the base deactivation runs.
			_item.QueryPopUp -= new System.ComponentModel.CancelEventHandler(OnQueryPopUp);
			base.OnDeactivate();
		}	
		
		/// <summary>
		/// The live combo editor, used to read SelectedIndex when committing.
		/// </summary>
		protected abstract ComboBoxEdit Editor
		{
			get;
		}
		
		[Description("Determines when data is committed to assinged field.")]
		[Category("Behavior")]
		[DefaultValue(CommitType.OnValueChanged)]
		[Browsable(true)]
		public new CommitType CommitType
		{
			get
			{
				return base.CommitType;
			}
			
			set
			{
				// Changing the commit type of an active adapter is refused.
				if (this.IsActivated)
				{
					throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				
				base.CommitType = value;
			}
		}		
		
		protected override RepositoryItem Item
		{
			get
			{
				return _item;
			}
			
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				
				if (!(value is RepositoryItemComboBox))
				{
					throw new ArgumentException("Adapter can only be bound to " + typeof(RepositoryItemComboBox).Name + " and derived controls.");
				}
				
				// The item is configured for case-insensitive autocomplete with hot-tracked
				// drop-down entries.
				_item = (RepositoryItemComboBox)value;
				_item.AutoComplete = true;
				_item.CaseSensitiveSearch = false;
				_item.HotTrackDropDownItems = true;
			}
		}
		
		private void LoadValues()
		{			
			using (this.Application.ReadTransaction())
			{
				IValueSet valueset = this.MetaField.GetValueSet(this.DataInstance);
				
				if (valueset != null)
				{
					_isDynamicValueSet = valueset is DynamicValueSet;
					
					_values = new Hashtable();
					
					// Relationship fields are shown through the target class's formatter; other
					// values use ToString.
					IClassFormatter formatter = (this.MetaField.IsRelationship) ? this.MetaField.Relationship.TargetClass.Formatter : null;
					string formatted;
					int index;
					
					foreach (object value in valueset)
					{
						formatted = (formatter != null) ? formatter.Format(FormatType.Default, value) : value.ToString();
						// Items.Add returns the new row index, which becomes the key; values A and
						// B end up under keys 0 and 1.
						index = _item.Items.Add(formatted);
						_values.Add(index, value);
					}
				}
			}
		}
		
		private void OnQueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Popups are ignored unless the adapter can handle messages.
			if (this.CanHandleMessages)
			{
				if (_values == null)
				{
					LoadValues();
				}
				
				// An empty or missing value set cancels the popup so no empty list is shown.
				e.Cancel = (_values == null || _values.Count == 0);
			}
		}
	}
}
