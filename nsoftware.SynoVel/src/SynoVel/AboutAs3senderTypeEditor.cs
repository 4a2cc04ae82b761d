/*
 * Shows a modal designer dialog when the edited value is opened. It fetches a key through
 * ipe67a2.a, falls back to ipe67a2.a(licError) on a nonzero error, shows the result in an ipe67cp
 * dialog and returns an empty string.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using nsoftware.core;

namespace nsoftware.SynoVel {
  public class AboutAs3senderTypeEditor : UITypeEditor {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      int licError = 0;
      string oemKey = null;
      try {
        oemKey = ipe67a2.a(93, (Type)null, ref licError, ref oemKey, false);
      }
      catch (Exception) {
      }
      if (licError != 0) {
         oemKey = ipe67a2.a(licError);
        }

      new ipe67cp(oemKey).ShowDialog();
      return "";
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      // The editor is modal only when a component instance is being edited; otherwise the base
      // style applies.
      if (context != null && context.Instance != null) {
      	return UITypeEditorEditStyle.Modal;
      }
      return base.GetEditStyle(context);
    }

  }

}
