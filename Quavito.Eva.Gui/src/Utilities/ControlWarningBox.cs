using System;
using System.Drawing;
using System.Resources;

using Quavito.Gui.Controls;


namespace Quavito.Eva.Gui.Utilities
{
	/// <summary>
	/// Represents the info box for the <see cref="WarningManager" />.
	/// </summary>
	public class ControlWarningBox : InfoBox
	{
		// Fields
		private static Icon _icon = null;

		/// <summary>
		/// Initialises a new instance of the <see cref="ControlWarningBox"/> class.
		/// </summary>
		/// <param name="adapter">Adapter to save reference to.</param>
		public ControlWarningBox(ControlAdapter adapter)
			: base(adapter.Control)
		{
			// base(adapter.Control) runs first, so a null adapter throws there before this check.
			if (adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}
			BorderColor = adapter.StyleController.WarningBackColor;
			FillColor = adapter.StyleController.WarningBackColor;
			ForeColor = adapter.StyleController.WarningForeColor;
			Image = BoxIcon.ToBitmap();
		}

		/// <summary>
		/// Gets the box icon.
		/// </summary>
		/// <value>Icon.</value>
		protected Icon BoxIcon
		{
			get
			{
				if (_icon == null)
				{
					// Double-checked lock so all warning boxes share one 16x16 icon loaded from
					// resources.
					lock (typeof(ControlWarningBox))
					{
						if (_icon == null)
						{
                            _icon = new Icon(new Icon(typeof(BaseAdapter), "icon_warning.ico"), 16, 16);
						}
					}
				}
				return _icon;
			}
		}
	}
}
