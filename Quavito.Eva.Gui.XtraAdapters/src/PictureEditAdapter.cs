/*
 * Binds a PictureEdit to an image-valued field. Refresh copies the field's value from the current
 * data instance into the editor, and commit writes the editor's image back to that field.
 */
using System;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Eva.Gui.XtraAdapters
{
	public class PictureEditAdapter : XtraValueAdapter
	{
		private PictureEdit _editor = null;

		public PictureEditAdapter()
		{
		}

		#region Attributes

		[DefaultValue(CommitType.Auto)]
		[Category("Behavior")]
		[Description("Determines when data is committed to assinged field.")]
		[Browsable(true)]
		public new CommitType CommitType
		{
			get { return base.CommitType; }
			set
			{
				if (IsActivated)
					throw new InvalidOperationException("Adapter must be deactivated first.");

				base.CommitType = value;
			}
		}

		#endregion

		protected override BaseEdit Editor
		{
			get { return _editor; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// Controls that are not a PictureEdit are rejected here, so _editor holds a
				// PictureEdit whenever it is set.
				if (!(value is PictureEdit))
					throw new ArgumentException("Adapter can only be bound to " + typeof(PictureEdit).Name + " and derived controls.");

				_editor = (PictureEdit)value;
			}
		}

		protected override void OnRefresh()
		{
			object v = DataInstance;
			if (v != null)
			{
				// A field value that is not an Image shows as an empty editor, and so does a null
				// data instance.
				Image image = MetaField.GetValue(v) as Image;
				_editor.Image = image;
			}
			else
			{
				_editor.Image = null;
			}
		}

		protected override bool OnCommit()
		{
			// Always reports success and stores the editor's image as it is, including null.
			MetaField.SetValue(DataInstance, _editor.Image);
			return true;
		}
	}
}
