/*
 * Holds one general error text plus per-object error strings in a hashtable, and raises Changed
 * only when a stored value actually changes.
 */
using System;
using System.Collections;

namespace DevExpress.Utils {
	public class ErrorInfo {
		EventHandler changed;
		Hashtable hash;
		string errorText;
		public event EventHandler Changed { add { changed += value; } remove { changed -= value; } }
		public ErrorInfo() {
			this.errorText = "";
			this.hash = new Hashtable();
		}
		/// <summary>
		/// A null key reads or writes ErrorText; any other key with no entry reads as null.
		/// </summary>
		public virtual string this[object obj] {
			get {
				if(obj == null) return ErrorText;
				object res = Hash[obj];
				if(res != null) return res.ToString();
				return null;
			}
			set {
				if(obj == null) {
					ErrorText = value;
					return;
				}
				object res = Hash[obj];
				// Empty text counts as null, so assigning "" removes the key; assigning an equal
				// value or clearing an absent key raises nothing.
				if(value != null && value.Length == 0) value = null;
				if(value == null && res == null) return;
				if(object.Equals(res, value)) return;
				if(value == null) Hash.Remove(obj);
				else Hash[obj] = value;
				OnChanged();
			}
		}
		public virtual string ErrorText { 
			get { return errorText; }
			set {
				if(ErrorText == value) return;
				errorText = value;
				OnChanged();
			}
		}
		public virtual bool HasErrors { get { return ErrorText != null && ErrorText.Length > 0 || Hash.Count > 0; } }
		public virtual void ClearErrors() {
			bool has = Hash.Count > 0 || (ErrorText != null && ErrorText.Length > 0);
			Hash.Clear();
			// Writing the field directly avoids a second event; Changed fires once, and only if
			// something was cleared.
			this.errorText = "";
			if(has) OnChanged();
		}
		protected virtual void OnChanged() {
			if(changed != null) changed(this, EventArgs.Empty);
		}
		protected Hashtable Hash { get { return hash; } }
	}
}
