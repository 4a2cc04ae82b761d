// Stand-ins for the vendor's licence classes, which are not in the tree and can't be had. No key
// is known here, so nothing passes the check: the licence manager ipe67a2 (LicenseHelper and
// SynoVelActivator where files name it so) refuses every request, and the licences ipe67e5 and
// ComponentLicense refuse every key, a null one included, so a provider that hands out a licence
// throws instead. KeyDecoder has no key scheme to decode with and refuses too. ipe67c8 and
// RuntimeLicenseContext are plain run-time licence contexts, ipe67cp and AboutDialog the About
// dialog.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace nsoftware.core {
  internal static class ipe67a2 {
    internal static LicenseException Refuse(Type type) { return new LicenseException(type ?? typeof(ipe67a2)); }
    public static void a(int id, Type type, string initKey) { throw Refuse(type); }
    public static string a(int id, Type type, ref int code) { throw Refuse(type); }
    public static void a(int id, Type type, License license) { throw Refuse(type); }
    public static string a(int id, Type type, ref int code, ref string key, bool flag) { throw Refuse(type); }
    public static string a(int code) { throw Refuse(null); }
  }
  internal static class LicenseHelper {
    public static string GetLicenseKey(int id, Type type, ref int code, ref string key, bool flag) { throw ipe67a2.Refuse(type); }
    public static void RegisterLicense(int id, Type type, License license) { throw ipe67a2.Refuse(type); }
    public static string GetLicenseInfo(int code) { throw ipe67a2.Refuse(null); }
  }
  internal static class SynoVelActivator {
    public static void CreateInstance(int id, Type type, string initKey) { throw ipe67a2.Refuse(type); }
    public static void CreateInstance(int id, Type type, ref int code) { throw ipe67a2.Refuse(type); }
  }
  internal static class KeyDecoder {
    public static byte[] Decode(byte[] key) { throw ipe67a2.Refuse(null); }
  }

  internal class ipe67e5 : License {
    public ipe67e5(byte[] key) { throw new LicenseException(typeof(ipe67e5)); }
    public override string LicenseKey { get { return null; } }
    public override void Dispose() { }
  }
  internal class ComponentLicense : ipe67e5 { public ComponentLicense(byte[] key) : base(key) { } }

  internal class ipe67c8 : LicenseContext { }
  internal class RuntimeLicenseContext : LicenseContext { }

  internal class ipe67cp : Form {
    public ipe67cp(string text) {
      Text = "About";
      Controls.Add(new Label { Text = text, Dock = DockStyle.Fill });
    }
  }
  internal class AboutDialog : ipe67cp { public AboutDialog(string text) : base(text) { } }
}

namespace nsoftware.SynoVel {
  using nsoftware.core;

  // The As2receiver provider, shaped like its sibling As1receiverExtraValues, except that it asks
  // the licence manager at run time and at design time alike; the manager refuses.
  internal class As2receiverExtraValues : LicenseProvider {
    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
      ipe67a2.a(92, type, (License)null);
      return null;
    }
  }

  public class AboutAs2receiverTypeEditor : System.Drawing.Design.UITypeEditor {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      int code = 0; string text = null;
      try { text = ipe67a2.a(92, null, ref code, ref text, false); } catch (Exception) { }
      if (code != 0) text = ipe67a2.a(code);
      new ipe67cp(text).ShowDialog();
      return "";
    }
    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      if (context != null && context.Instance != null) return System.Drawing.Design.UITypeEditorEditStyle.Modal;
      return base.GetEditStyle(context);
    }
  }
}
