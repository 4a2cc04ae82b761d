/*
 * Event arguments exposing an error code and description as read-only properties over internal
 * fields set within the assembly; these default to zero and null.
 */
using System;

namespace nsoftware.SynoVel {
public class As3receiverErrorEventArgs : EventArgs {

	#region Properties
  
  
  	

  	/// <summary>
  	/// The error code.
  	/// </summary>
  	public int ErrorCode {
    	get { 
    	{
    		return _ErrorCode; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// The error description.
  	/// </summary>
  	public string Description {
    	get { 
    	{
    		return _Description; 
    	}
    	}
  	}
  
  #endregion

  #region Variables
  
  internal int _ErrorCode = 0;
  
  internal string _Description = null;
  
  #endregion
}
}
