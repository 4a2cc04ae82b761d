/*
 * Binds a meta field that holds an Image to an ImageEdit control. A refresh reads the field from
 * the data instance into the editor, and a commit writes the editor's image back. CommitType can
 * only be changed while the adapter is deactivated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui.XtraAdapters
{
	public class ImageEditAdapter : XtraValueAdapter
	{
		private ImageEdit _editor = null;
		
		/// <summary>
		/// Initializes a new instance of the ImageEditAdapter class.
		/// </summary>
		public ImageEditAdapter()
		{
		}
		
		protected override void OnRefresh()
		{
			object instance = this.DataInstance;
			
			if (instance != null)
			{
				object rawImage = this.MetaField.GetValue(instance);
				// A value that is not an Image, including null, shows as an empty editor.
				Image image = rawImage as Image;
				
				_editor.Image = image;
			}
			else
			{
				_editor.Image = null;
			}
		}
		
		protected override bool OnCommit()
		{
			// Writes the editor's image even when it is unchanged, and always reports a change.
			this.MetaField.SetValue(this.DataInstance, _editor.Image);
			return true;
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
				
				// Any control other than an ImageEdit or a subclass is rejected before it is
				// stored.
				if (!(value is ImageEdit))
				{
					throw new ArgumentException("Adapter can only be bound to " + typeof(ImageEdit).Name + " and derived controls.");
				}
				
				_editor = (ImageEdit)value;
				
				if (_editor != null)
				{
					//@ remove close up key (alt-down arrow handled in control).
					_editor.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(Keys.F4);
				}
			}
		}
	}
}
