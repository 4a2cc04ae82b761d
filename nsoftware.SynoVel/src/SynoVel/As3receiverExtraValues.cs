/*
 * Supplies licenses to the .NET component licensing system, and provides an editor that opens an
 * about dialog from a property grid. At runtime GetLicense first uses the key saved in the license
 * context. It falls back to a lookup only when there is no entry assembly, and returns a license
 * built from that key. Otherwise it looks up a key, saves it in the context for later runtime use,
 * and returns a license built from null.
 */
namespace nsoftware.SynoVel {
    using System.ComponentModel;
    using nsoftware.core.j2cs;
    internal class As3receiverExtraValues : LicenseProvider {
        public override License GetLicense(LicenseContext context, System.Type type, object instance, bool allowExceptions) {
            int Code = 0;
            nsoftware.core.ipe67e5 License = null;
            if (context != null) {
                if (context.UsageMode == LicenseUsageMode.Runtime) {
                    string KeyPGPPublicKey = context.GetSavedLicenseKey(type, null);
                    // The fallback lookup runs only when nothing was saved and no entry assembly
                    // exists, as in some hosted processes.
                    if (KeyPGPPublicKey == null && System.Reflection.Assembly.GetEntryAssembly() == null)
                        KeyPGPPublicKey = nsoftware.core.ipe67a2.a(94, type, ref Code);
                    if (KeyPGPPublicKey != null)
                        License = new nsoftware.core.ipe67e5(nsoftware.core.ipe67b5.b(ipe67d.a(KeyPGPPublicKey + "\0")));
                    nsoftware.core.ipe67a2.a(94, type, License);
                    if (License != null)
                        return License;
                }
                if (License == null) {
                    string LicenseStr = null;
                    // Failures here are swallowed, so a failed lookup just leaves no key saved in
                    // the context.
                    try { LicenseStr = nsoftware.core.ipe67a2.a(94, type, ref Code); }
                    catch (System.Exception) { }
                    if (LicenseStr != null)
                        context.SetSavedLicenseKey(type, LicenseStr);
                }
                return new nsoftware.core.ipe67e5(null);
            }
            // Reached only when context is null, so the result is null.
            return License;
        }
    }
    public class AboutAs3receiverTypeEditor : System.Drawing.Design.UITypeEditor {
        public override System.Object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, System.Object value) {
            int Code = 0;
            string AboutStr = null;
            try { AboutStr = nsoftware.core.ipe67a2.a(94, null, ref Code, ref AboutStr, false); }
            catch (System.Exception) { }
            // A nonzero Code replaces any text from the call above, including when that call
            // threw.
            if (Code != 0) AboutStr = nsoftware.core.ipe67a2.a(Code);
            nsoftware.core.ipe67cp form = new nsoftware.core.ipe67cp(AboutStr);
            form.ShowDialog();
            // Returns an empty string whatever value was passed in.
            return "";
        }
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) {
            // Modal only when there is an instance being edited.
            if ((context != null) && (context.Instance != null))
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }
    }
}
