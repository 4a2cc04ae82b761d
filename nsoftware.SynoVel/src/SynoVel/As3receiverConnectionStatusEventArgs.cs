using System;

namespace nsoftware.SynoVel {
/// <summary>
/// Data for connection status notifications. The fields are internal, so only the component fills
/// them and handlers only read them.
/// </summary>
public class As3receiverConnectionStatusEventArgs : EventArgs {

	#region Properties
  
  
  	

  	/// <summary>
  	/// The current stage of the connection.
  	/// </summary>
  	public string ConnectionEvent {
    	get { 
    	{
    		return _ConnectionEvent; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// A numeric HTTP result code.
  	/// </summary>
  	public int StatusCode {
    	get { 
    	{
    		return _StatusCode; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// The description of the HTTP result code.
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
  
  internal string _ConnectionEvent = null;
  
  /// <summary>
  /// Stays zero until a status code is set.
  /// </summary>
  internal int _StatusCode = 0;
  
  internal string _Description = null;
  
  #endregion
}
}
