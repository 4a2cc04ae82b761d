// Stand-ins for the vendor's licence classes, which are not in the tree and can't be had: the
// licence manager ipe67a2 finds no key and refuses every request it gets, so nothing passes the
// check; ipe67e5, ipe67c8 and the About dialog ipe67cp are plain holders.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace nsoftware.core {
  internal static class ipe67a2 {
    private static LicenseException Refuse(Type type) { return new LicenseException(type ?? typeof(ipe67a2)); }
    public static void a(int id, Type type, string initKey) { throw Refuse(type); }
    public static string a(int id, Type type, ref int code) { throw Refuse(type); }
    public static void a(int id, Type type, License license) { throw Refuse(type); }
    public static string a(int id, Type type, ref int code, ref string key, bool flag) { throw Refuse(type); }
    public static string a(int code) { throw Refuse(null); }
  }

  internal class ipe67e5 : License {
    public ipe67e5(byte[] key) { }
    public override string LicenseKey { get { return null; } }
    public override void Dispose() { }
  }

  internal class ipe67c8 : LicenseContext { }

  internal class ipe67cp : Form {
    public ipe67cp(string text) {
      Text = "About";
      Controls.Add(new Label { Text = text, Dock = DockStyle.Fill });
    }
  }
}

namespace nsoftware.SynoVel {
  using nsoftware.core;

  // The As2receiver provider, shaped like its sibling As1receiverExtraValues: at run time it asks
  // the licence manager, which refuses.
  internal class As2receiverExtraValues : LicenseProvider {
    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
      if (context == null) return null;
      if (context.UsageMode == LicenseUsageMode.Runtime) ipe67a2.a(92, type, (License)null);
      return new ipe67e5(null);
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
