using System;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Flag values; DoReconnect contains the UseAdapterReconnectOption bit, so testing that bit
	/// also matches DoReconnect.
	/// </summary>
	[Flags]
	public enum DbConnectionOptionsType
	{

		/* 
		 * use different Attributes for different behaviour in all divided connects descriptions
		 * action may be redundant because preAction only make this it self
		 */ 
		 		
		NoReconnect = 0x00,

		//time of use: connection init

		DontConnectDuringConnect = (1 << 0),
		
		//time of use: LastAction & StartTransaction

		// This will disconnect the tranaction. We don't know the reconnect semantic
		// for diconnect after starting a transaction.
		
		UseAdapterReconnectOption = (1 << 2),

		// this will do a reconnect in these actions 
		// 
		// This will reconnect the tranaction. We don't know the reconnect semantic
		// for reconnecting after starting a transaction.
		// After a reconnect, the apdapter re-start the transaction

		DoReconnect = (1 << 3) + (1 << 2)
	}
}
