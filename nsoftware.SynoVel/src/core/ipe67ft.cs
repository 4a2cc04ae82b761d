/*
 * Reads an XML test-request file for one trading partner and then sets up an AS2 session from it
 * before sending. Setters store the partner ID and the payload, test-case, reports, message and
 * auxiliary directories. h parses a file from the test-case directory into currentTestCase, and d,
 * f and a(session) read that result. The parse helpers all pass XPath strings to the one shared
 * doc before reading from it, so the order of calls matters. Most helpers catch their own errors,
 * add a line to nl and return "" or null; n instead throws on a wrong protocol, an unsupported
 * algorithm, or a partner that is on neither side.
 */
using System;
using System.IO;
using System.Web;
using System.Security.Cryptography;
#pragma warning disable CA1416
#pragma warning disable RS0030
#pragma warning disable CA1307

namespace nsoftware.core
{
	// InSitu parses the transaction info file, and performs the InSitu transaction
	/// <summary>
	/// INSITU - contains all methods required to perform the InSitu tests.
	/// </summary>
	/// <remarks>
	/// <para>
	/// InSitu parses the transmission file, and dynamically sets all properties of the AS2 component to perform
	/// the tests.
	/// </para>
	/// <para>There are two types of transmission - sent or received. Sent files are either the payload or MDNs.
	/// Received files are either the payload or MDN.
	/// The InSiTu class behaves differently depending on the transmission mode.</para></remarks>
	internal class ipe67ft : ipe67ef
	{
			// Constants
		private static string DESCRIPTION_XPATH = "/InSituTestRequest/Description";
		/// <summary>
		/// Every payload, originator, recipient, settings and header lookup in n is built on this
		/// prefix.
		/// </summary>
		private static string TRANSMISSION_XPATH = "/InSituTestRequest/Transmission";
		private static string INSTRUCTIONS_XPATH = "/InSituTestRequest/Instructions";
		
		// Properties

		// Trading partner ID
		public string nb = "";

		// Directories for the Payload, test case, reports, and AS2 messages

		private string payloadDir = "";
		private string testCaseDir = "";
		private string reportsDir = "";
		private string messageDir = "";
		private string auxiliaryDir = "";

		/// <summary>
		/// The only document instance; k, e, g, GetAttrValue and n all reuse it, so each call
		/// starts from whatever doc.g call came last.
		/// </summary>
		private ipe67e3 doc = new ipe67e3(null, new object());

	
		// Debug info
		public string nl = "";
		/// <summary>
		/// Stays null until h succeeds; while it is null, d and f return "" and a(session) fails
		/// with "No test case!".
		/// </summary>
		private ipe67j currentTestCase = null;

		/// <summary>
		/// Compared with ParticipantID attributes using an exact, case-sensitive Equals. Missing
		/// attributes read as "", so while nb is still "" they match it.
		/// </summary>
		public void d(string partnerID)
		{
			nb = partnerID;
		}

		public void j(string dir)
		{
			// A trailing backslash is added so file names can be joined directly: j("C:\\in")
			// stores "C:\\in\\", and payload "a.edi" becomes "C:\\in\\a.edi".
			if(!dir.EndsWith ("\\")) {dir+="\\";}
			payloadDir = dir;
		}
		public string c()
		{
			return payloadDir;
		}

		public void f(string dir)
		{
			if(!dir.EndsWith ("\\")) {dir+="\\";}
			testCaseDir = dir;
		}
		public string a()
		{
			return testCaseDir;
		}

		public void c(string dir)
		{
			if(!dir.EndsWith ("\\")) {dir+="\\";}
			reportsDir = dir;
		}
		public string e()
		{
			return reportsDir;
		}

		public void i(string dir)
		{
			if(!dir.EndsWith ("\\")) {dir+="\\";}
			messageDir = dir;
		}

    
		public void l(string dir)
		{
			if(!dir.EndsWith ("\\")) {dir+="\\";}
			auxiliaryDir = dir;
		}
		public string b()
		{
			return auxiliaryDir;
		}

		// **************************************************************************
		// Parsing

		// Parses the information needed for this trading partner from a TestReports element

		public ipe67cg k (string element)
		{
			// Returns null for an element owned by another participant and also for any exception,
			// so callers cannot tell these cases apart.
			try {
				ipe67cg retVal = new ipe67cg();

				doc.g(nsoftware.core.j2cs.ipe67d.a(element));

				string partner = GetAttrValue(element, "ParticipantID");

				if(!partner.Equals (nb))
				{
					// No need to evaluate the report - it's for another partner
					return null;
				}

				string participantRequirement = GetAttrValue(element, "Requirement");
				string responseID = GetAttrValue(element, "ResponseID");

				// A Requirement value other than these three leaves retVal.a at its default;
				// ResponseID is copied whether or not it is empty.
				if(participantRequirement.Equals ("Always"))			{ retVal.a=ipe67ef.a;}
				else if(participantRequirement.Equals ("Optional"))		{ retVal.a=ipe67ef.c;}
				else if(participantRequirement.Equals ("WhenFailed"))	{ retVal.a=ipe67ef.b;}
				retVal.b=responseID;

				return retVal;
			}
			catch (System.Exception )
			{
				return null;
			}
		}

		// Parses information needed to parse an Upload element

		public ipe67aq e (string element)
		{
			try {
				// The null from k, meaning another partner or an error, is passed on unchanged.
				// The cast makes the first assignment use the member a as declared on ipe67cg.
				ipe67cg testReport = k (element);
				if(testReport == null) return null;

				ipe67aq retVal = new ipe67aq();
				((ipe67cg)retVal).a=testReport.a;
				retVal.b=testReport.b;
				
				string format = GetAttrValue(element, "Format");
				if(format.Equals ("Transport"))	{ retVal.a=ipe67ef.d;}
				else if(format.Equals ("Payload")) { retVal.a=ipe67ef.e;}

				return retVal;
			}
			catch (System.Exception e)
			{
				nl+="[InSitu.cs] ParseUploadInstructions - Error: " + e.Message + "\r\n";
				return null;
			}
		}

		/// <summary>
		/// Returns null when the element belongs to another participant. Its Report and Upload
		/// children are parsed separately, so either field can be null while the other is set.
		/// </summary>
		public ipe67er m(string element)
		{
			string ownerID = GetAttrValue (element, "ParticipantID");
			if(!ownerID.Equals (nb)) return null;

			ipe67er send = new ipe67er();
			send.a=k (element+"/Report");
			send.b=e (element+"/Upload");
			return send;
		}

		/// <summary>
		/// Builds on the same Report/Upload parsing as m, then walks the element's children to
		/// collect the Verify entries.
		/// </summary>
		public ipe67a9 g(string element)
		{
			string ownerID = GetAttrValue (element, "ParticipantID");
			if(!ownerID.Equals (nb)) return null;

			ipe67a9 receive = new ipe67a9();
			receive.a=k (element + "/Report");
			receive.b=e (element + "/Upload");

			try
			{
				doc.g(nsoftware.core.j2cs.ipe67d.a(element));

				// doc.ae() is read once, in the initializer, right after doc.g(element). Inside
				// the loop doc is pointed at each child, so the count has to be taken before that.
				for(int itemCount=doc.ae(), i=1;i<=itemCount;i++)
				{
					string current=element + "/[" + i + "]";
					doc.g(nsoftware.core.j2cs.ipe67d.a(current));

					// VerificationAspect picks the slot: Encryption goes to c, Signature to d and
					// Compression to e. A later Verify with the same aspect overwrites an earlier
					// one.
					if(doc.af().c("Verify"))
					{
						string verificationAspect = GetAttrValue(current, "VerificationAspect");
						if(verificationAspect.Equals ("Encryption"))
						{
							receive.c=k(current);
						}
						else if (verificationAspect.Equals ("Signature"))
						{
							receive.d=k(current);
						}
						else if (verificationAspect.Equals ("Compression"))
						{
							receive.e=k(current);
						}
					}	
				}
			}
			catch (System.Exception e)
			{
				// Children parsed before the error keep their values, and receive is still
				// returned.
				nl+="[InSitu.cs] ParseReceiveInstructions - Error: " + e.Message + "\r\n";
			}
			return receive;
		}

		// Gets the value for the specific attribute inside the element selected
		private string GetAttrValue (string strElement, string strAttr)
		{
			try
			{
				// Both a missing element and a missing attribute come back as "", with only the nl
				// log showing any difference.
				doc.g(nsoftware.core.j2cs.ipe67d.a(strElement));
				return SearchAttrs (strAttr);
			}
			catch (System.Exception e)
			{
				nl+="[InSitu.cs] GetAttrValue - Error: " + e.Message + "\r\n";
				return "";
			}				
		}

		private string SearchAttrs (string attrName)
		{
			// Attribute indexes passed to doc start at 1, so the loop index is shifted by one. The
			// first match wins.
			for(int attrCount=0;attrCount<doc.aa();attrCount++)
			{
				if(doc.c(attrCount+1).c(attrName))
				{
					return nsoftware.core.j2cs.ipe67d.a(doc.b(attrCount+1));
				}
			}
			return "";
		}

		// 1 and true are equal in this application
		private bool GetBool (string text)
		{
			// Only the exact text "true" or "1" counts; "True", "yes" and "" all give false.
			return (text.Equals("true") || text.Equals("1"));
		}

		// Parses the trading partner's transaction instructions
		public ipe67j n (string strFilename)
		{
			// n resets doc, loads the file, checks that Protocol is AS2 and then fills
			// instructions field by field. Any exception not caught here reaches the caller of h.
			nl+="[InSitu.cs] Parse XML requested. Filename: " + strFilename + "\r\n";
			ipe67j instructions = new ipe67j();
			instructions.w = null;

			// Open document
			doc.ab();
			doc.f(true);
			doc.h(nsoftware.core.j2cs.ipe67d.a(strFilename));
			doc.g(nsoftware.core.j2cs.ipe67d.a(DESCRIPTION_XPATH + "/TargetParticipant"));
			string transmissionTradingPartnerGUID = nsoftware.core.j2cs.ipe67d.a(doc.ad());

			string protocol = GetAttrValue (DESCRIPTION_XPATH + "/Reason" , "Protocol");
			if(!protocol.Equals ("AS2")) { throw new System.Exception("Wrong protocol.");}

			// the payload filename already exists in the system
			instructions.p = GetAttrValue (TRANSMISSION_XPATH + "/Payload" , "Filename");

			// calculate hash of the original file
			FileStream fileHash = new FileStream (c() + instructions.p ,FileMode.Open);
			// The whole payload is read into memory; the checked cast throws OverflowException for
			// files longer than int.MaxValue bytes. The SHA-1 of these bytes is stored in r.
			byte[] hashInput = new byte[checked((int)fileHash.Length)];
			fileHash.Read (hashInput, 0, hashInput.Length);
			fileHash.Close();
			System.Security.Cryptography.SHA1CryptoServiceProvider SHA1Hasher = new SHA1CryptoServiceProvider();
			instructions.r = SHA1Hasher.ComputeHash(hashInput);
			hashInput = null;
			System.GC.Collect();

			// Type is lower-cased after the prefix: "XML" gives "application/xml" and "Binary"
			// gives "application/binary", which the next line replaces with
			// "application/octet-stream".
			instructions.q = "application/" + GetAttrValue (TRANSMISSION_XPATH + "/Payload" , "Type").ToLower();
			if(instructions.q.Equals ("application/binary")) { instructions.q = "application/octet-stream";}

			instructions.b = GetAttrValue (TRANSMISSION_XPATH + "/Originator" , "ParticipantID");
			instructions.c = GetAttrValue (TRANSMISSION_XPATH + "/Recipient" , "ParticipantID");

			instructions.y = false;
			instructions.x = false;
			// x and y are set independently, so both are true when the originator and the
			// recipient IDs both equal nb.
			if(instructions.b.Equals (nb))
			{
				instructions.x = true;
			}
			if(instructions.c.Equals (nb))
			{
				instructions.y = true;
			}
			nl+="[InSitu.cs] Sender: " + instructions.b + "; Receiver: " + instructions.c + "\r\n";

			if(!instructions.x && !instructions.y)
			{
				throw new System.Exception("Target system is not the originator or recipient.");
			}

			// An absent attribute reads as "" and so turns each flag off.
			instructions.f = GetBool(GetAttrValue (TRANSMISSION_XPATH + "/Settings/Transport/HTTP" , "TLS"));
			instructions.g = GetBool(GetAttrValue (TRANSMISSION_XPATH + "/Settings/PayloadSecurity" , "Compression"));
			instructions.h = GetBool(GetAttrValue (TRANSMISSION_XPATH + "/Settings/PayloadSecurity" , "Signed"));
			instructions.i = GetBool(GetAttrValue (TRANSMISSION_XPATH + "/Settings/PayloadSecurity" , "Encrypted"));

			nl+="[InSitu.cs] Security: SSL: " + instructions.f + " Compression: " + instructions.g + "Sign: " + instructions.h + " Encrypt: " + instructions.i + "\r\n";

			if(instructions.i)
			{
				// The algorithm is read and checked only when its flag is set; otherwise j and k
				// keep their defaults.
				instructions.j = GetAttrValue (TRANSMISSION_XPATH + "/Settings/PayloadSecurity/Encryption/SymmetricAlgorithm" ,"Name");
				if(!instructions.j.Equals ("3DES")) { throw new System.Exception("Unsupported symmetric algorithm.");}
			}
			if(instructions.h)
			{
				instructions.k = GetAttrValue (TRANSMISSION_XPATH + "/Settings/PayloadSecurity/Signature/HashAlgorithm" , "Name");
				if(!instructions.k.Equals ("SHA-1")) { throw new System.Exception("Unsupported hashing algorithm.");}
			}

			// If there are no MDN settings we must still broadcast the payload.
			try {
				// l becomes true only if all three statements finish. GetAttrValue catches its own
				// errors, so only this doc.g call can make l false.
				doc.g(nsoftware.core.j2cs.ipe67d.a(TRANSMISSION_XPATH + "/Settings/MDN"));
				instructions.m = GetBool(GetAttrValue (TRANSMISSION_XPATH + "/Settings/MDN", "Signed"));
				instructions.n = GetBool(GetAttrValue (TRANSMISSION_XPATH + "/Settings/MDN", "Sync"));
				instructions.l = true;
			} catch (System.Exception )
			{
				instructions.l = false;
			}

			// determine whether or not http or https should be used for the delivery method of the async MDN
			if(instructions.l && (instructions.n == false)) // check if async mdn and if the sync member is set to false
			{
				try{
					string asyncDeliveryOption = (string)GetAttrValue (TRANSMISSION_XPATH + "/Settings/MDN" , "Receipt-Delivery-Option");
					if(asyncDeliveryOption.Equals(""))
					{
						nl+="[InSitu.cs] Error: No Receipt-Delivery-Option for async MDN.\r\n";
						instructions.o = false;
					}
					else
					{
						nl+="[InSitu.cs] ReceiptDeliveryOption in test case: " + asyncDeliveryOption + "\r\n";
						instructions.o = (asyncDeliveryOption.ToUpper().IndexOf("HTTPS") != -1);
					}
				} catch (System.Exception )
				{
				}
			}

			instructions.d = GetAttrValue (TRANSMISSION_XPATH + "/Settings/Headers" , "AS2-From");
			instructions.e = GetAttrValue (TRANSMISSION_XPATH + "/Settings/Headers" , "AS2-To");
			nl+="[InSitu.cs] AS2From: " + instructions.d + "; AS2To: " + instructions.e + "\r\n";

			// Now check which items we are asked to test
			doc.g(nsoftware.core.j2cs.ipe67d.a(INSTRUCTIONS_XPATH));
			// Entries owned by other participants are skipped. A Send Payload or Receive MDN entry
			// is used when nb is the originator; a Send MDN or Receive Payload entry is used when
			// nb is the recipient.
			for(int itemCount=doc.ae(), i=1;i<=itemCount;i++)
			{
				string current=INSTRUCTIONS_XPATH + "/[" + i + "]";
				string ownerID = GetAttrValue(current, "ParticipantID");
				if(!ownerID.Equals (nb))
				{
					continue;
				}
				doc.g(nsoftware.core.j2cs.ipe67d.a(current));

				if(doc.af().c("Send"))
				{
					if(instructions.x == true)
					{
						if(GetAttrValue(current, "DataType").Equals ("Payload"))
						{
							instructions.s=m(current);
						}
					}
					if(instructions.y == true)
					{
						if(GetAttrValue(current, "DataType").Equals ("MDN"))
						{
							instructions.t=m(current);
						}
					}
				}	
				if(doc.af().c("Receive"))
				{
					if(instructions.x == true)
					{
						if(GetAttrValue(current, "DataType").Equals ("MDN"))
						{
							instructions.v=g (current);
						}
					}
					if(instructions.y == true)
					{
						if(GetAttrValue(current, "DataType").Equals ("Payload"))
						{
							instructions.u=g (current);
						}
					}
				}
				if(doc.af().c("EvaluateTest"))
				{
					// An EvaluateTest entry fills w; if there are several, the last one wins.
					instructions.w=k (current);
				}

			}
			nl+="[InSitu.cs] XML was successfully parsed.\r\n";

			return instructions;

		}  // parseXML			

		// Parses the XML InSitu Test Instructions File
		public void h(string filename)
		{
			// The bare file name is kept in a so that a(ipe67j) can find the file again in both
			// directories.
			currentTestCase=n(testCaseDir+filename);
			currentTestCase.a=filename;
		}

		public string d()
		{
			return currentTestCase==null?"":currentTestCase.d;
		}

		public string f()
		{
			return currentTestCase==null?"":currentTestCase.e;
		}
		/// <summary>
		/// File.Copy with two arguments does not overwrite. If a report of the same name already
		/// exists, the copy fails and the test-case file is left in place.
		/// </summary>
		public string a(ipe67j testCase)
		{
			string currentFilename = testCase.a;

			// moves old test cases out of the way
			string ret="";
			// The file is copied to the reports folder and then deleted only if the copy succeeded.
			// Errors are joined with " | ", and the result is "" when both steps succeed.
			try { System.IO.File.Copy (testCaseDir+currentFilename ,reportsDir+currentFilename); }
			catch (System.Exception e)
			{
				ret+= e.Message;
				return ret;
			}
			try { System.IO.File.Delete (testCaseDir+currentFilename); } catch (System.Exception e){ret+= " | " + e.Message;}
			return ret;
		} // purgeFiles

		// This method sets up and performs the actual InSitu test
		public string a(ipe67au session)
		{
			// Errors while setting up return " ERROR: " with nl attached. Errors from session.bq
			// use the other format below, and success returns "OK".
			try {
				if(currentTestCase == null) {throw new System.Exception("No test case!");}

				session.kv=nsoftware.core.j2cs.ipe67d.a(payloadDir+currentTestCase.p);
				session.kw=nsoftware.core.j2cs.ipe67d.a(currentTestCase.q);
				session.kx=nsoftware.core.j2cs.ipe67d.a(currentTestCase.d);
				session.ky=nsoftware.core.j2cs.ipe67d.a(currentTestCase.e);
				session.r=nsoftware.core.j2cs.ipe67d.a(messageDir);
				nl=nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nl), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("[InSitu.cs] Performing test. AS2From: "), session.kx), nsoftware.core.j2cs.ipe67d.a("; AS2To = ")), session.ky), nsoftware.core.j2cs.ipe67d.a("\r\n"))));

				// get the trading partner information
				lantaRix.TradingPartners tradingpartners;
				tradingpartners = lantaRix.TradingPartners.Load();
				// The lookup key is the AS2-To value after RemoveSpecialCharacters, so stored
				// partner keys must be in that same form.
				string searchpartner = lantaRix.Common.RemoveSpecialCharacters(nsoftware.core.j2cs.ipe67d.a(session.ky));
				lantaRix.TradingPartners.PartnerInfo partnerinfo;
				partnerinfo = tradingpartners.Partners[searchpartner];

				if (partnerinfo == null)
				{
					throw new System.Exception(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("No trading partner found for "), session.ky)));
				}

				lantaRix.PersonalInfo personalinfo;
				personalinfo = lantaRix.PersonalInfo.Load();

				if (personalinfo == null)
				{
					throw new System.Exception("Could not load personal information.");
				}

				// copy the trading partner info into the component
				if (currentTestCase.f) 
				{
					// The TLS flag selects SSLConnectUrl. SSLCertTrust "Partner" passes the
					// encryption certificate, "Other" passes the SSL certificate, and any other
					// value passes neither.
					session.av(nsoftware.core.j2cs.ipe67d.a(partnerinfo.SSLConnectUrl));	
					if (partnerinfo.SSLCertTrust.Equals("Partner") )
					{
						((ipe67c3)session).d(System.Text.Encoding.ASCII.GetBytes(partnerinfo.EncryptionCertEncoded));
					}
					else if (partnerinfo.SSLCertTrust.Equals("Other"))
					{
						((ipe67c3)session).d(System.Text.Encoding.ASCII.GetBytes(partnerinfo.SSLCertEncoded));
					}
				}
				else{
					session.av(nsoftware.core.j2cs.ipe67d.a(partnerinfo.ConnectUrl));
				}

				if (currentTestCase.g) 				
				{
					session.n(1); 
				}

				// The partner's encryption certificate is passed on every run; only when
				// encryption is off is session.ad also called with "".
				session.j(ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(partnerinfo.EncryptionCertEncoded)));

				if (currentTestCase.h)
				{
					session.e(2);						
					// The certificate path is resolved through HttpContext.Current.Server.MapPath,
					// so signing needs a current HTTP request. Without one, HttpContext.Current is
					// null and the error lands in the setup catch.
					session.i(ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(HttpContext.Current.Server.MapPath(personalinfo.CertPath))));
					session.am(nsoftware.core.j2cs.ipe67d.a(personalinfo.CertPassword));
					session.ae(nsoftware.core.j2cs.ipe67d.a(personalinfo.CertSubject));
				}
				if (!currentTestCase.i) 
				{
					session.ad(nsoftware.core.j2cs.ipe67d.a(""));
				}

				if (currentTestCase.l) 
				{
					// MDN settings apply only when the test case has an MDN element. An unsigned
					// MDN passes "" to aj; otherwise SigningCertSame chooses between the
					// encryption and the signing certificate.
					session.ab(session.kx);

					if (!currentTestCase.m)	
					{
						session.aj(nsoftware.core.j2cs.ipe67d.a(""));
					}
					else if (partnerinfo.SigningCertSame == true) 
					{
						session.f(ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(partnerinfo.EncryptionCertEncoded)));
					}
					else 
					{
						session.f(ipe67b5.b(nsoftware.core.j2cs.ipe67d.a(partnerinfo.SigningCertEncoded)));
					}

					if (!currentTestCase.n)
					{
						// For an asynchronous MDN, o from n picks between the SSL and the plain
						// async MDN URL from personal info.
						if (currentTestCase.o)
						{
							session.ao(nsoftware.core.j2cs.ipe67d.a(personalinfo.AsyncMdnSslUrl));
						}
						else
						{
							session.ao(nsoftware.core.j2cs.ipe67d.a(personalinfo.AsyncMdnUrl));
						}
					}
				}
		
				nl+="[InSitu.cs] Set all InSitu configuration.";
				// The session gets both the test case and this object before bq runs.
				session.a(currentTestCase);
				session.a(this);
			}

			catch (System.Exception ex) 
			{
				return " ERROR: " + ex.Message + "; \r\nDebug Info: " + nl;
			}

			try {
				session.bq();
				nl+="[InSitu.cs] InSitu test was successful.";
				return "OK";
			}
			catch (System.Exception ex)
			{
				// Send errors report the session's "debuginfo" value instead of nl.
				return nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("[InSitu.cs] ERROR in InSitu: "), session.bi(nsoftware.core.j2cs.ipe67d.a("debuginfo"))), nsoftware.core.j2cs.ipe67d.a(" - ")), nsoftware.core.j2cs.ipe67d.a(ex.Message)));
			}
		}  // inSitu
	
	} // class insitu

}
