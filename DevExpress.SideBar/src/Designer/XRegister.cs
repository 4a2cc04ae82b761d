/*
 * Saves and restores a form's position and size under a per-item key in the current user's
 * registry. GetRegKey opens the key or creates it, SetValues writes four integers, and GetValues
 * reads them back and applies them to the form.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DevExpress.SideBar.Designer {
	public class XRegister {
		Form xform;
		public XRegister(Form f) {
			xform = f;
		}
		public virtual void SetValues(RegistryKey regKey, int left, int top, int width, int height) {
			regKey.SetValue("left", left);    
			regKey.SetValue("top", top);    
			regKey.SetValue("width", width);    
			regKey.SetValue("height", height);    
		}
		public virtual int GetValues(RegistryKey regKey) {
			if(regKey == null) return -1;
			int left = Convert.ToInt32(regKey.GetValue("left"));
			int top = Convert.ToInt32(regKey.GetValue("top"));
			int width = Convert.ToInt32(regKey.GetValue("width"));
			int height = Convert.ToInt32(regKey.GetValue("height"));
			// A missing value converts to 0 and fails this check, so the form keeps its own
			// bounds.
			if(left <= 0 || top <= 0 || width <= 0 || height <= 0) return -1;
			// For example, top 700 and height 500 give 1200, which is taller than a 1080-pixel
			// virtual screen, so the saved bounds are ignored.
			if(SystemInformation.VirtualScreen.Height < height + top ||
				SystemInformation.VirtualScreen.Width < width + left) return -1;
			// A manual start position keeps the assigned Left and Top from being overridden when
			// the form is shown.
			xform.StartPosition = FormStartPosition.Manual;
			xform.Left = left;    
			xform.Top = top;    
			xform.Width = width;    
			xform.Height = height;    
			return -1;
		}	
		public virtual RegistryKey GetRegKey(string itemName, bool create) {
			string keyname=@"Software\Example Soft\XtraSideBar\" + itemName;
			// The key is opened writable so that SetValues can write to it. When create is false,
			// a missing key comes back as null.
			RegistryKey result = Registry.CurrentUser.OpenSubKey(keyname,true);
			if(result == null) {
				if(create) {
					result = Registry.CurrentUser.CreateSubKey(keyname);
				}
			}
			return result;
		}
	}
}
