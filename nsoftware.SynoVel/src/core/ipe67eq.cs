/*
 * Builds HTTP requests from stored settings, sends them over the inherited connection and parses
 * the response through a state machine. The settings include URL parts, headers, credentials,
 * proxy, cookies and body. An action starts in p, which resets per-request state, picks a method
 * from the action code and calls SendRequest or SendRequestWithBody. Those connect, write the
 * bytes from ba, then block in ReceiveResponse under the lock on t. Meanwhile the overridden
 * a(byte[], bool) consumes the status line, headers and body, moving jd from 0 to 3. Once the
 * action ends, p's finally block follows redirects or retries authorization by calling p again. It
 * then rethrows any error still held in eg. Events go to owner when the constructor argument is an
 * ipe67c9, and several are dropped once eg is set.
 */
namespace nsoftware.core
{
	using System;
	using JString = nsoftware.core.j2cs.ipe67d;

	/// <summary>
	/// Response parsing state lives in jd, transferMode, jf, remainingBytes and bytesReceived.
	/// These are reset per action by a1() and p, so one instance runs only one action at a time.
	/// </summary>
	internal class ipe67eq : ipe67c0
	{
		// Constructors
		public ipe67eq(object A_0, object A_1) : base(A_0, A_1)
		{
			// owner stays null for other argument types, and every forwarding method below then
			// does nothing.
			if ((A_0 is ipe67c9))
			{
				this.owner = (ipe67c9) A_0;
			}
			// kp lets ConnectToServer accept an empty scheme, and makes ApplyUrl pass 1 or 3 to
			// base.f.
			this.kp = A_0 is ipe67gh;
			// The three 65536 sizing calls share one try, so an ipe67y from l skips m and w, and
			// construction still continues.
			try
			{
				((ipe67c3) this).l(65536);
				this.m(65536);
				this.w(65536);
			}
			catch (ipe67y)
			{
			}
			((ipe67c3)this).m = 80;
			// Sets port 80, an empty body, empty URL and header strings, empty credentials and
			// zero cookies.
			this.ResetProperties();
		}
		
		// Methods
		public void f(bool A_0)
		{
			// keepAlive is stored before the lock. It also controls the "Connection: close" header
			// that ba writes for version "1.1".
			this.keepAlive = A_0;
			lock (((ipe67d9) this).t)
			{
				// Turning keep-alive off only calls bd() when ao() holds. Turning it on changes
				// nothing else.
				if ((A_0 == false) && this.ao())
				{
					this.bd();
				}
			}
		}
		
		public bool cr()
		{
			return this.keepAlive;
		}
		
		public int c7()
		{
			return this.proxyMode;
		}
		
		public void q(int A_0)
		{
			this.proxyMode = A_0;
		}
		
		/// <summary>
		/// Replaces the URL through av, then runs action 2, which defaults to the POST method in p.
		/// </summary>
		public void at(JString A_0)
		{
			this.av(A_0);
			this.t(2);
		}
		
		/// <summary>
		/// Action 4 runs cu(), which by default calls ResetProperties.
		/// </summary>
		public void cp()
		{
			this.t(4);
		}
		
		/// <summary>
		/// Skips target selection when ao() already holds, so a kept connection is reused. A proxy
		/// wins over the URL server. Without a proxy, the scheme must match "http" through e, or be
		/// empty when kp is set; otherwise ipe67cr 153 is thrown.
		/// </summary>
		private void ConnectToServer()
		{
			if (!(this.ao()))
			{
				if ((this.urlServer.d() == 0))
				{
					throw new ipe67cr(152);
				}
				if ((this.proxyServer.d() > 0))
				{
					this.u(this.proxyServer);
					base.k(this.proxyPort);
				}
				else if (this.urlScheme.e("http"))
				{
					this.u(this.urlServer);
					base.k(this.urlPort);
				}
				else if ((this.urlScheme.e("") && this.kp))
				{
					this.u(this.urlServer);
					base.k(this.urlPort);
				}
				else
				{
					throw new ipe67cr(153);
				}
				this.dh();
			}
			// base.f is cleared on every call, even on a reused connection. Otherwise
			// ReceiveResponse could see the previous response's status line and stop waiting at
			// once.
			lock (((ipe67d9) this).t)
			{
				base.f = null;
				this.j(true);
			}
		}
		
		/// <summary>
		/// requestMethod is saved here because ComputeDigestResponse hashes it into the digest
		/// response.
		/// </summary>
		public byte[] ba(JString A_0)
		{
			this.requestMethod = A_0;
			nsoftware.core.j2cs.ipe67s request;
			// The request line starts with the method and a space. The target is appended later.
			request = new nsoftware.core.j2cs.ipe67s(JString.a(JString.a(A_0, JString.a(" "))));
			
			bool isDefaultPort;
			// The default port depends on ap(): 80 when ap() is 3, otherwise 443. For example,
			// ap() 3 with urlPort 8080 is not default, so ":8080" appears in the proxy target and
			// in Host.
			isDefaultPort = ((this.ap() == 3) ? (this.urlPort == 80) : (this.urlPort == 443));
			if ((this.proxyServer.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(this.urlScheme, JString.a("://")), this.urlServer)));
				if ((isDefaultPort == false))
				{
					request.a(":" + this.urlPort);
				}
			}
			
			JString headerStart;
			// The prefix taken by a(0, 5), read only when otherHeaders.d() exceeds 4, is compared
			// with "host:". A caller-supplied Host header then suppresses the generated one.
			headerStart = JString.a((this.otherHeaders.d() > 4) ? this.otherHeaders.a(0, 5) : "");
			
			bool hasHost;
			hasHost = headerStart.e("host:");
			request.a(JString.a(JString.a(JString.a(JString.a(this.urlPath, JString.a(" HTTP/")), this.httpVersion), ipe67d9.g)));
			if ((hasHost == false))
			{
				request.a(JString.a(JString.a(JString.a(JString.a(JString.a("Host: "), this.urlServer), JString.a((isDefaultPort) ? "" : ":" + this.urlPort)), ipe67d9.g)));
			}
			if ((this.authorization.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("Authorization: "), this.authorization), ipe67d9.g)));
			}
			if ((this.proxyAuthorization.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("Proxy-Authorization: "), this.proxyAuthorization), ipe67d9.g)));
			}
			if ((this.accept.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("Accept: "), this.accept), ipe67d9.g)));
			}
			if ((this.fromHeader.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("From: "), this.fromHeader), ipe67d9.g)));
			}
			if ((this.userAgent.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("User-Agent: "), this.userAgent), ipe67d9.g)));
			}
			if ((this.ifModifiedSince.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("If-Modified-Since: "), this.ifModifiedSince), ipe67d9.g)));
			}
			if ((this.referer.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("Referer: "), this.referer), ipe67d9.g)));
			}
			if ((this.pragma.d() > 0))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("Pragma: "), this.pragma), ipe67d9.g)));
			}
			// Range and "Connection: close" are written only when httpVersion matches jb ("1.1").
			if (this.httpVersion.c(JString.a(ipe67eq.jb)))
			{
				if ((this.range.d() > 0))
				{
					request.a(JString.a(JString.a(JString.a(JString.a("Range: bytes="), this.range), ipe67d9.g)));
				}
				if ((this.keepAlive == false))
				{
					request.a(JString.a(JString.a(JString.a("Connection: close"), ipe67d9.g)));
				}
			}
			
			int i;
			int count;
			// Cookies are joined into one header as name=value pairs separated by "; ". The same
			// index is used in cookieNames and cookieValues, so the two lists must stay the same
			// size.
			if ((this.cq() > 0))
			{
				request.a("Cookie: ").a(this.cookieNames.a(0)).a("=").a(this.cookieValues.a(0));
				for (count = this.cq(), i = 1; (i < count); i = (i + 1))
				{
					request.a("; ").a(this.cookieNames.a(i)).a("=").a(this.cookieValues.a(i));
				}
				
				request.a(JString.a(ipe67d9.g));
			}
			
			long length;
			// The body length is the in-memory postData plus the length from GetPostFileLength.
			// SendRequestWithBody writes the body in that same order.
			length = ((this.postData.Length + this.GetPostFileLength()));
			if (((length > 0L) && (this.contentType.d() > 0)))
			{
				request.a(JString.a(JString.a(JString.a(JString.a("Content-Type: "), this.contentType), ipe67d9.g)));
			}
			// Action 2 always sends Content-Length, so an empty body still gets "Content-Length:
			// 0". Other actions send it only when there is a body.
			if (((length > 0L) || (this.currentAction == 2)))
			{
				request.a(JString.a(JString.a(JString.a("Content-Length: " + length), ipe67d9.g)));
			}
			// otherHeaders is appended as given, after the preparation a7(JString) applied through
			// ipe67c0.b.
			if ((this.otherHeaders.d() > 0))
			{
				request.a(JString.a(this.otherHeaders));
			}
			// One more ipe67d9.g after the last header line closes the header block.
			request.a(JString.a(ipe67d9.g));
			byte[] result;
			result = request.b().f();
			
			return result;
		}
		
		private void SendRequest(JString A_0)
		{
			this.ConnectToServer();
			// The header bytes are kept in kb before being written with l.
			this.kb = this.ba(A_0);
			this.l(this.kb);
			this.ReceiveResponse();
		}
		
		private void SendRequestWithBody(JString A_0)
		{
			this.ConnectToServer();
			this.kb = this.ba(A_0);
			this.l(this.kb);
			// The body is written only when the computed length is positive, first postData and
			// then the content named by base.h. b(0) and a(0) bracket it when no redirect is
			// pending.
			if (((this.postData.Length + this.GetPostFileLength()) > 0L))
			{
				base.k = 0L;
				if ((this.redirectLocation.d() == 0))
				{
					this.b(0);
				}
				if ((this.postData.Length > 0))
				{
					this.b(this.postData, 2);
				}
				if ((base.h.d() > 0))
				{
					base.a(ipe67c0.cField, 2);
				}
				if ((this.redirectLocation.d() == 0))
				{
					this.a(0);
				}
			}
			this.ReceiveResponse();
		}
		
		/// <summary>
		/// Returns the second token from ipe67b, which the callers use as the status code. The
		/// first token is discarded. Any failure, including too few tokens, becomes ipe67cr 151,
		/// and the text is quoted when it is not null.
		/// </summary>
		protected internal JString ay(JString A_0)
		{
			nsoftware.core.j2cs.ipe67b tokens;
			tokens = new nsoftware.core.j2cs.ipe67b(A_0);
			
			try
			{
				tokens.d();
				return tokens.d();
			}
			catch (System.Exception)
			{
				JString message;
				message = (A_0 != null) ? JString.a(JString.a(JString.a("Http protocol error. Cannot parse status line \""), A_0), JString.a("\".")) : JString.a("Http protocol error. Cannot parse status line.");
				throw new ipe67cr(151, message);
			}
		}
		
		/// <summary>
		/// Returns the text after the status code and one following character. For example,
		/// "HTTP/1.1 404 Not Found" has code "404" at index 9, so the text from index 13, "Not
		/// Found", is returned. Errors yield ipe67d9.ef instead of throwing.
		/// </summary>
		protected internal JString a5(JString A_0)
		{
			nsoftware.core.j2cs.ipe67b tokens;
			tokens = new nsoftware.core.j2cs.ipe67b(A_0);
			
			try
			{
				tokens.d();
				JString code;
				code = tokens.d();
				
				return JString.a(A_0.a(A_0.f(JString.a(code)) + code.d() + 1));
			}
			catch (System.Exception)
			{
				return ipe67d9.ef;
			}
		}
		
		private void ReceiveResponse()
		{
			try
			{
				lock (((ipe67d9) this).t)
				{
					// Keeps calling da() until a status line exists that does not start with "1".
					// Interim 1xx responses are therefore waited past.
					while (((base.f == null) || this.ay(base.f).g("1")))
					{
						this.da();
					}
					
					// Waits through d4() until jd reaches 3. For action 3 it stops as soon as jd
					// is 2, because no body is read after the headers.
					while (true)
					{
						if ((this.jd == 3))
						{
							break;
						}
						if (((this.jd == 2) && (this.currentAction == 3)))
						{
							break;
						}
						this.d4();
					}
				}
				
				// CheckStatus runs outside the lock, and df() runs in the finally block even when
				// parsing or status checks throw.
				this.CheckStatus();
			}
			finally
			{
				this.df();
			}
			// The final a(1) event is raised only when body bytes arrived and no redirect is being
			// followed.
			if (((this.bytesReceived != 0L) && (this.redirectLocation.d() == 0)))
			{
				this.a(1);
			}
		}
		
		private void CheckStatus()
		{
			JString status;
			status = this.ay(this.statusLine);
			// When a Range was requested, any status other than "206" fails with ipe67cr 155, even
			// a 2xx.
			if (((this.range.d() > 0) && (status.c("206") == false)))
			{
				throw new ipe67cr(155);
			}
			if (status.g("2") == false)
			{
				// redirectLocation is cleared, which cancels the redirect in p, in three cases.
				// First, a GET or HEAD gets 304 or 305. Second, followRedirects is 0. Third,
				// followRedirects is 2 and the location is absolute with a scheme other than
				// urlScheme followed by ":".
				if ((((this.currentAction == 1) || (this.currentAction == 3)) && (status.c("304") || status.c("305"))) || ((this.followRedirects == 0) || ((this.followRedirects == 2) && (this.redirectLocation.f("://") != -1) && (this.redirectLocation.g(JString.a(JString.a(this.urlScheme, JString.a(":")))) == false))))
				{
					this.redirectLocation = JString.a("");
				}
				if (status.c("401"))
				{
					// Each 401 flips authRetry. A 401 during the retry therefore sets it back to
					// false, which stops p from retrying again.
					this.authRetry = !this.authRetry;
				}
				// Every non-2xx ends as ipe67cr 151 with the text after the first space. For
				// "HTTP/1.1 301 Moved" the message is "HTTP protocol error. 301 Moved.". p treats
				// 151 as the trigger for redirect and auth handling.
				throw new ipe67cr(151, JString.a("HTTP protocol error. " + this.statusLine.a(this.statusLine.b(' ') + 1) + "."));
			}
		}
		
		private long GetPostFileLength()
		{
			// With base.h empty, the file part adds nothing to Content-Length.
			if ((base.h.d() == 0))
			{
				return 0L;
			}
			else
			{
				return new nsoftware.core.j2cs.ipe67x(JString.a(base.h)).h();
			}
		}
		
		/// <summary>
		/// Radix 10 uses Int32.Parse and any other radix uses Convert.ToInt32. Negative results are
		/// rejected like parse failures. For example, "1f4" in base 16 gives 500, while "ffffffff"
		/// parses to -1 and throws ipe67cr 151.
		/// </summary>
		private int ParseNonNegative(JString A_0, int A_1)
		{
			try
			{
				int value;
				value = ((A_1 != 10)) ? System.Convert.ToInt32(JString.a(A_0), A_1) : System.Int32.Parse(JString.a(A_0));
				
				if ((value >= 0))
				{
					return value;
				}
			}
			catch (System.Exception)
			{
			}
			throw new ipe67cr(151, JString.a(JString.a(JString.a("HTTP protocol error. Value "), A_0), JString.a(" not valid.")));
		}
		
		/// <summary>
		/// Extracts the value of name=value from a comma-separated parameter list, dropping the
		/// surrounding quotes, and returns ipe67d9.ef when the name is absent. For example, with
		/// the list realm="a", nonce="n1" and the name nonce, start lands after the opening quote
		/// and the loop reaches the end without a comma. The closing quote is then trimmed, giving
		/// n1.
		/// </summary>
		internal static JString b(JString A_0, JString A_1)
		{
			int start;
			int end;
			int quotes;
			int i;
			
			start = 0;
			end = -1;
			quotes = 0;
			start = A_0.f(JString.a(JString.a(A_1, JString.a("="))));
			if ((start == (-1)))
			{
				return ipe67d9.ef;
			}
			start = (start + (A_1.d() + 1));
			// An opening quote sets quotes to 1. Commas are ignored until the closing quote brings
			// it back to 0, so realm="a,b" yields a,b.
			if ((A_0.b(start) == '\"'))
			{
				quotes = (quotes + 1);
				start = (start + quotes);
			}
			
			for (i = start; ((end == -1) && (i < A_0.d())); i = (i + 1))
			{
				switch (A_0.b(i))
				{
					// An unquoted value ends at the first comma. A quote just before that comma is
					// excluded from the value.
					case ',': 
						if ((quotes == 0))
						{
							end = i;
							if ((A_0.b((end - 1)) == '\"'))
							{
								end = (end - 1);
							}
						}
						break;
					
					case '\"': 
						quotes = (quotes - 1);
						break;
				}
			}
			
			// With no terminating comma the value runs to the end of the text, minus a trailing
			// quote when one follows start.
			if ((end == (-1)))
			{
				end = A_0.d();
				if ((end > start) && (A_0.b((end - 1)) == '\"'))
				{
					end = (end - 1);
				}
			}
			return JString.a(A_0.a(start, end));
		}
		
		/// <summary>
		/// Returns false for an empty challenge and leaves the digest fields untouched; otherwise
		/// it refills them and returns true. When algorithm is absent it defaults to "MD5".
		/// </summary>
		private bool ParseAuthenticateHeader(JString A_0)
		{
			if ((A_0.d() == 0))
			{
				return false;
			}
			else
			{
				this.digestQop = ipe67eq.b(A_0, JString.a("qop"));
				this.digestAlgorithm = ipe67eq.b(A_0, JString.a("algorithm"));
				if ((this.digestAlgorithm.d() == 0))
				{
					this.digestAlgorithm = JString.a("MD5");
				}
				this.digestRealm = ipe67eq.b(A_0, JString.a("realm"));
				this.digestNonce = ipe67eq.b(A_0, JString.a("nonce"));
				this.digestOpaque = ipe67eq.b(A_0, JString.a("opaque"));
				// Any qop list containing "auth" becomes "auth", and a list without it becomes
				// empty, which turns off the nc and cnonce parts.
				if ((this.digestQop.d() > 0))
				{
					if ((this.digestQop.f("auth") >= 0))
					{
						this.digestQop = JString.a("auth");
					}
					else if ((this.digestQop.f("auth-int") >= 0))
					{
						this.digestQop = JString.a("auth");
					}
					else
					{
						this.digestQop = JString.a("");
					}
					
					// A cnonce starting with "*" is kept as given; the "*" is stripped before use.
					// Any other cnonce is rebuilt from the challenge fields plus ipe67g.a() and
					// hashed with algorithm id 6.
					if (((this.digestQop.d() > 0) && (this.digestCnonce.g("*") == false)))
					{
						this.digestCnonce = JString.a(JString.a(JString.a(JString.a(JString.a(JString.a(this.digestQop, this.digestAlgorithm), this.digestRealm), this.digestNonce), this.digestOpaque)) + nsoftware.core.j2cs.ipe67g.a());
						this.digestCnonce = this.HashHex(6, this.digestCnonce);
					}
					// Resetting nonceCount makes the next digest header send a count of 1, because
					// BuildDigestAuthorization increments it first.
					this.nonceCount = 0;
				}
				
				return true;
			}
		}
		
		/// <summary>
		/// Receives each line or data block. jd 0 expects the status line, 1 header lines, 2 the
		/// body, and 3 means the response is complete. A_1 is true when the input is a line in the
		/// chunked size-line path.
		/// </summary>
		public override void a(byte[] A_0, bool A_1)
		{
			switch (this.jd)
			{
				case 0: 
					
					// base.a runs first so base.f holds the new line when it is copied into
					// statusLine.
					base.a(A_0, A_1);
					this.jd = 1;
					this.statusLine = base.f;
					this.responseHeaders.c();
					try
					{
						// Raises the status event with the version, the numeric code and the
						// reason text. A parse failure is recorded through g as ipe67y 151 and
						// reported via a(eg), and the headers are still read.
						this.b(this.cw(), int.Parse(JString.a(this.ay(this.statusLine))), this.a5(this.statusLine));
					}
					catch (System.Exception)
					{
						JString message;
						message = ((this.statusLine != null)) ? JString.a(JString.a(JString.a("Http protocol error. Cannot parse status line \""), this.statusLine), JString.a("\".")) : JString.a("Http protocol error. Cannot parse status line.");
						
						this.g(new ipe67y(151, message));
						this.a(this.eg);
					}
					this.j(true);
					break;
				
				case 1: 
					if (A_0.Length > 0)
					{
						// Each raw header line is appended to responseHeaders, followed by
						// ipe67d9.k.
						this.responseHeaders.c(A_0).e(ipe67d9.k);
						
						JString line;
						line = ipe67b5.a(A_0);
						
						JString name;
						JString value;
						name = ipe67di.b(line);
						value = ipe67di.a(line);
						
						// Header events are suppressed while a redirect location is known, so
						// headers of a response being redirected away from are not reported.
						if ((this.redirectLocation.d() == 0))
						{
							this.a(name, value);
						}
						// The name goes through e() before the comparisons with lowercase names
						// below.
						name = JString.a(name.e());
						if ((name.g("location") && (this.followRedirects != 0)))
						{
							this.redirectLocation = value;
						}
						else if (name.g("www-authenticate"))
						{
							this.authenticateReceived = true;
							if (this.ParseAuthenticateHeader(value))
							{
								this.UpdateAuthorization();
							}
						}
						else if ((name.g("content-length") && (this.transferMode == 0)))
						{
							try
							{
								this.remainingBytes = this.ParseNonNegative(value, 10);
								this.transferMode = 1;
							}
							catch (ipe67y ex)
							{
								this.a(ex);
								try
								{
									base.a(false);
								}
								catch (ipe67y)
								{
								}
							}
						}
						else if (name.g("transfer-encoding"))
						{
							// Any Transfer-Encoding value switches to size-line parsing.
							this.transferMode = 2;
						}
						else if (name.g("set-cookie"))
						{
							nsoftware.core.j2cs.ipe67b tokens;
							// Splits on ";". The first pair gives the cookie name and value, and
							// later pairs set expires, domain, path or secure. The loop only ends
							// when ipe67b throws at the end of the pairs, and the catch then lets
							// the cookie event fire. For example, "id=7; path=/; secure" gives
							// name id, value 7, path / and secure true.
							tokens = new nsoftware.core.j2cs.ipe67b(value, JString.a(";"));
							
							JString expires;
							expires = JString.a("");
							
							JString domain;
							domain = JString.a("");
							
							JString path;
							path = JString.a("");
							
							bool secure;
							secure = false;
							
							JString cookieName;
							cookieName = JString.a("");
							
							JString cookieValue;
							cookieValue = JString.a("");
							try
							{
								JString pair;
								pair = tokens.d().b();
								
								int separator;
								separator = pair.f("=");
								
								cookieName = JString.a(pair.a(0, separator));
								cookieValue = JString.a(pair.a(separator + 1));
								while (true)
								{
									pair = tokens.d().b();
									separator = pair.f("=");
									
									JString attribute;
									JString attributeValue;
									if (separator == -1)
									{
										attribute = pair;
										attributeValue = JString.a("");
									}
									else
									{
										attribute = JString.a(pair.a(0, separator));
										attributeValue = JString.a(pair.a(separator + 1));
									}
									if (attribute.e("expires"))
									{
										expires = attributeValue;
									}
									else if (attribute.e("domain"))
									{
										domain = attributeValue;
									}
									else if (attribute.e("path"))
									{
										path = attributeValue;
									}
									else if (attribute.e("secure"))
									{
										secure = true;
									}
								}
							}
							catch (System.Exception)
							{
							}
							this.a(cookieName, cookieValue, expires, domain, path, secure);
						}
					}
					else
					{
						try
						{
							// An end of headers with no usable status, or a 1xx status, returns to
							// jd 0 for the next status line.
							if ((base.f == null) || this.ay(base.f).g("1"))
							{
								this.jd = 0;
								this.transferMode = 0;
								break;
							}
						}
						catch (ipe67y ex)
						{
							this.a(ex);
						}
						
						// A Content-Length of 0 completes the response right here and signals the
						// lock on t to wake ReceiveResponse.
						if ((this.transferMode == 1) && (this.remainingBytes == 0))
						{
							this.jd = 3;
							nsoftware.core.j2cs.ipe67r.a(((ipe67d9) this).t);
							break;
						}
						
						this.jd = 2;
						// While a redirect is pending no sink is chosen, so jf stays 0 and the
						// body is read but dropped. When base.g.d() is positive, a7() prepares the
						// jf 2 sink; otherwise jf 1 buffers into transferredData.
						if ((this.redirectLocation.d() == 0))
						{
							if ((base.g.d() > 0))
							{
								try
								{
									this.a7();
									this.jf = 2;
								}
								catch (ipe67y ex)
								{
									this.g(ex);
									this.a(ex);
								}
							}
							else
							{
								this.jf = 1;
							}
							this.b(1);
						}
						
						// For a known length the next read is capped at the remaining byte count,
						// so a block does not extend past the body. For unknown length dq() is
						// used. Chunked input stays in line mode so the size line comes next.
						if ((this.transferMode != 2))
						{
							int size;
							size = (((this.transferMode == 1) && (this.remainingBytes < this.dq()))) ? this.remainingBytes : this.dq();
							base.a(ipe67d9.b, size, false);
						}
					}
					break;
				
				case 2: 
					// A chunk size line is parsed in hex. For example, "1F4" means 500 bytes, read
					// in blocks of at most 65536. Size 0 moves to mode 3 to read trailer lines.
					if (((this.transferMode == 2) && (A_1 != false)))
					{
						// The empty line after each chunk's data is skipped by this length check.
						if (A_0.Length > 0)
						{
							try
							{
								this.remainingBytes = this.ParseNonNegative(ipe67b5.a(A_0).b(), 16);
								if ((this.remainingBytes == 0))
								{
									this.transferMode = 3;
								}
								else
								{
									base.a(ipe67d9.b, System.Math.Min(this.remainingBytes, 65536), false);
								}
							}
							catch (ipe67y ex)
							{
								this.a(ex);
								try
								{
									base.a(false);
								}
								catch (ipe67y)
								{
								}
							}
						}
					}
					else if ((this.transferMode == 3))
					{
						// Trailer lines are stored and reported like headers. The empty line that
						// ends them completes the response.
						if (A_0.Length > 0)
						{
							this.responseHeaders.c(A_0).e(ipe67d9.k);
							
							JString line;
							line = ipe67b5.a(A_0);
							
							JString name;
							JString value;
							name = ipe67di.b(line);
							value = ipe67di.a(line);
							
							if ((this.redirectLocation.d() == 0))
							{
								this.a(name, value);
							}
						}
						else
						{
							this.jd = 3;
							nsoftware.core.j2cs.ipe67r.a(((ipe67d9) this).t);
						}
					}
					else
					{
						this.remainingBytes = (this.remainingBytes - A_0.Length);
						if ((this.redirectLocation.d() == 0))
						{
							this.bytesReceived = (this.bytesReceived + A_0.Length);
							this.a(1, this.bytesReceived, A_0);
							
							if ((this.jf == 1))
							{
								// maxTransferredData 0 means no cap. Past the cap only the part up
								// to the limit is kept. For example, with a cap of 65536, 65000
								// bytes already counted and a block of 1000, count is 65536 -
								// 65000 = 536.
								if (((this.maxTransferredData == 0) || (this.bytesReceived <= this.maxTransferredData)))
								{
									this.transferredData.c(A_0);
								}
								else
								{
									int count;
									count = ((int) ((this.maxTransferredData - (this.bytesReceived - A_0.Length))));
									if ((count > 0))
									{
										this.transferredData.a(A_0, 0, count);
									}
								}
							}
							else if ((this.jf == 2))
							{
								try
								{
									base.a(A_0, ipe67d9.b);
								}
								catch (ipe67y ex)
								{
									// After a write failure jf becomes 0, so the rest of the body
									// is dropped, and the error is recorded and reported.
									this.jf = 0;
									this.g(ex);
									this.a(ex);
								}
							}
						}
						
						switch (this.transferMode)
						{
							case 2: 
								
								// At the end of a chunk, reading returns to line mode so the next
								// size line can be parsed. Otherwise the next block size shrinks
								// to what is left of the chunk.
								if ((this.remainingBytes == 0))
								{
									base.a(ipe67d9.k, this.dq(), this.singleLineMode);
								}
								else if ((this.remainingBytes < this.dq()))
								{
									this.w(this.remainingBytes);
								}
								break;
							
							case 1: 
								
								// For a Content-Length body, reaching zero remaining bytes
								// completes the response and wakes the waiter.
								if ((this.remainingBytes == 0))
								{
									this.jd = 3;
									nsoftware.core.j2cs.ipe67r.a(((ipe67d9) this).t);
								}
								else if ((this.remainingBytes < this.dq()))
								{
									this.w(this.remainingBytes);
								}
								break;
						}
					}
					break;
			}
		}
		
		/// <summary>
		/// Virtual so that action 4 can do more than ResetProperties in a subclass.
		/// </summary>
		protected internal virtual void cu()
		{
			this.ResetProperties();
		}
		
		/// <summary>
		/// Leaves proxyServer, proxyPort, userAgent, httpVersion, keepAlive and maxTransferredData
		/// as they are. It clears the URL, headers, credentials, digest state and the file names in
		/// base.h and base.g. r(0) empties both cookie lists, and any ipe67y it throws is ignored.
		/// </summary>
		private void ResetProperties()
		{
			this.urlPort = 80;
			this.postData = ipe67d9.b;
			this.url = this.urlScheme = this.urlServer = this.urlPath = this.contentType = this.accept = this.fromHeader = this.ifModifiedSince = this.referer = this.pragma = this.otherHeaders = this.statusLine = base.h = base.g = this.httpMethod = this.proxyUser = this.proxyPassword = this.proxyAuthorization = this.redirectLocation = this.range = this.digestQop = this.digestAlgorithm = this.digestRealm = this.digestNonce = this.digestOpaque = this.digestCnonce = JString.a("");
			this.user = this.password = this.authorization = ipe67d9.ef;
			try
			{
				this.r(0);
			}
			catch (ipe67y)
			{
			}
		}
		
		internal void a1()
		{
			base.a1();
			// Returns the reader to line mode with 65536 as the size, so the next input is taken
			// as a status line.
			base.a(ipe67d9.k, 65536, this.singleLineMode);
			this.remainingBytes = 0;
			this.bytesReceived = 0L;
			this.transferMode = 0;
			this.jf = 0;
		}
		
		public void t(int A_0)
		{
			this.p(A_0);
		}
		
		/// <summary>
		/// Action 0 only calls bd(), without touching state. Other codes fail with ipe67cr 143
		/// while another action is running. The check and the assignment of currentAction happen
		/// under the same lock.
		/// </summary>
		protected internal void p(int A_0)
		{
			if (A_0 == 0)
			{
				this.bd();
				return;
			}
			lock (((ipe67d9) this).t)
			{
				if ((this.currentAction != 0))
				{
					throw new ipe67cr(143);
				}
				this.a1();
				this.currentAction = A_0;
			}
			this.statusLine = JString.a("");
			this.redirectLocation = JString.a("");
			this.jd = 0;
			this.responseHeaders.c();
			this.transferredData.c();
			this.authenticateReceived = false;
			try
			{
				try
				{
					// With httpMethod empty, the defaults are 1 GET, 2 POST, 5 PUT and 3 HEAD.
					// Action 4 resets properties instead of sending.
					switch (A_0)
					{
						case 1: 
							this.SendRequest(((this.httpMethod.d() > 0)) ? this.httpMethod : JString.a("GET"));
							break;
						
						case 2: 
							this.SendRequestWithBody(((this.httpMethod.d() > 0)) ? this.httpMethod : JString.a("POST"));
							break;
						
						case 5: 
							this.SendRequestWithBody(((this.httpMethod.d() > 0)) ? this.httpMethod : JString.a("PUT"));
							break;
						
						case 3: 
							this.SendRequest(((this.httpMethod.d() > 0)) ? this.httpMethod : JString.a("HEAD"));
							break;
						
						case 4: 
							this.cu();
							break;
					}
				}
				catch (ipe67y ex)
				{
					// Errors are recorded through g and not thrown here. The finally block decides
					// from eg whether to redirect, retry or rethrow.
					this.g(ex);
				}
			}
			finally
			{
				this.df();
				lock (((ipe67d9) this).t)
				{
					// currentAction goes back to 0 before any redirect or retry, so the recursive
					// p calls below pass the busy check.
					this.currentAction = 0;
					try
					{
						if (this.eg != null)
						{
							switch (this.eg.c())
							{
								case 151: 
									
									// A redirect without a WWW-Authenticate header in the same
									// response drops authorization, so credentials built for one
									// location are not resent to the next.
									if ((this.redirectLocation.d() > 0))
									{
										if ((this.authenticateReceived == false))
										{
											this.authorization = JString.a("");
										}
										bool[] allow;
										allow = (new bool[] { true });
										
										// The owner can veto the redirect by setting allow[0] to
										// false.
										this.a(this.redirectLocation, allow);
										if (allow[0])
										{
											base.g(null);
											JString previousServer;
											JString previousUrl, newPath;
											previousServer = this.cv();
											previousUrl = JString.a(JString.a(JString.a(JString.a(JString.a(JString.a(this.c1(), JString.a("://")), this.cv()), JString.a(":"))) + this.cn()), this.co());
											if ((this.redirectLocation.f("://") != -1))
											{
												this.av(this.redirectLocation);
											}
											else
											{
												// A relative location starting with "/" replaces the
												// path. Any other relative location is appended to
												// the current directory. For example, "/a/b/c.html"
												// and "d.html" give "/a/b/d.html".
												newPath = (this.redirectLocation.g("/")) ? this.redirectLocation : JString.a(JString.a(this.urlPath.a(0, this.urlPath.d("/") + 1)), this.redirectLocation);
												this.@as(newPath);
											}
											// A redirect that resolves to the same scheme, server,
											// port and path would loop. It is recorded as ipe67cr
											// 151 and the connection is closed instead.
											if (previousUrl.c(JString.a(JString.a(JString.a(JString.a(JString.a(JString.a(JString.a(this.c1(), JString.a("://")), this.cv()), JString.a(":"))) + this.cn()), this.co()))))
											{
												this.g(new ipe67cr(151));
												base.a(false);
											}
											else
											{
												// A change of server closes the connection before
												// the retry. The same server can keep it.
												if ((previousServer.c(JString.a(this.cv())) == false))
												{
													base.a(false);
												}
												try
												{
													this.authRetry = false;
													this.allowAuthRetry = true;
													this.p(A_0);
												}
												catch (ipe67y ex)
												{
													// A retry that fails with any code other than 301
													// gets one more attempt after clearing the error and
													// calling b(false, true).
													if ((ex.c() != 301))
													{
														base.g(null);
														this.b(false, true);
														this.authRetry = false;
														this.allowAuthRetry = true;
														this.p(A_0);
													}
												}
											}
										}
									}
									// The auth retry happens only after a 401 set authRetry and
									// there is an authorization to send. The fallback attempt runs
									// with allowAuthRetry false so it cannot start another auth
									// retry, and the finally block restores allowAuthRetry.
									if ((this.allowAuthRetry && (this.authRetry && (this.authorization.d() > 0))))
									{
										base.g(null);
										try
										{
											this.p(A_0);
										}
										catch (ipe67y ex)
										{
											if ((this.allowAuthRetry && (ex.c() != 301)))
											{
												base.g(null);
												this.b(false, true);
												this.authRetry = false;
												this.allowAuthRetry = false;
												try
												{
													this.p(A_0);
												}
												finally
												{
													this.allowAuthRetry = true;
												}
											}
										}
									}
									break;
								
								// Error code 201 only leads to base.a(false) before the error is
								// rethrown.
								case 201: 
									
									base.a(false);
									break;
							}
						}
					}
					finally
					{
						// These clean-ups run on every path. redirectLocation and authRetry would
						// otherwise leak into the next action.
						this.redirectLocation = ipe67d9.ef;
						this.authRetry = false;
						this.cj();
					}
					// The error is raised only after redirects and retries had a chance to clear
					// it with base.g(null).
					if ((this.eg != null))
					{
						throw this.eg;
					}
				}
			}
		}
		
		public JString c6()
		{
			return this.url;
		}
		
		/// <summary>
		/// Records which parts the caller wrote, so ApplyUrl rebuilds url with only those parts.
		/// For example, "host:8080/x" sets port and path, while in "host/a:b" the colon comes after
		/// the slash, so there is no port.
		/// </summary>
		public void av(JString A_0)
		{
			this.url = ipe67b5.c(A_0);
			JString lowered;
			lowered = JString.a(this.url.e().Trim());
			
			int index;
			index = lowered.f("://");
			this.urlHasScheme = !(index == (-1));
			index = ((index == (-1))) ? 0 : (index + 3);
			
			int colon;
			colon = lowered.b(":", index);
			int slash;
			slash = lowered.b("/", index);
			this.urlHasPort = (colon != -1) && ((slash == -1) || (colon < slash));
			this.urlHasPath = !(slash == (-1));
			this.ParseUrl();
		}
		
		/// <summary>
		/// UriBuilder is tried first. If it throws, ipe67f1 parses the raw text itself.
		/// </summary>
		private void ParseUrl()
		{
			ipe67f1 parsed;
			parsed = null;
			
			try
			{
				parsed = new ipe67f1(new System.UriBuilder(JString.a(this.url)));
			}
			catch (System.Exception)
			{
			}
			if ((parsed == null))
			{
				parsed = new ipe67f1(this.url);
			}
			this.ApplyUrl(parsed);
		}
		
		private void BuildUrlFromParts()
		{
			ipe67f1 parsed;
			parsed = null;
			
			// UriBuilder and ipe67f1 both receive a path that starts with "/".
			if (this.urlPath.g("/") == false)
			{
				this.urlPath = JString.a(JString.a("/"), this.urlPath);
			}
			try
			{
				parsed = new ipe67f1(new System.UriBuilder(JString.a(this.urlScheme), JString.a(this.urlServer), this.urlPort, JString.a(this.urlPath)));
			}
			catch (System.Exception)
			{
			}
			if ((parsed == null))
			{
				parsed = new ipe67f1(this.urlScheme, this.urlServer, this.urlPort, this.urlPath);
			}
			this.ApplyUrl(parsed);
		}
		
		private void ApplyUrl(ipe67f1 A_0)
		{
			// These are reference comparisons through object casts, so an equal server string held
			// in a different instance also counts as a change. During a redirect such a change
			// clears the digest state and authorization.
			if (((object) this.urlServer != (object) A_0.b) && (this.redirectLocation.d() > 0))
			{
				this.ResetDigest();
			}
			// A live connection to a different server, scheme or port is closed through b(false,
			// true). Errors from that call are ignored.
			if ((this.ao()))
			{
				if ((((object) this.urlServer != (object) A_0.b) || ((object) this.urlScheme != (object) A_0.a) || (this.urlPort != A_0.c)))
				{
					try
					{
						lock (((ipe67d9) this).t)
						{
							this.b(false, true);
						}
					}
					catch (ipe67y)
					{
					}
				}
			}
			this.urlScheme = A_0.a;
			this.urlServer = A_0.b;
			try
			{
				if (this.kp)
				{
					base.f(((this.urlScheme.c("")) ? 1 : 3));
				}
				// Without an explicit port, the default follows ap(): 80 when it is 3, otherwise
				// 443. urlPort is then read back from a9().
				base.k(((A_0.c != (-1))) ? A_0.c : ((this.ap() == 3) ? 80 : 443));
			}
			catch (ipe67y)
			{
			}
			this.urlPort = this.a9();
			this.urlPath = A_0.d;
			if ((this.urlPath.d() == 0))
			{
				this.urlPath = JString.a("/");
			}
			
			nsoftware.core.j2cs.ipe67s builder;
			builder = new nsoftware.core.j2cs.ipe67s();
			if ((this.urlHasScheme))
			{
				builder.a(JString.a(this.urlScheme)).a("://");
			}
			builder.a(JString.a(this.urlServer));
			if ((this.urlHasPort))
			{
				builder.a(':').a((object) this.urlPort);
			}
			if ((this.urlHasPath))
			{
				builder.a(JString.a(this.urlPath));
			}
			
			this.url = builder.b();
			// Recomputed because the digest uri field uses urlPath.
			this.UpdateAuthorization();
		}
		
		public JString c1()
		{
			return this.urlScheme;
		}
		
		public JString cv()
		{
			return this.urlServer;
		}
		
		public int cn()
		{
			return this.urlPort;
		}
		
		public JString co()
		{
			return this.urlPath;
		}
		
		public void @as(JString A_0)
		{
			this.urlPath = ipe67b5.c(A_0);
			// An empty path marks the URL as having no path, so the rebuilt url omits it, while
			// urlPath still becomes "/".
			this.urlHasPath = (this.urlPath.d() > 0);
			this.BuildUrlFromParts();
		}
		
		public JString c2()
		{
			return this.proxyUser;
		}
		
		/// <summary>
		/// The Basic proxy authorization is recomputed from the user and current password, then the
		/// value is passed to n.
		/// </summary>
		public void a1(JString A_0)
		{
			this.proxyUser = ipe67b5.c(A_0);
			this.UpdateProxyAuthorization();
			this.n(this.proxyUser);
		}
		
		public JString c3()
		{
			return this.proxyPassword;
		}
		
		public void au(JString A_0)
		{
			this.proxyPassword = ipe67b5.c(A_0);
			this.UpdateProxyAuthorization();
			this.m(this.proxyPassword);
		}
		
		public JString cz()
		{
			return this.proxyAuthorization;
		}
		
		/// <summary>
		/// A value set here is replaced whenever a1(JString) or au changes the proxy credentials.
		/// </summary>
		public void a2(JString A_0)
		{
			this.proxyAuthorization = (A_0 == null) ? ipe67d9.ef : A_0;
		}
		
		public JString ct()
		{
			return this.proxyServer;
		}
		
		public void a0(JString A_0)
		{
			this.proxyServer = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public int cl()
		{
			return this.proxyPort;
		}
		
		public void u(int A_0)
		{
			this.proxyPort = A_0;
		}
		
		public byte[] cs()
		{
			return this.postData;
		}
		
		public void k(byte[] A_0)
		{
			this.postData = ipe67b5.h(A_0);
		}
		
		public JString c0()
		{
			return this.contentType;
		}
		
		public void az(JString A_0)
		{
			this.contentType = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		/// <summary>
		/// Recomputed on read so the value reflects the current credentials and digest challenge.
		/// </summary>
		public JString cx()
		{
			this.UpdateAuthorization();
			return this.authorization;
		}
		
		private void ResetDigest()
		{
			this.digestRealm = this.digestQop = this.digestNonce = this.digestOpaque = this.digestAlgorithm = ipe67d9.ef;
			// A "*"-prefixed cnonce is kept across resets, matching ParseAuthenticateHeader.
			if ((this.digestCnonce.g("*") == false))
			{
				this.digestCnonce = ipe67d9.ef;
			}
			this.authorization = ipe67d9.ef;
		}
		
		private void UpdateAuthorization()
		{
			// With both user and password empty, no authorization is sent.
			if (((this.user.d() == 0) && (this.password.d() == 0)))
			{
				this.authorization = ipe67d9.ef;
			}
			else
			{
				switch (this.authScheme)
				{
					case 0: 
						this.authorization = JString.a(JString.a("Basic "), ipe67b5.a(1, JString.a(JString.a(this.user, ipe67d9.h), this.password)));
						break;
					
					// authScheme 1 only produces a value once a nonce has been parsed. Until then
					// authorization keeps its previous value.
					case 1: 
						if ((this.digestNonce.d() > 0))
						{
							this.authorization = this.BuildDigestAuthorization();
						}
						break;
				}
			}
		}
		
		private void UpdateProxyAuthorization()
		{
			// Empty proxy user and password give no header; otherwise the Basic form is built from
			// them.
			this.proxyAuthorization = (((this.proxyUser.d() == 0) && (this.proxyPassword.d() == 0))) ? ipe67d9.ef : JString.a(JString.a("Basic "), ipe67b5.a(1, JString.a(JString.a(this.proxyUser, ipe67d9.h), this.proxyPassword)));
		}
		
		private JString BuildDigestAuthorization()
		{
			nsoftware.core.j2cs.ipe67s header;
			header = new nsoftware.core.j2cs.ipe67s(JString.a(JString.a(JString.a(JString.a("Digest username=\""), this.ae()), JString.a("\""))));
			
			header.a(JString.a(JString.a(JString.a(JString.a(", realm=\""), this.digestRealm), JString.a("\""))));
			header.a(JString.a(JString.a(JString.a(JString.a(", nonce=\""), this.digestNonce), JString.a("\""))));
			header.a(JString.a(JString.a(JString.a(JString.a(", uri=\""), this.co()), JString.a("\""))));
			header.a(JString.a(JString.a(JString.a(JString.a(", algorithm=\""), this.digestAlgorithm), JString.a("\""))));
			if ((this.digestQop.d() > 0))
			{
				byte[] count;
				JString cnonce;
				// nonceCount is incremented here, before ComputeDigestResponse reads it. The nc
				// field and the hashed count are therefore the same number, formatted by the same
				// ipe67b5 calls.
				count = ipe67b5.a(8, ipe67b5.a((this.nonceCount = this.nonceCount + 1), 4));
				header.a(JString.a(JString.a(JString.a(JString.a(", qop=\""), this.digestQop), JString.a("\""))));
				cnonce = ((this.digestCnonce.g("*"))) ? JString.a(this.digestCnonce.a(1)) : this.digestCnonce;
				header.a(JString.a(JString.a(JString.a(", nc="), ipe67b5.b(count))));
				header.a(JString.a(JString.a(JString.a(JString.a(", cnonce=\""), cnonce), JString.a("\""))));
			}
			header.a(JString.a(JString.a(JString.a(JString.a(", response=\""), this.ComputeDigestResponse()), JString.a("\""))));
			if ((this.digestOpaque.d() > 0))
			{
				header.a(JString.a(JString.a(JString.a(JString.a(", opaque=\""), this.digestOpaque), JString.a("\""))));
			}
			return header.b();
		}
		
		/// <summary>
		/// Computes the digest response. HA1 joins user, realm and password, and for "MD5-sess" it
		/// is re-hashed with nonce and cnonce. HA2 joins method and uri. The result hashes HA1's
		/// hash with nonce, the optional nc:cnonce:qop part and HA2's hash. When the algorithm does
		/// not start with "MD5", the id stays -1 and HA1 stays empty.
		/// </summary>
		private JString ComputeDigestResponse()
		{
			JString cnonce;
			cnonce = ((this.digestCnonce.g("*"))) ? JString.a(this.digestCnonce.a(1)) : this.digestCnonce;
			
			int algorithm;
			algorithm = (-1);
			JString ha1;
			ha1 = ipe67d9.ef;
			if (this.digestAlgorithm.g("MD5"))
			{
				algorithm = 6;
				ha1 = JString.a(JString.a(JString.a(JString.a(this.ae(), ipe67d9.h), this.digestRealm), ipe67d9.h), this.ad());
				if (this.digestAlgorithm.c("MD5-sess"))
				{
					ha1 = JString.a(JString.a(JString.a(JString.a(this.HashHex(algorithm, ha1), ipe67d9.h), this.digestNonce), ipe67d9.h), cnonce);
				}
			}
			JString ha2;
			ha2 = JString.a(JString.a(this.requestMethod, ipe67d9.h), this.co());
			if (this.digestQop.e("auth-int"))
			{
				ha2 = JString.a(ha2, JString.a(ipe67d9.h, this.HashHex(algorithm, ipe67b5.b(this.cs()))));
			}
			JString response;
			response = JString.a(this.digestNonce, ipe67d9.h);
			if ((this.digestQop.d() > 0))
			{
				JString count;
				count = ipe67b5.b(ipe67b5.a(8, ipe67b5.a(this.nonceCount, 4)));
				response = JString.a(response, JString.a(JString.a(JString.a(JString.a(JString.a(count, ipe67d9.h), cnonce), ipe67d9.h), this.digestQop), ipe67d9.h));
			}
			response = JString.a(response, this.HashHex(algorithm, ha2));
			response = this.HashHex(algorithm, this.HashHex(algorithm, ha1), response);
			return response;
		}
		
		/// <summary>
		/// Hashes the text with the given algorithm id, then passes the hash through ipe67b5.a(8,
		/// ...). The nc count uses the same step.
		/// </summary>
		private JString HashHex(int A_0, JString A_1)
		{
			return ipe67b5.a(8, ipe67b5.a(A_0, A_1));
		}
		
		/// <summary>
		/// Joins the two values with ipe67d9.h before hashing, as the digest formula needs.
		/// </summary>
		private JString HashHex(int A_0, JString A_1, JString A_2)
		{
			return this.HashHex(A_0, JString.a(JString.a(A_1, ipe67d9.h), A_2));
		}
		
		public JString ae()
		{
			return this.user;
		}
		
		public void f(JString A_0)
		{
			this.user = (A_0 != null) ? A_0 : ipe67d9.ef;
			this.UpdateAuthorization();
		}
		
		public JString ad()
		{
			return this.password;
		}
		
		public void g(JString A_0)
		{
			this.password = ipe67b5.c(A_0);
			this.UpdateAuthorization();
		}
		
		public void a9(JString A_0)
		{
			this.authorization = ipe67b5.c(A_0);
		}
		
		public void ax(JString A_0)
		{
			this.accept = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public JString aj()
		{
			return this.fromHeader;
		}
		
		public void h(JString A_0)
		{
			this.fromHeader = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public JString cy()
		{
			return this.userAgent;
		}
		
		public void a4(JString A_0)
		{
			this.userAgent = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public JString c8()
		{
			return this.ifModifiedSince;
		}
		
		public void aw(JString A_0)
		{
			this.ifModifiedSince = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public void a8(JString A_0)
		{
			this.referer = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public void a6(JString A_0)
		{
			this.pragma = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public void a7(JString A_0)
		{
			// The value goes through ipe67c0.b before ba appends it as written.
			this.otherHeaders = ipe67c0.b(A_0);
		}
		
		public JString cw()
		{
			return this.httpVersion;
		}
		
		public void a3(JString A_0)
		{
			this.httpVersion = (A_0 != null) ? A_0 : ipe67d9.ef;
		}
		
		public int c4()
		{
			return this.maxTransferredData;
		}
		
		public void s(int A_0)
		{
			// Negative values become 0, which removes the cap on transferredData.
			this.maxTransferredData = A_0 > 0 ? A_0 : 0;
		}
		
		public int cq()
		{
			return this.cookieNames.c();
		}
		
		public void r(int A_0)
		{
			int count;
			// Negative counts become 0. Both lists are resized together so ba can pair names and
			// values by index.
			count = ((A_0 > 0)) ? A_0 : 0;
			
			this.cookieNames.b(count);
			this.cookieValues.b(count);
		}
		
		public byte[] cm()
		{
			return this.transferredData.f();
		}
		
		public JString c5()
		{
			return this.responseHeaders.d();
		}
		
		public void e(bool A_0)
		{
			this.singleLineMode = A_0;
		}
		
		/// <summary>
		/// Handles named settings. When A_0.a() is true, the current value is returned as text;
		/// otherwise the new value is applied and ipe67d9.ef is returned. Names not listed fall
		/// through to the base class.
		/// </summary>
		protected internal override JString a(ipe67fo A_0)
		{
			if ((A_0.a(JString.a("HttpVersion"))))
			{
				if ((!(A_0.a())))
				{
					this.a3(A_0.f());
					return ipe67d9.ef;
				}
				return this.cw();
			}
			else if ((A_0.a(JString.a("UserAgent"))))
			{
				if ((!(A_0.a())))
				{
					this.a4(A_0.f());
					return ipe67d9.ef;
				}
				return this.cy();
			}
			else if ((A_0.a(JString.a("MaxTransferredData"))))
			{
				if ((!(A_0.a())))
				{
					this.s(A_0.b());
					return ipe67d9.ef;
				}
				return JString.a(JString.a(ipe67d9.ef) + this.c4());
			}
			else if ((A_0.a(JString.a("KeepAlive"))))
			{
				if ((!(A_0.a())))
				{
					this.f(A_0.d());
					return ipe67d9.ef;
				}
				return JString.a(JString.a(ipe67d9.ef) + this.cr());
			}
			else if ((A_0.a(JString.a("SingleLineMode"))))
			{
				if ((!(A_0.a())))
				{
					this.e(A_0.d());
					return ipe67d9.ef;
				}
				return JString.a(JString.a(ipe67d9.ef) + this.dn());
			}
			else if ((A_0.a(JString.a("ProxyAuthorization"))))
			{
				if ((!(A_0.a())))
				{
					this.a2(A_0.f());
					return ipe67d9.ef;
				}
				return this.cz();
			}
			else if ((A_0.a(JString.a("ProxyPassword"))))
			{
				if ((!(A_0.a())))
				{
					this.au(A_0.f());
					return ipe67d9.ef;
				}
				return this.c3();
			}
			else if ((A_0.a(JString.a("ProxyUser"))))
			{
				if ((!(A_0.a())))
				{
					this.a1(A_0.f());
					return ipe67d9.ef;
				}
				return this.c2();
			}
			else if ((A_0.a(JString.a("ProxyServer"))))
			{
				if ((!(A_0.a())))
				{
					this.a0(A_0.f());
					return ipe67d9.ef;
				}
				return this.ct();
			}
			else if ((A_0.a(JString.a("ProxyPort"))))
			{
				if ((!(A_0.a())))
				{
					this.u(A_0.b());
					return ipe67d9.ef;
				}
				return JString.a(JString.a(ipe67d9.ef) + this.cl());
			}
			else if ((A_0.a(JString.a("IfModifiedSince"))))
			{
				if ((A_0.a()))
				{
					return this.c8();
				}
				this.aw(A_0.c());
				return ipe67d9.ef;
			}
			else if ((A_0.a(JString.a("LocalFile"))))
			{
				if ((A_0.a()))
				{
					return this.dd();
				}
				this.bc(A_0.c());
				return ipe67d9.ef;
			}
			return base.a(A_0);
		}
		
		public override void c(int A_0, JString A_1)
		{
			if ((this.owner != null))
			{
				this.owner.a(A_0, A_1);
			}
		}
		
		/// <summary>
		/// The fourth argument is not forwarded.
		/// </summary>
		public override void a(JString A_0, int A_1, JString A_2, JString A_3)
		{
			if ((this.owner != null))
			{
				this.owner.a(A_0, A_1, A_2);
			}
		}
		
		/// <summary>
		/// Marks the response complete and signals the lock on t, so ReceiveResponse stops waiting
		/// even without a full body.
		/// </summary>
		public override void b(int A_0, JString A_1)
		{
			this.jd = 3;
			if ((this.owner != null))
			{
				this.owner.b(A_0, A_1);
			}
			nsoftware.core.j2cs.ipe67r.a(((ipe67d9) this).t);
		}
		
		public virtual void a(JString A_0, bool[] A_1)
		{
			if ((this.owner != null))
			{
				this.owner.a(A_0, A_1);
			}
		}
		
		/// <summary>
		/// This and the other forwarders that test eg stay silent once an error is recorded.
		/// </summary>
		public virtual void a(JString A_0, JString A_1)
		{
			if (((this.owner != null) && (this.eg == null)))
			{
				this.owner.a(A_0, A_1);
			}
		}
		
		public virtual void b(int A_0)
		{
			if (((this.owner != null) && (this.eg == null)))
			{
				this.owner.b(A_0);
			}
		}
		
		public virtual void b(JString A_0, int A_1, JString A_2)
		{
			if ((this.owner != null))
			{
				this.owner.b(A_0, A_1, A_2);
			}
		}
		
		/// <summary>
		/// Forwarded with type 0; response body data from a() uses type 1.
		/// </summary>
		public override void a(long A_0, byte[] A_1)
		{
			this.a(0, A_0, A_1);
		}
		
		public virtual void a(int A_0, long A_1, byte[] A_2)
		{
			if (((this.owner != null) && (this.eg == null)))
			{
				this.owner.a(A_0, A_1, A_2);
			}
		}
		
		public virtual void a(int A_0)
		{
			if (((this.owner != null) && (this.eg == null)))
			{
				this.owner.a(A_0);
			}
		}
		
		public override void a(ipe67y A_0)
		{
			if ((this.owner != null))
			{
				this.owner.c(A_0.c(), A_0.a());
			}
		}
		
		public virtual void a(JString A_0, JString A_1, JString A_2, JString A_3, JString A_4, bool A_5)
		{
			if (((this.owner != null) && (this.eg == null)))
			{
				this.owner.a(A_0, A_1, A_2, A_3, A_4, A_5);
			}
		}
		
		// Static Fields
		internal static JString ja = JString.a("1.0");
		/// <summary>
		/// Controls the Range and "Connection: close" headers in ba, and is the default
		/// httpVersion.
		/// </summary>
		internal static JString jb = JString.a("1.1");
		
		// Fields
		protected internal int jd;
		/// <summary>
		/// 0 means unknown length, 1 a Content-Length count, 2 chunk size lines, and 3 trailer
		/// lines.
		/// </summary>
		private int transferMode;
		/// <summary>
		/// Body sink: 0 drops data, 1 buffers into transferredData up to maxTransferredData, and 2
		/// writes through base.a.
		/// </summary>
		protected internal int jf;
		/// <summary>
		/// Bytes still expected in the current Content-Length body or chunk.
		/// </summary>
		private int remainingBytes;
		/// <summary>
		/// Counts only bytes delivered while no redirect was pending. ReceiveResponse uses it to
		/// decide on the final a(1) event.
		/// </summary>
		private long bytesReceived;
		private JString url;
		private JString urlScheme;
		private JString urlServer;
		private JString urlPath;
		private JString user;
		private JString password;
		private JString authorization;
		private JString accept;
		private JString fromHeader;
		private JString ifModifiedSince;
		private JString referer;
		private JString pragma;
		private JString otherHeaders;
		private JString statusLine;
		private JString digestRealm;
		private JString digestQop;
		private JString digestNonce;
		private JString digestOpaque;
		private JString digestAlgorithm;
		private JString digestCnonce;
		private int urlPort;
		private bool urlHasPort;
		private bool urlHasScheme;
		private bool urlHasPath;
		private byte[] postData;
		private JString range;
		private JString contentType;
		private int proxyMode;
		private bool singleLineMode;
		private JString proxyUser;
		private JString proxyPassword;
		private JString proxyAuthorization;
		protected internal bool kp;
		/// <summary>
		/// 0 means idle. p sets it under the lock on t, and the busy check depends on that.
		/// </summary>
		private int currentAction = 0;
		private bool keepAlive = false;
		private JString httpVersion = jb;
		private JString userAgent = JString.a("Fabrikam's HTTP Control");
		private int nonceCount = 0;
		private JString proxyServer = JString.a("");
		private int proxyPort = 80;
		private JString httpMethod = JString.a("");
		private JString requestMethod = JString.a("");
		private int followRedirects = 0;
		private int maxTransferredData = 65536;
		/// <summary>
		/// Header bytes of the last request sent.
		/// </summary>
		protected internal byte[] kb = null;
		private nsoftware.core.j2cs.ipe67i cookieNames = new nsoftware.core.j2cs.ipe67i();
		private nsoftware.core.j2cs.ipe67i cookieValues = new nsoftware.core.j2cs.ipe67i();
		private ipe67b3 responseHeaders = new ipe67b3();
		private ipe67b3 transferredData = new ipe67b3();
		/// <summary>
		/// Empty unless a Location header arrived with redirects enabled. p follows it only after
		/// CheckStatus has not cleared it.
		/// </summary>
		private JString redirectLocation = JString.a("");
		private int authScheme = 0;
		/// <summary>
		/// Flipped on each 401 and reset at the end of every p call.
		/// </summary>
		private bool authRetry = false;
		/// <summary>
		/// Set false only during the fallback auth attempt, so that attempt cannot retry again.
		/// </summary>
		private bool allowAuthRetry = true;
		private bool authenticateReceived = false;
		private ipe67c9 owner = null;
	}
}
