/*
 * Supplies component licenses at design time and an About editor for the designer. At design time
 * the provider uses a saved key, or looks one up, then decodes it and registers the resulting
 * license. Otherwise it stores any key it finds in the context and returns a license with no data.
 * The editor looks up license information and shows it in an About dialog.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using nsoftware.core;

namespace nsoftware.SynoVel {

  internal class As2senderExtraValues : LicenseProvider { public override License GetLicense(LicenseContext context, System.Type type, Object instance, bool allowExceptions) {
  	int curLicScheme = 0; string key = null;
    // A null context yields a null license, even when allowExceptions is true.
    if (context == null) {
      return null;
    }
    if (context.UsageMode == LicenseUsageMode.Designtime) {
      key = context.GetSavedLicenseKey(type, null);
      // The helper lookup runs only when no saved key exists and the process has no entry
      // assembly.
      if (key == null && Assembly.GetEntryAssembly() == null) {
        key = LicenseHelper.GetLicenseKey(91, type, ref curLicScheme, ref key, false);
      }
      if (key != null) {
        // A null character is appended to the key before it is converted to bytes and decoded.
        ComponentLicense lic = new ComponentLicense(KeyDecoder.Decode(nsoftware.core.j2cs.StringConverter.ToBytes(key + "\0")));
        LicenseHelper.RegisterLicense(91, type, lic);
        return lic;
      }
    }
    // Reached at runtime, or at design time when no key was found; lookup errors are swallowed,
    // and a license with null data is returned either way.
    if (key == null) {
      String value = null;
      try {value = LicenseHelper.GetLicenseKey(91, type, ref curLicScheme, ref value, false);}
      catch (Exception) { }
      if (value != null) context.SetSavedLicenseKey(type, value);
    }
    return new ComponentLicense(null);
  }
  }

  public class AboutAs2senderTypeEditor : System.Drawing.Design.UITypeEditor { public override System.Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, System.Object value) {
    int curLicScheme = 0; String licInfo = null;
    try {licInfo = LicenseHelper.GetLicenseKey(91, null, ref curLicScheme, ref licInfo, false);}
    catch (System.Exception) { }
    // When the lookup sets a nonzero scheme, license information for that scheme replaces the key
    // text in the dialog.
    if (curLicScheme != 0) licInfo = LicenseHelper.GetLicenseInfo(curLicScheme);  
    new AboutDialog(licInfo).ShowDialog();
    return "";
  }
  
  /// <summary>
  /// Modal editing is offered only when a component instance is present; otherwise the base style
  /// applies.
  /// </summary>
  public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
    if (context != null && context.Instance != null)
      return System.Drawing.Design.UITypeEditorEditStyle.Modal;
    return base.GetEditStyle(context);
  }
  }

}
