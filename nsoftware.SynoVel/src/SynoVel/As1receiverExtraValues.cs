/*
 * License provider that, at runtime, builds an ipe67e5 license from the saved key and passes it to
 * ipe67a2.a for the type. If that yields no license, or at design time, it fetches a key, saves it
 * in the context, and returns an ipe67e5 built from null. A null context gives a null license.
 */
using System;
using System.ComponentModel;

using nsoftware.core;
using nsoftware.core.j2cs;


namespace nsoftware.SynoVel{
	internal class As1receiverExtraValues : System.ComponentModel.LicenseProvider
	{
		public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, Object instance, bool allowExceptions)
		{
			int rtCode = 0;
			ipe67e5 lic = null;
			if (context != null)
			{
			if (context.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime)
			{
				string key = context.GetSavedLicenseKey(type, null);
				// The fallback lookup runs only when no key is saved and there is no entry
				// assembly.
				if (key == null && System.Reflection.Assembly.GetEntryAssembly() == null)
				{
					key = ipe67a2.a(96, type, ref rtCode);
				}
				if (key != null)
				{
					// The key gets a trailing NUL before ipe67d.a and ipe67b5.b transform it.
					lic = new ipe67e5(ipe67b5.b(ipe67d.a(key + "\0")));
				}
				ipe67a2.a(96, type, lic);
				if (lic != null)
				{
					return lic;
				}
			}
			if (lic == null)
			{
			String rtKey = null;
			try
			{
				rtKey = ipe67a2.a(96, type, ref rtCode);
			}
			catch (Exception)
			{
			}

				if (rtKey != null)
				{
					context.SetSavedLicenseKey(type, rtKey);
				}
			}
			return new ipe67e5(null);
			}
		System.ComponentModel.License license = null;
		return license;

		}
    public As1receiverExtraValues()
    {
    }
}
}
