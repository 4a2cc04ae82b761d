using System;
using System.ComponentModel;

using System.Windows.Forms;


namespace Quavito.Eva.Gui.Adapters {
	/// <summary>
	/// A <see cref="ValueAdapter"/> implementation which shows the field name as text of a <see cref="System.Windows.Forms.Control"/>.
	/// </summary>
	public class FieldNameAdapter : ValueAdapter {
		Control _control = null;

		public FieldNameAdapter() {
		}

		/// <summary>
		/// Any component that is not a Control fails here with an invalid cast.
		/// </summary>
		protected override void OnBindComponent(IComponent target) {
			if (target == null) throw new ArgumentNullException("target");
			_control = (Control)target; 
		}

		protected override void OnUnbindComponent() {
			_control = null;
		}
        
		/// <summary>
		/// The bound control must be cast to Control and not yet unbound; the text always comes
		/// from the field's resources, never from the data instance.
		/// </summary>
		protected override void OnRefresh() {
			_control.Text = MetaField.Resources.FieldName;
		}

		protected override void OnRefreshProperties() {}
	}
}
