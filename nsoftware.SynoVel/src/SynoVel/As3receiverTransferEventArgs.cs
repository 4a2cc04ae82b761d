using System;

namespace nsoftware.SynoVel {
/// <summary>
/// Progress data for each chunk of a transfer.
/// </summary>
public class As3receiverTransferEventArgs : EventArgs {

	#region Properties
  
  
  	/// <summary>
  	/// Current number of bytes transfered since the start of the transfer.
  	/// </summary>
  	public long BytesTransferred {
    	get { 
    	{
    		return _BytesTransferred; 
    	}
    	}
  	}
  	
  	
	/// <summary>
	/// The text read.
  	/// </summary>
	public byte[] TextB {
  	get { 
  	{
    		return _TextB; 
    	}
  	}
	}
  	
  	/// <summary>
	/// The text read.
  	/// </summary>
	public string Text {
  	get { 
  	{
		// Converted from TextB on every read, so repeated reads repeat the conversion.
		return nsoftware.core.j2cs.ByteConverter.ToText(TextB); 
    	}
  	}
	}
  
  #endregion

  #region Variables
  
  internal long _BytesTransferred = 0;
  
  internal byte[] _TextB = null;
  
  #endregion
}
}
