using System;
using System.Windows.Forms;
using Quavito.Eva.Gui.KeyService;

namespace Quavito.Eva.Gui
{
	/// <summary>
	/// Represents the key manager for all the controls in a control collection.
    /// </summary>
	public class KeyNavigationStrategyControl : KeyNavigationStrategy
	{

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="KeyNavigationStrategyControl" /> class.
		/// </summary>
		/// <param name="adapter">The KeyNavigationAdapter where to handle key events.</param>
		/// <param name="control">The Control where to listen to.</param>
		public KeyNavigationStrategyControl(KeyNavigationAdapter adapter, Control control) : base(adapter, control)
		{

		}

		/// <summary>
		/// Attatches this adapter to a <see cref="KeyService" />.
		/// </summary>
		/// <param name="keyService">The key service.</param>
		/// <exception cref="ArgumentNullException">Thrown when a null value is encountered.</exception>
		public override void Attach(KeyService.KeyService keyService)
		{
			if (keyService == null)
			{
				throw new ArgumentNullException("keyService");
			}
			if (Control != null)
			{
				// A control without children listens itself; a container instead attaches each
				// direct child, not deeper ones.
				if (Control.Controls.Count == 0)
				{
					base.Attach(keyService);
				}
				else
				{
					foreach (Control ctrl in Control.Controls)
					{
						keyService.AttachListener(this, ctrl);
					}
				}
			}
		}

		/// <summary>
		/// Detaches the adapter from a key service.
		/// </summary>
		/// <param name="keyService">The key service.</param>
		/// <exception cref="ArgumentNullException">Thrown when a null value is encountered.</exception>
		public override void Detach(KeyService.KeyService keyService)
		{
			if (keyService == null)
			{
				throw new ArgumentNullException("keyService");
			}
            // Must mirror Attach, so a child added in between is detached without ever having been
            // attached.
            if (Control != null)
            {
                if (Control.Controls.Count == 0)
                {
                    base.Detach(keyService);
                }
                else
                {
                    foreach (Control ctrl in Control.Controls)
                    {
                        keyService.DetachListener(this, ctrl);
                    }
                }
            }
        }
	}
}
