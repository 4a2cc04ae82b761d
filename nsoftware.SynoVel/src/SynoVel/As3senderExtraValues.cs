/*
 * Supplies component licenses. At design time it builds an ipe67e5 from the saved key, passes it
 * to ipe67a2.a and returns it when present. Otherwise it looks a key up, saves any key found in
 * the context, and returns an ipe67e5 built from null.
 */
using System;
using nsoftware.core;

namespace nsoftware.SynoVel{
  internal class As3senderExtraValues : System.ComponentModel.LicenseProvider {
    public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, System.Type type, object instance, bool allowExceptions) {
      int licError = 0;
      ipe67e5 lic = null;
      if (context != null) {
        // Per MSDN, at design-time: System.ComponentModel.LicenseUsageMode.
        if (context.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) {
          string key = context.GetSavedLicenseKey(type, null);
          // A null entry assembly means no managed executable started the process; only then is a
          // missing saved key fetched directly.
          if (key == null && System.Reflection.Assembly.GetEntryAssembly() == null) {
            key = ipe67a2.a(93, type, ref licError);
          }
          if (key != null) {
            lic = new nsoftware.core.ipe67e5(ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(key + '\0')));
          }
          ipe67a2.a(93, type, lic);
          if (lic != null) {
            return lic;
          }
        }
        // This runs at runtime, or at design time when no license was built. A failed lookup is
        // swallowed and leaves the key null, so nothing is saved.
        if (lic == null) {
          string key = null;
          try {
            key = ipe67a2.a(93, type, ref licError);
          }
          catch (System.Exception) {
          }
          if (key != null) {
            context.SetSavedLicenseKey(type, key);
          }
        }
      }
      return new ipe67e5(null);
    }
  }
}
