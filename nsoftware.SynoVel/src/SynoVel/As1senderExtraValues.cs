/*
 * A license provider that, at runtime, builds a license from a key saved in the context, or from a
 * fetched key when none is saved and there is no entry assembly. In every other case it tries to
 * fetch a key, saves any key it gets into the context, and returns a license built from null.
 */
namespace nsoftware.SynoVel {
  using System;
    using System.ComponentModel;
  using System.Reflection;

internal class As1senderExtraValues : LicenseProvider {
  public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
    int lret = 0;
    core.ipe67e5 license = null;

    // A null context gives a null license.
    if (context == null) {
      return license;
    }

    if (context.UsageMode == LicenseUsageMode.Runtime) {
      string licenseKey = context.GetSavedLicenseKey(type, null);
      if ((licenseKey == null) && (Assembly.GetEntryAssembly() == null)) {
        licenseKey = core.ipe67a2.a(95, type, ref lret);
      }
      if (licenseKey != null) {
        // A trailing NUL character is appended to the key before the conversions.
        license = new nsoftware.core.ipe67e5(nsoftware.core.ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(licenseKey + "\0")));
      }
      // This call runs even when license is still null.
      core.ipe67a2.a(95, type, license);
      if (license != null) {
        return license;
      }
    }

    // Reached at design time, or at runtime when no license was built; an exception during the
    // fetch leaves key null, so nothing is saved.
    if (license == null) {
      string key = null;
      try {
        key = core.ipe67a2.a(95, type, ref lret);
      }
      catch (Exception) {}
      if (key != null) {
        context.SetSavedLicenseKey(type, key);
      }
    }
    return new nsoftware.core.ipe67e5(null);
  }
}

}
