using System;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.Adapters
{
	/// <summary>
	/// Defines the RichTextBoxAdapter class.
	/// </summary>
	/// <remarks>
	/// <see cref="RichTextBoxAdapter"/> binds a <see cref="ValueMetaField"/> to a <see cref="RichTextBox"/>.
	/// </remarks>
	public class RichTextBoxAdapter : ValueAdapter
	{
		private RichTextBox _control;

		/// <summary>
		/// Initializes a new instance of the <see cref="RichTextBoxAdapter"/> class.
		/// </summary>
		public RichTextBoxAdapter()
		{
		}

		#region Protected Overrides

		/// <summary>
		/// Called when binding a component.
		/// </summary>
		/// <param name="target">The target.</param>
		protected override void OnBindComponent(IComponent target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			_control = (RichTextBox) target;
		}

		/// <summary>
		/// Called when unbinding a component.
		/// </summary>
		protected override void OnUnbindComponent()
		{
			_control = null;
		}

		/// <summary>
		/// Called when refreshing the adapter.
		/// </summary>
		protected override void OnRefresh()
		{
			object dataInstance = DataInstance;
			string text = "";
			// A null instance or a field that holds null both show as empty text.
			if (dataInstance != null && !this.MetaField.IsNull(dataInstance))
			{
				text = Formatter.Format(FormatType.Default, dataInstance);
			}
			if (text != null && text.Length > 0)
			{
				_control.Text = text;
			}
			else
			{
				// An empty formatted string is stored as null text as well.
				_control.Text = null;
			}
		}

		/// <summary>
		/// Called when committing the adapter.
		/// </summary>
		/// <returns><c>true</c> if commit succeeded; otherwise, <c>false</c>.</returns>
		protected override bool OnCommit()
		{
			// get native value
			object val = null;
			if (Parser != null)
			{
				val = ParseValue(FormatType.Edit, _control.Text);
			}
			else
			{
				val = _control.Text;
				if (val != null)
				{
					Converter converter = new Converter();
					val = converter.Convert(this.MetaField.Type, val);
				}
				// An empty string after conversion is stored as null, so clearing the box clears
				// the field.
				if (val is string)
				{
					string stringVal = (string) val;
					if (stringVal.Length == 0)
					{
						val = null;
					}
				}
			}

			// set value
			this.MetaField.SetValue(DataInstance, val);

			return true;
		}

		#endregion //Protected Overrides
	}
}
