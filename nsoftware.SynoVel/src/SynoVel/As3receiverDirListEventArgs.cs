using System;

namespace nsoftware.SynoVel {
/// <summary>
/// Data for one directory entry per notification. All values are read-only to handlers.
/// </summary>
public class As3receiverDirListEventArgs : EventArgs {

	#region Properties
  
  
  	

  	/// <summary>
  	/// The raw directory entry line from the server.
  	/// </summary>
  	public string DirEntry {
    	get { 
    	{
    		return _DirEntry; 
    	}
    	}
  	}
  	
  	/// <summary>
  	/// The name of the file/folder entry.
  	/// </summary>
  	public string FileName {
    	get { 
    	{
    		return _FileName; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// Indicates whether the entry is a directory.
  	/// </summary>
  	public bool IsDir {
    	get { 
    	{
    		return _IsDir; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// The size (in bytes) of the file/folder entry. May not be supported by all servers.
  	/// </summary>
  	public long FileSize {
    	get { 
    	{
    		return _FileSize; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// The timestamp for the file/folder entry.  May not be supported by all servers.
  	/// </summary>
  	public string FileTime {
    	get { 
    	{
    		return _FileTime; 
    	}
    	}
  	}
  
  #endregion

  #region Variables
  
  internal string _DirEntry = null;
  
  internal string _FileName = null;
  
  internal bool _IsDir = false;
  
  /// <summary>
  /// Stays 0, and _FileTime stays null, when the server gives no size or time, so 0 does not prove
  /// an empty file.
  /// </summary>
  internal long _FileSize = 0;
  
  internal string _FileTime = null;
  
  #endregion
}
}
