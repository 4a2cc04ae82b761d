/*
 * Binds a meta field to a SpinEdit control. On activation the editor's limits come from the
 * field's ValueRange, with bounds parsed from their text into decimals. While the user edits, each
 * new value is converted to the field's type, written back to the editor and passed on as a value
 * change; if conversion fails the text is cleared. A flag stops the write-back from re-entering
 * the changing handler.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters
{
	public class SpinEditAdapter : XtraValueAdapter
	{
		private SpinEdit _editor = null;
		/// <summary>
		/// True while OnEditValueChanging writes EditValue itself, so the change event raised by
		/// that write is skipped.
		/// </summary>
		private bool _isChanging = false;
		
		/// <summary>
		/// Initializes a new instance of the SpinEditAdapter class.
		/// </summary>
		public SpinEditAdapter()
		{
		}

		protected override void OnActivate()
		{
			base.OnActivate();

			_editor.EditValueChanging += new ChangingEventHandler(OnEditValueChanging);
			// An empty NullText shows a null value as a blank box.
			_editor.Properties.NullText = "";
			
			if (this.MetaField.ValueRange != null)
			{
				object max = this.MetaField.ValueRange.UpperBound;
				object min = this.MetaField.ValueRange.LowerBound;
				
				// A missing lower bound becomes 0 and a missing upper bound has no limit; with no range at all both limits are 0.
				decimal maxValue = (max == null) ? ((min == null) ? 0 : decimal.MaxValue) : decimal.Parse(max.ToString());
				// Bounds with text "1" and "10" give MinValue 1 and MaxValue 10; a lower bound "5"
				// with no upper bound gives 5 to decimal.MaxValue.
				decimal minValue = (min == null) ? 0 : decimal.Parse(min.ToString());
				
				_editor.Properties.MaxValue = maxValue;
				_editor.Properties.MinValue = minValue;
			}
			else
			{
				// Without a range both limits are set to 0.
				_editor.Properties.MaxValue = 0;
				_editor.Properties.MinValue = 0;
			}
		}
		
		protected override void OnDeactivate()
		{			
			// The handler is detached before the base deactivation runs.
			_editor.EditValueChanging -= new ChangingEventHandler(OnEditValueChanging);
			base.OnDeactivate();
		}	
		
		protected override BaseEdit Editor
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
				
				// Any control other than a SpinEdit or a subclass is rejected.
				if (!(value is SpinEdit))
				{
					throw new ArgumentException("Adapter can only be bound to " + typeof(SpinEdit).Name + " and derived controls.");
				}
				
				_editor = (SpinEdit)value;
			}
		}
		
		private void OnEditValueChanging(object sender, ChangingEventArgs e)
		{		
			if (this.CanHandleMessages)
			{
				string newValue = (e.NewValue == null) ? null : e.NewValue.ToString();
				string oldValue = (e.OldValue == null) ? null : e.OldValue.ToString();

				// Values are compared by their text, so changing 3 to 3 again does nothing, and an
				// empty or null new value is let through unconverted.
				if (!_isChanging && newValue != oldValue && newValue != null && newValue.Length > 0) 
				{
					try 
					{
						_isChanging = true; //Recursion guard (needed when using custom formatting).						
				
						try 
						{
							// For an integer field a typed 3.0 becomes the integer 3 before it is
							// stored in the editor and reported as a value change.
							_editor.EditValue = Convert.ChangeType(e.NewValue, this.MetaField.Type);
							OnEditValueChanged(sender, EventArgs.Empty);
						} 
						catch 
						{
							// Any conversion error clears the editor's text instead of
							// propagating.
							_editor.Text = "";
						}
					} 
					finally 
					{
						_isChanging = false;
					}
				}
			}
		}
	}
}
