using System;

namespace nsoftware.SynoVel {
/// <summary>
/// Data for checking the server certificate. The handler gives its decision through Accept.
/// </summary>
public class As3receiverSSLServerAuthenticationEventArgs : EventArgs {

	#region Properties
  
  
  	/// <summary>
	/// The certificate, in BASE64 encoded form.
  	/// </summary>
	public byte[] CertEncodedB {
  	get { 
  	{
    		return _CertEncodedB; 
    	}
  	}
	}
  	
  	/// <summary>
	/// The certificate, in BASE64 encoded form.
  	/// </summary>
	public string CertEncoded {
  	get { 
  	{
		// Converted from the bytes on every read.
		return nsoftware.core.j2cs.ByteConverter.ToText(CertEncodedB); 
    	}
  	}
	}
  	

  	/// <summary>
  	/// The subject of the certificate.
  	/// </summary>
  	public string CertSubject {
    	get { 
    	{
    		return _CertSubject; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// The name of the certificate issuer.
  	/// </summary>
  	public string CertIssuer {
    	get { 
    	{
    		return _CertIssuer; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// Status from the certificate validation.
  	/// </summary>
  	public string Status {
    	get { 
    	{
    		return _Status; 
    	}
    	}
  	}
  
  	/// <summary>
  	/// Whether the certificate should be accepted.
  	/// </summary>
  	public bool Accept {
    	get { 
    	{
    		return _Accept; 
    	}
    	}
    	// The only writable value here. It starts false, so a handler that never sets it leaves
    	// the certificate unaccepted unless the component set it first.
    	set {
    		
    		_Accept = value;
    	}
  	}
  
  #endregion

  #region Variables
  
  internal byte[] _CertEncodedB = null;
  
  internal string _CertSubject = null;
  
  internal string _CertIssuer = null;
  
  internal string _Status = null;
  
  internal bool _Accept = false;
  
  #endregion
}
}
