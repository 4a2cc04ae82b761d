/*
 * Property-grid editor that, when an edit is requested, fetches a key string from ipe67a2.a, shows
 * it in an ipe67cp dialog, and returns an empty string as the edited value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection.Emit;

using nsoftware.core;
using nsoftware.core.j2cs;


namespace nsoftware.SynoVel{
	public class AboutAs1receiverTypeEditor : System.Drawing.Design.UITypeEditor
	{
		public override Object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, Object value)
		{
			int rtCode = 0;
			String rtKey = null;
			try
			{
				rtKey = ipe67a2.a(96, null, ref rtCode, ref rtKey, false);
			}
			catch (Exception)
			{
			}

			// A nonzero rtCode from the first call replaces the key with the one-argument
			// ipe67a2.a result; an exception there is swallowed.
			if (rtCode != 0)
			{
				rtKey = ipe67a2.a(rtCode);
			}

			new ipe67cp(rtKey).ShowDialog();
			System.Object tempo = "";
			return tempo;
			

		}
		/// <summary>
		/// Modal style (an ellipsis button) is reported only when a context with an instance
		/// exists.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
		System.Drawing.Design.UITypeEditorEditStyle returnvalue;
		if ((context != null) && context.Instance != null)
		{
			returnvalue = UITypeEditorEditStyle.Modal;
		}
		else
		{
			returnvalue = base.GetEditStyle(context);
		}
		return returnvalue;
		}
		

    public AboutAs1receiverTypeEditor()
    {
    }
}
}
