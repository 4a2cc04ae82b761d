using System;

namespace nsoftware.SynoVel {
/// <summary>
/// One line of the protocol trace per notification. Direction is a raw int whose values come from
/// the component.
/// </summary>
public class As3receiverPITrailEventArgs : EventArgs {

	#region Properties
  
  
  	

  	/// <summary>
  	/// The direction of the data.
  	/// </summary>
  	public int Direction {
    	get { 
    	{
    		return _Direction; 
    	}
    	}
  	}
  	
  	/// <summary>
  	/// A single line from the response or request.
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
  
  internal int _Direction = 0;
  
  internal string _Message = null;
  
  #endregion
}
}
