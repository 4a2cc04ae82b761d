/*
 * Binds a meta field of a data instance to a ComboBoxEdit. The field's value set is loaded lazily
 * into the editor's item list, and a hashtable maps each item index back to its underlying value.
 * A commit writes the value at the selected index back to the field. Values are loaded on focus or
 * when the popup is queried. They are cleared after each refresh or commit for dynamic value sets,
 * and on deactivation for any set. For relationship fields, SelectionChanging and SelectionChanged
 * are raised around refreshes and commits that change the selection. Editor must be assigned
 * before activation, since activation subscribes to its events.
 */
using System;
using Quavito.Eva.Core;
using DevExpress.XtraEditors;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace Quavito.Eva.Gui.XtraAdapters
{
	/// <summary>
	/// Represents adapter for <see cref="IMetaField"/> objects onto <see cref="ComboBoxEdit"/> controls.
	/// </summary>
	public class ComboBoxEditAdapter : XtraValueSelectionAdapter
	{
		#region Private fields ***********************************************

		private ComboBoxEdit _editor = null;
		/// <summary>
		/// Maps each item index in the editor list to the stored value; null means the list is not
		/// loaded, so the next focus or popup query reloads it.
		/// </summary>
		private Hashtable _values = null;
		/// <summary>
		/// True when the last loaded set was a DynamicValueSet; such sets are discarded after each
		/// refresh or commit so they are rebuilt on next use.
		/// </summary>
		private bool _isDynamicValueSet = false;
		/// <summary>
		/// Set while LoadValues fills the list, so ClearValues cannot empty it partway through.
		/// </summary>
		private bool _isUpdatingValues = false;

		#endregion

		#region Ctor *********************************************************

		public ComboBoxEditAdapter()
		{
			base.CommitType = CommitType.Undefined;
		}

		#endregion

		#region Overridden member functions **********************************

		/// <summary>
		/// Called to refresh the editor's value.
		/// </summary>
		protected override void OnRefresh()	
		{			
			if (IsAssigned)
			{				
				// Retrieve matching meta class.
				//
				object prevValue = this.MetaField.GetValue(DataInstance);				
				IMetaClass targetClass = this.MetaField.IsRelationship ? this.MetaField.Relationship.TargetClass : null;				

				// Events are raised only for relationship fields whose stored value differs from
				// CurrentSelection; the comparison is checked again after the base refresh, so
				// SelectionChanged fires only if the two still differ then.
				if (targetClass != null
					&& prevValue != CurrentSelection)
				{
					// Fire SelectionChanging event.
					//
					RaiseSelectionChanging(targetClass, CurrentSelection, targetClass, prevValue);
				}

				// Call base implementation.
				//
				base.OnRefresh();

				if (targetClass != null
					&& prevValue != CurrentSelection)
				{
					// Fire SelectionChanged event.
					//
					RaiseSelectionChanged(targetClass, prevValue);
				}
			}
			else
			{
				// Call base implementation.
				//
				base.OnRefresh();
			}
		
			// Clear value set.
			//
			ClearValues(false);
		}

		protected override bool OnCommit()
		{
			bool result = false;

			if (_values != null)
			{
				object prevValue = this.MetaField.GetValue(DataInstance);
				// A SelectedIndex of -1 matches no key and the Hashtable yields null; the index
				// check below then skips the write. Example: an optional field with values A and B
				// maps 0 to null, 1 to A and 2 to B, so selecting index 0 writes null.
				object newValue =  _values[_editor.SelectedIndex];

				if (_editor.SelectedIndex >= 0 && newValue != prevValue)
				{
					// Retrieve matching meta class.
					//
					IMetaClass targetClass = this.MetaField.IsRelationship ? this.MetaField.Relationship.TargetClass : null;
		
					// Fire SelectionChanging event.
					//
					if (targetClass != null)
					{
						RaiseSelectionChanging(targetClass, prevValue, targetClass, newValue);
					}

					// Update value.
					//
					this.MetaField.SetValue(DataInstance,  newValue);
					result = true;

					// Fire SelectionChanged event.
					//
					if (targetClass != null)
					{
						RaiseSelectionChanged(targetClass, prevValue);
					}
				}					
			
				// Clear value set.
				//
				ClearValues(false);
			}

			// False when nothing was written: no list was loaded, nothing was selected, or the
			// selected value equals the stored one.
			return result;
		}
		
		protected override void OnActivate()
		{
			// Call base implementation.
			//
			base.OnActivate();

			// Needs Editor to be set beforehand; the handler loads the value set lazily before the
			// popup opens.
			_editor.QueryPopUp += new CancelEventHandler(OnQueryPopUp);
		}

		protected override void OnDeactivate()
		{
			// Clear value set.
			//
			ClearValues(true);		
	
			// Unsubscribed after the forced clear, which drops even a static value set so the next
			// activation reloads it.
			_editor.QueryPopUp -= new CancelEventHandler(OnQueryPopUp);

			// Call base implementation.
			//
			base.OnDeactivate();
		}
	
		[CategoryAttribute("Behavior")]
		[DefaultValue(CommitType.Undefined)]
		[Browsable(true)]
		[DescriptionAttribute("Determines when data is committed to assinged field.")]
		new public CommitType CommitType
		{
			get
			{
				return base.CommitType;
			}
			set
			{
				// Commit timing cannot change while activated; deactivate, set it, then
				// reactivate.
				if (IsActivated)
				{
					throw new InvalidOperationException("Adapter must be deactivated first.");
				}
				base.CommitType = value;
			}
		}

		/// <summary>
		/// Gets ot set the associated editor control.
		/// </summary>
		override protected BaseEdit Editor
		{
			get
			{
				return _editor;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if (!(value is ComboBoxEdit))
				{
					throw new ArgumentException("Adapter can only be bound to " + typeof(ComboBoxEdit).Name	+ " and derived controls.");
				}
				_editor = (ComboBoxEdit) value;

				if (_editor != null)
				{
					// F4 closes the popup, a double click cycles through the items, and typing
					// auto-completes against them using the adapter's case sensitivity.
					_editor.Properties.CloseUpKey = new KeyShortcut(Keys.F4);
					_editor.Properties.CaseSensitiveSearch = CaseSensitive;
					_editor.Properties.CycleOnDblClick = true;
					_editor.Properties.ImmediatePopup = true;
					_editor.Properties.UseCtrlScroll = false;
					_editor.Properties.AutoComplete = true;
				}
			}
		}

		#endregion

		#region Private member functions *************************************

		private void ClearValues(bool force)
		{
			// Static value sets survive a non-forced clear and are reused; the _isUpdatingValues
			// guard stops a clear raised during loading from emptying a half-built list.
			if (force || _isDynamicValueSet)
			{
				if (!_isUpdatingValues)
				{
					_editor.Properties.Items.Clear();
					_values = null;
				}
			}
		}

		private void LoadValues()
		{
			using (Application.ReadTransaction())
			{	
				// Get value set.
				//
				IValueSet values = this.MetaField.GetValueSet(DataInstance);

				if (values != null)
				{
					try
					{
						_isDynamicValueSet = values is DynamicValueSet;
						_isUpdatingValues = true;
						_values = new Hashtable();

						// Create value set.
						//
						int index;
						// An optional field gets a leading empty item at index 0 mapped to null,
						// so no value can be chosen; the value-set members then start at index 1.
						if (this.MetaField.IsOptional)
						{
							index = _editor.Properties.Items.Add("");
							_values.Add(index, null);
						}

						// Add value set members
						//
						IFieldFormatter formatter = this.MetaField.Formatter;
						string text;
						foreach (object value in values)
						{
							// Items show the formatter's storage text, while the map keeps the raw
							// value for the commit.
							text = formatter.FormatValue(FormatType.Storage, value);
							index = _editor.Properties.Items.Add(text);
							_values.Add(index, value);
						}
					}
					finally
					{
						_isUpdatingValues = false;
					}
				}
			}
		}
		
		#endregion
		
		#region Event handling ***********************************************

		private void OnQueryPopUp(object sender, CancelEventArgs e)
		{
			if (CanHandleMessages
				&& IsAssigned
				&& _values == null)
			{
				LoadValues();
			}

			// The popup is cancelled when no value set could be loaded, for example when
			// GetValueSet returned null, or when the loaded set is empty.
			e.Cancel = (_values == null || _values.Count == 0);
		}
		
		protected override void OnGotFocus(object sender, EventArgs e)
		{
			// Call base implementation.
			//
			base.OnGotFocus(sender, e);

			if (CanHandleMessages
				&& IsAssigned
				&& _values == null)
			{
				LoadValues();
			}
		}

		protected override void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (CanHandleMessages
				&& IsAssigned)
			{
				Keys key = e.KeyCode;
				
				// Ctrl+Enter closes an open popup on key release, before the base handler sees the
				// key.
				if (key == Keys.Enter
				    && e.Control
				    && _editor.IsPopupOpen)
				{
					_editor.ClosePopup();
				}
			}

			// Call base implementation.
			//
			base.OnKeyUp (sender, e);
		}

		#endregion
	}
}
