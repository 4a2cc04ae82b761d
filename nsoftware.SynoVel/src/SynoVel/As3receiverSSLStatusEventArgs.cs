/*
 * Event arguments holding one read-only status message, backed by an internal field that defaults
 * to null.
 */
using System;

namespace nsoftware.SynoVel {
public class As3receiverSSLStatusEventArgs : EventArgs {

	#region Properties
  
  
  	

  	/// <summary>
  	/// The status message.
  	/// </summary>
  	public string Message {
    	get { 
    	{
    		return _Message; 
    	}
    	}
  	}
  
  #endregion

  #region Variables
  
  internal string _Message = null;
  
  #endregion
}
}
