/*
 * Event arguments with no properties, so the event carries no data.
 */
using System;

namespace nsoftware.SynoVel {
public class As3receiverStartTransferEventArgs : EventArgs {

	#region Properties
  #endregion
}
}
