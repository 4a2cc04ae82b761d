/*
 * Sends each attachment of a message as its own HTTP POST to the configured base URI, extended by
 * the recipient URI. Subject, message id, file name, sender and recipient go in custom headers,
 * with optional Basic authentication. Initialize must supply an HttpSendChannel first. No
 * exception leaves SendMessage: a WebException is recorded as code 4712 and any other exception as
 * 4711. A failing attachment does not stop the later ones, and a later success does not clear an
 * earlier error, so the state shows the last error met.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Web;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Channels
{
	/// <summary>
	/// Sendet HttpAufruffe.
	/// </summary>
	public class HttpChannelSender: IChannelSender
	{
		#region construction and baseclass overrides
		/// <summary>
		/// Standardkonstruktor.
		/// </summary>
		public HttpChannelSender()
		{
		}
		/// <summary>
		/// Initialisierung des Kanals.
		/// </summary>
		/// <param name="channelConfig">Ein HttpSendChannel.</param>
		public void Initialize(IChannel channelConfig)
		{
			_channelConfig = channelConfig as HttpSendChannel;
		}
		#endregion
		#region IChannelSender implementation
		/// <summary>
		/// Versendet eine Nachricht.
		/// </summary>
		/// <param name="cm">Die Nachricht.</param>
		/// <returns>Ein neues SimpleChannelStateInfo.</returns>
		public IChannelMessageStateInfo SendMessage(IChannelMessage cm)
		{
			SimpleChannelStateInfo stateInfo = new SimpleChannelStateInfo();
			stateInfo.Message = cm;
			string responseString = null;
			Stream reqStream = null;
      string senderString = null;
      string recipientString = null;
      if(cm.Sender != null)
      {
        senderString = cm.Sender.Uri;
      }
      if(cm.Recipient != null)
      {
        recipientString = cm.Recipient.Uri;
      }

			try
			{
				foreach(IChannelAttachment attachment in cm.Attachments)
				{
					string targetUrl = _channelConfig.BaseURI;
					// check supplied recipient
					if(cm.Recipient != null)
					{
						string tmp = cm.Recipient.Uri;
						if(tmp != null && tmp != string.Empty)
						{
							if(tmp[0] == '/') 
							{
								// strip off the leading '/'
								tmp = tmp.Substring(1);
							}
							targetUrl += tmp;
						}
					}
					// A failure while setting headers is recorded, but the send is still
					// attempted.
					HttpWebRequest httpRequest = WebRequest.Create(targetUrl) as HttpWebRequest;
          try
          {
            httpRequest.Method = "POST";
            httpRequest.ContentLength = attachment.Size;
            httpRequest.ContentType = _channelConfig.MimeType;
            httpRequest.KeepAlive = false;
            httpRequest.Expect = string.Empty;
            httpRequest.UserAgent= "Mozilla/4.0 [en] (WinNT; I)";
			      httpRequest.Accept = "image/gif, */*";
            if(_channelConfig.HttpVersion == "1.1")
            {
              httpRequest.ProtocolVersion = new Version(1,1);
            }
            else
            {
              httpRequest.ProtocolVersion = new Version(1,0);
            }
            httpRequest.Headers["Subject"] = cm.Subject;
            httpRequest.Headers["Message-Id"] = cm.MessageId;
            if(attachment.FileName != null)
            {
              httpRequest.Headers["Filename"] = attachment.FileName;
            }
            if(senderString != null)
            {
              httpRequest.Headers["From"] = senderString;
            }
            if(recipientString != null)
            {
              httpRequest.Headers["To"] = recipientString;
            }
          }
          catch(WebException webEx)
          {
            stateInfo.ErrorCode = 4712;
            stateInfo.ErrorText = webEx.Message;
          }
          catch(Exception ex)
          {
            stateInfo.ErrorCode = 4711;
            stateInfo.ErrorText = ex.Message;
          }
          if(_channelConfig.Authenticate)
          {
            // Basic credentials: "user:password", encoded as ASCII and then Base64.
            string val = _channelConfig.AuthenticateUser + ":" + _channelConfig.AuthenticatePassword;
            httpRequest.Headers["Authorization"] = "Basic " + Convert.ToBase64String(new ASCIIEncoding().GetBytes(val));
          }
          try
          {
            reqStream = httpRequest.GetRequestStream();
            // Writes exactly Size bytes, the same count that was given as ContentLength.
            NetTools.WriteThrough(attachment.Content,(int)attachment.Size,reqStream);
            reqStream.Close();
            reqStream = null;
            // An error status makes GetResponse throw a WebException, which is recorded as 4712.
            // The response text itself does not affect success.
            WebResponse wr = httpRequest.GetResponse();
            StreamReader sr = new StreamReader(wr.GetResponseStream());
            responseString = sr.ReadToEnd().Trim();
            sr.Close();
            wr.Close();
          }
          catch(WebException webEx)
          {
            stateInfo.ErrorCode = 4712;
            stateInfo.ErrorText = webEx.Message;
            if(responseString != null)
            {
              stateInfo.ErrorText += "\r\nRespose : \r\n"+responseString;
            }
          }
          catch(Exception ex)
          {
            stateInfo.ErrorCode = 4711;
            stateInfo.ErrorText = ex.Message;
            if(responseString != null)
            {
              stateInfo.ErrorText += "\r\nRespose : \r\n"+responseString;
            }
          }
				}
			}
			catch(WebException webEx)
			{
				stateInfo.ErrorCode = 4712;
				stateInfo.ErrorText = webEx.Message;
        if(responseString != null)
        {
          stateInfo.ErrorText += "\r\nRespose : \r\n"+responseString;
        }
			}
			catch(Exception ex)
			{
				stateInfo.ErrorCode = 4711;
				stateInfo.ErrorText = ex.Message;
        if(responseString != null)
        {
          stateInfo.ErrorText += "\r\nRespose : \r\n"+responseString;
        }
			}
      // Closes a request stream that stayed open because writing failed.
      if(reqStream != null)
      {
        reqStream.Close();
      }
			return stateInfo;
		}
		#endregion
		#region IChannel Implementation
		/// <summary>
		/// Liefert die Kanalkonfiguration zurück.
		/// </summary>
		public IChannel ChannelConfig
		{
			get{return _channelConfig;}
		}
		#endregion
		private HttpSendChannel _channelConfig;

	}
}
