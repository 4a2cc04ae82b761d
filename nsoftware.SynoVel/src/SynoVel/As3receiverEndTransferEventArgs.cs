/*
 * Event arguments with no properties, so the event carries no data.
 */
using System;

namespace nsoftware.SynoVel {
public class As3receiverEndTransferEventArgs : EventArgs {

	#region Properties
  #endregion
}
}
