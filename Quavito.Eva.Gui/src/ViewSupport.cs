using System;
using System.ComponentModel;
using System.Drawing;
using Quavito.Eva.Core;

namespace Quavito.Eva.Gui
{
	/// <summary>The colours of adapter controls by state.</summary>
	public class ViewStyleController
	{
		private static readonly ViewStyleController _default = new ViewStyleController();

		/// <summary>Gets the colours used by all adapters.</summary>
		public static ViewStyleController Default
		{
			get { return _default; }
		}

		public Color DefaultForeColor { get { return SystemColors.WindowText; } }
		public Color DefaultBackColor { get { return SystemColors.Window; } }
		public Color ActiveForeColor { get { return SystemColors.WindowText; } }
		public Color ActiveBackColor { get { return Color.LightYellow; } }
		public Color DisabledForeColor { get { return SystemColors.GrayText; } }
		public Color DisabledBackColor { get { return SystemColors.Control; } }
		public Color ErrorForeColor { get { return Color.White; } }
		public Color ErrorBackColor { get { return Color.IndianRed; } }
		public Color WarningForeColor { get { return Color.Black; } }
		public Color WarningBackColor { get { return Color.Gold; } }
	}

	/// <summary>Passes the views of the data types it is given to handlers of <see cref="Created"/>, to fill default values of new instances.</summary>
	[ToolboxItem(true)]
	public class DefaultValueProvider : Component
	{
		private readonly ViewCollection _views = new ViewCollection();

		public DefaultValueProvider()
		{
			_views.ViewAdded += new ViewEventHandler(OnViewAdded);
			_views.ViewRemoved += new ViewEventHandler(OnViewRemoved);
		}

		/// <summary>Occurs when one of the views created an instance.</summary>
		public event ViewEventHandler Created;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewCollection Views
		{
			get { return _views; }
		}

		private void OnViewAdded(object sender, ViewEventArgs e)
		{
			e.View.Created += new ViewEventHandler(OnCreated);
		}

		private void OnViewRemoved(object sender, ViewEventArgs e)
		{
			e.View.Created -= new ViewEventHandler(OnCreated);
		}

		private void OnCreated(object sender, ViewEventArgs e)
		{
			if (Created != null)
			{
				Created(this, e);
			}
		}
	}

	/// <summary>Provides a custom user-defined edit mask.</summary>
	public class UserMaskStringProvider : IMaskStringProvider
	{
		private readonly string _maskString;

		public UserMaskStringProvider(string maskString)
		{
			if (maskString == null || maskString.Length == 0)
			{
				throw new ArgumentNullException("maskString");
			}
			_maskString = maskString;
		}

		public string GetMaskString(FormatType type, object instance)
		{
			return _maskString;
		}
	}
}
