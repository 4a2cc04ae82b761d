using System;
using System.ComponentModel;
using System.Windows.Forms;

using nsoftware.core;
using nsoftware.core.j2cs;


namespace nsoftware.SynoVel{
	/// <summary>
	/// Represents the eventargs supplied with each ConnectionStatus event.
	/// </summary>
	public class As1senderConnectionStatusEventArgs :EventArgs
	{
		/// <summary>
		/// Internal fields are filled by the component before the event fires; the public
		/// properties are read-only.
		/// </summary>
		internal string _ConnectionEvent = null; 
		internal int _StatusCode = 0; 
		internal string _Description = null; 

		/// <summary>
		/// The connection event that occurred.
		/// </summary>
		public string ConnectionEvent
		{		
			get
			     {
				return _ConnectionEvent;
			     }


		}

		/// <summary>
		/// The status code returned by the server.
		/// </summary>
		public int StatusCode
		{		
			get
			     {
				return _StatusCode;
			     }


		}

		/// <summary>
		/// The text description that accompanies StatusCode.
		/// </summary>
		public string Description
		{		
			get
			     {
				return _Description;
			     }


		}


        public As1senderConnectionStatusEventArgs()
        {

        }
	}
	/// <summary>
	/// Represents the eventargs supplied with each EndTransfer event.
	/// </summary>
	public class As1senderEndTransferEventArgs :EventArgs
	{

		public As1senderEndTransferEventArgs()
        {
            
        }
	}
	/// <summary>
	/// Represents the eventargs supplied with each Error event.
	/// </summary>
	public class As1senderErrorEventArgs :EventArgs
	{
		/// <summary>
		/// Zero unless the component sets a code before raising the event.
		/// </summary>
		internal int _ErrorCode = 0; 
		internal string _Description = null; 

		/// <summary>
		/// The code associated with this error.
		/// </summary>
		public int ErrorCode
		{		
			get
			     {
				return _ErrorCode;
			     }


		}
		/// <summary>
		/// A description of the error.
		/// </summary>
		public string Description
		{		
			get
			     {
				return _Description;
			     }


		}


        public As1senderErrorEventArgs()
        {

        }
	}
	/// <summary>
	/// Represents the eventargs supplied with each Header event.
	/// </summary>
	public class As1senderHeaderEventArgs :EventArgs
	{
		internal string _Field = null; 
		internal string _Value = null; 

		/// <summary>
		/// The header field.
		/// </summary>
		public string Field
		{		
			get
			     {
				return _Field;
			     }


		}

		/// <summary>
		/// The header value.
		/// </summary>
		public string Value
		{		
			get
			     {
				return _Value;
			     }


		}


        public As1senderHeaderEventArgs()
        {

        }
	}
	/// <summary>
	/// Represents the eventargs supplied with each PITrail event.
	/// </summary>
	public class As1senderPITrailEventArgs :EventArgs
	{
		/// <summary>
		/// Values other than 0 and 1 are not expected here.
		/// </summary>
		internal int _Direction = 0; 
		internal string _Message = null; 

		/// <summary>
		/// Whether the message was sent (0) or received (1)
		/// </summary>
		public int Direction
		{		
			get
			     {
				return _Direction;
			     }


		}

		/// <summary>
		/// The PI message
		/// </summary>
		public string Message
		{		
			get
			     {
				return _Message;
			     }


		}


        public As1senderPITrailEventArgs()
        {

        }
	}
	/// <summary>
	/// Represents the eventargs supplied with each StartTransfer event.
	/// </summary>
	public class As1senderStartTransferEventArgs :EventArgs
	{

		public As1senderStartTransferEventArgs()
        {
            
        }
	}
	/// <summary>
	/// Represents the eventargs supplied with each Transfer event.
	/// </summary>
	public class As1senderTransferEventArgs :EventArgs
	{
		/// <summary>
		/// Running total rather than the size of the latest chunk.
		/// </summary>
		internal long _BytesTransferred = 0; 
	
		///<summary> 
		///Indicates the total number of bytes that have been sent or received
		///</summary>

		public long BytesTransferred
		{		
			get
			     {
				return _BytesTransferred;
			     }


		}


        public As1senderTransferEventArgs()
        {

        }
	}

	/// <summary>
	/// Represents the eventargs supplied with each SSLServerAuthentication event.
	/// </summary>
	public class As1senderSSLServerAuthenticationEventArgs :EventArgs
	{
		/// <summary>
		/// Null until the component supplies a certificate.
		/// </summary>
		internal byte[] _CertEncodedB = null; 
		///<summary>
		///Returns the certificate encoded in PEM/Base64 format as bytes.
		///</summary>
		
		public byte[] CertEncodedB
		{		
			get
			     {
				return _CertEncodedB;
			     }


		}
		///<summary>
		///Returns the text of the certificate encoded in PEM/Base64 format.
		///</summary>
		
		public string CertEncoded
		{		
			// Converts the byte form on every read, so it tracks the current bytes.
			get
			     {
				return nsoftware.core.j2cs.ipe67a.a(CertEncodedB);			     }


		}
		internal string _CertSubject = null; 
		///<summary>
		///Returns the subject of the certificate.
		///</summary>
		
		public string CertSubject
		{		
			get
			     {
				return _CertSubject;
			     }


		}
		internal string _CertIssuer = null; 
		///<summary>
		///Returns the issuer of the certificate.
		///</summary>
		
		public string CertIssuer
		{		
			get
			     {
				return _CertIssuer;
			     }


		}
		internal string _Status = null; 
		///<summary>
		///Returns the status message delivered from the server.
		///Typically this returns the status of validating the certificate.
		///</summary>
		
		public string Status
		{		
			get
			     {
				return _Status;
			     }


		}
		/// <summary>
		/// Starts false, so the server is rejected unless a handler sets it true.
		/// </summary>
		internal bool _Accept = false; 
		///<summary> 
		///Indicates whether the component should accept the authentication by the remote host. 
		///</summary>

		public bool Accept
		{		
			get
			     {
				return _Accept;
			     }
			// The only settable property, letting a handler pass its decision back to the
			// component.
			set{
				_Accept = value;
			}
		}


        public As1senderSSLServerAuthenticationEventArgs()
        {

        }
	}

	/// <summary>
	/// Represents the eventargs supplied with each SSLStatus event.
	/// </summary>
	public class As1senderSSLStatusEventArgs :EventArgs
	{
		internal string _Message = null; 
		///<summary>
		///Current message from the responder.
		///</summary>
		
		public string Message
		{		
			get
			     {
				return _Message;
			     }


		}


        public As1senderSSLStatusEventArgs()
        {

        }
	}


}
