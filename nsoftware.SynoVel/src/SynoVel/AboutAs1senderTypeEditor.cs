/*
 * A design-time property editor that shows a text string in a modal dialog and then sets the
 * edited property to an empty string.
 */
namespace nsoftware.SynoVel {
  using System;
  using System.ComponentModel;
 using System.Drawing.Design;

public class AboutAs1senderTypeEditor : UITypeEditor {
  public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value) {
         int lret = 0;
string line = null;
      try {
        line = core.ipe67a2.a(95, null, ref lret, ref line, false);
      }
      catch (Exception) {}
      // A nonzero lret replaces line with a second lookup keyed by that code, even if the first
      // call threw.
      if (lret != 0) {
        line = core.ipe67a2.a(lret);
      }
      nsoftware.core.ipe67cp dlgLic = new nsoftware.core.ipe67cp(line);
    dlgLic.ShowDialog();
    object tempLine = "";
    // Returning an empty string instead of value means the property is cleared once the dialog
    // closes.
    return tempLine;
  }
  public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
    if ((context != null) && (context.Instance != null)) {
      return UITypeEditorEditStyle.Modal;
    }
    return base.GetEditStyle(context);
  }
}

}
