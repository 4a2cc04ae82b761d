/*
 * Sends messages over SMTP and reads them over POP through two client objects it owns, while
 * extending ipe67au. ag first checks a security rule in e, then configures smtpClient from this
 * object's fields and base values, optionally logs the request through base.q, and calls aa last.
 * ac runs the POP client and copies its results into base fields and into md and me. The settings
 * SMTPPort, POPPort, SMTPServer, POPServer, SMTPUser, SMTPPassword and SMTPAuthMechanism are read
 * or written through the a(ipe67fo) override. Client callbacks arriving through the implemented
 * interfaces are passed on to owner whenever one was supplied.
 */
using System;
namespace nsoftware.core {
class ipe67a4 : ipe67au, ipe67eg, ipe67ch, ipe67gh{
private ipe67c2 popClient = null;
private ipe67a smtpClient = null;
/// <summary>
/// owner is set only when the constructor's parent is an ipe67ey; while it is null, every
/// forwarding method below silently does nothing.
/// </summary>
private ipe67ey owner = null;
/// <summary>
/// mc is the fallback host: ag uses it for SMTP when mg is empty, and bf uses it for POP when mf is
/// empty.
/// </summary>
public nsoftware.core.j2cs.ipe67d mc = nsoftware.core.j2cs.ipe67d.a("");
/// <summary>
/// md is passed to smtpClient.k and printed as the From line of the request log; ac replaces it
/// with popClient.a3() after a receive.
/// </summary>
public nsoftware.core.j2cs.ipe67d md = nsoftware.core.j2cs.ipe67d.a("");
/// <summary>
/// me is passed to smtpClient.s and printed as the To line; ac replaces it with popClient.a2()
/// after a receive.
/// </summary>
public nsoftware.core.j2cs.ipe67d me = nsoftware.core.j2cs.ipe67d.a("");
/// <summary>
/// mf, mg, mh and j hold the POPServer, SMTPServer, SMTPUser and SMTPPassword settings; an empty
/// value means unset, so ag and bf fall back to mc or skip the call.
/// </summary>
public nsoftware.core.j2cs.ipe67d mf = nsoftware.core.j2cs.ipe67d.a("");
public nsoftware.core.j2cs.ipe67d mg = nsoftware.core.j2cs.ipe67d.a("");
public nsoftware.core.j2cs.ipe67d mh = nsoftware.core.j2cs.ipe67d.a("");
public nsoftware.core.j2cs.ipe67d j = nsoftware.core.j2cs.ipe67d.a("");
/// <summary>
/// k and l hold the POPPort and SMTPPort settings, starting at 110 and 25, and are applied only
/// when bf or ag runs.
/// </summary>
public int k = 110;
public int l = 25;
  /// <summary>
  /// Both clients are built with this object as their first argument, and the base constructor
  /// receives a new ipe67d5.
  /// </summary>
  public ipe67a4(object parent, object context) : base(new ipe67d5(), context) {
    popClient = new ipe67c2(this, context);
    smtpClient = new ipe67a(this, context);
    // Any exception from the initial f(3) calls is discarded, so construction carries on and owner
    // is still assigned.
    try {
      popClient.f(3);
      smtpClient.f(3);
    } catch (System.Exception) {
    }
    if (parent is ipe67ey) {
      owner = (ipe67ey)parent;
    }
  }
  /// <summary>
  /// Clears lo, lp and lq first and only then lets base.ab do its own reset.
  /// </summary>
  protected internal override void ab() {
    lo = nsoftware.core.j2cs.ipe67d.a("");
    lp = nsoftware.core.j2cs.ipe67d.a("");
    lq = nsoftware.core.j2cs.ipe67d.a("");
    base.ab();
  }
  public void be() {
    b2();
  }
  /// <summary>
  /// popClient.ag runs first; ld, x, md and me are copied only after it returns, so if it throws
  /// they keep their previous values.
  /// </summary>
  protected internal override void ac() {
    popClient.ag();
    ld = popClient.y();
    x = popClient.aj();
    md = popClient.a3();
    me = popClient.a2();
  }
  /// <summary>
  /// Appends a partial request record to the .log file: From, To, Subject and Message-Id lines, a
  /// note, a blank line, the a1 content and an end marker. ag calls it before aa, so the record is
  /// written even when the final call fails.
  /// </summary>
  private void WriteRequestLog() {
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("---BEGIN REQUEST---\r\n"));
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("From: "), md), nsoftware.core.j2cs.ipe67d.a("\r\n")));
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("To: "), me), nsoftware.core.j2cs.ipe67d.a("\r\n")));
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Subject: "), b9()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Message-Id: <"), smtpClient.ad()), nsoftware.core.j2cs.ipe67d.a(">\r\n")));
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("<Note: this is not the complete list of SMTP headers.>"));
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n\r\n"));
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), a1);
    base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a("\r\n---END REQUEST---\r\n"));
  }
  /// <summary>
  /// ai and ah report md and me, the same values that aj and bh return.
  /// </summary>
  protected internal override nsoftware.core.j2cs.ipe67d ai() {
    nsoftware.core.j2cs.ipe67d result = md;
    return result;
  }
  protected internal override nsoftware.core.j2cs.ipe67d ah() {
    nsoftware.core.j2cs.ipe67d result = me;
    return result;
  }
  /// <summary>
  /// A message counts as secured if it signs, encrypts or has b8() equal to 1; only when none of
  /// the three holds does a signed-receipt request throw 1101.
  /// </summary>
  public void e() {
    bool signs = !bm().c("");
    // bu() must be non-null before its Length can be read, which is why encryption is checked in
    // two steps.
    bool encrypts = !(bu() == null);
    if (encrypts) {
      // A non-null but empty bu() result, or an empty ce(), does not count as encryption.
      encrypts &= bu().Length > 0 && !ce().c("");
    }
    bool secureOption = b8() == 1;
    // A signed receipt counts as requested only when base.k is non-empty and bp().e() contains
    // "signed-receipt-protocol".
    bool wantsSignedReceipt = !base.k.c("") && !(bp().e().IndexOf("signed-receipt-protocol") == -1);
    // Example: with an empty bm(), a null bu() and b8() returning 0, a receipt request throws
    // 1101; if any one of the three is present, e returns without effect.
    if (!signs && !encrypts && !secureOption) {
      if (wantsSignedReceipt) {
        throw new ipe67ap(1101, nsoftware.core.j2cs.ipe67d.a("[AS1] You may not request signed receipts in response to unsecured messages."));
      }
    }
  }
  /// <summary>
  /// The steps only configure smtpClient until aa at the end; e runs first, so an invalid
  /// combination throws before ls is set or anything is passed to the client.
  /// </summary>
  public void ag() {
    try {
      this.e();
      // ls becomes true once validation passes and stays true even if a later step throws.
      ls = true;
      bo();
      // An explicit SMTPServer setting wins over mc.
      if (!mg.c("")) {
        smtpClient.j(mg);
      } else {
        smtpClient.j(mc);
      }
      smtpClient.e(l);
      // User and password are passed only when set, so an empty setting leaves the client's own
      // value in place.
      if (!mh.c("")) {
        smtpClient.f(mh);
      }
      if (!j.c("")) {
        smtpClient.l(j);
      }
      // These are the same values WriteRequestLog prints as From, To and Subject.
      smtpClient.k(md);
      smtpClient.s(me);
      smtpClient.g(b9());
      smtpClient.d(nsoftware.core.j2cs.ipe67d.a("*"));
      // The value of smtpClient.ad(), the one logged as Message-Id, is handed to y before sending.
      y(smtpClient.ad());
      nsoftware.core.j2cs.ipe67d headers = nsoftware.core.j2cs.ipe67d.a("");
      // A Content-Type line from c0() is added only when la is empty and c0() is non-empty; ly is
      // appended in every case. For c0() returning X with an empty la, the headers become
      // "Content-Type: X\r\n" followed by ly.
      if (la.c("") && !c0().c("")) {
        headers = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("Content-Type: "), c0()), nsoftware.core.j2cs.ipe67d.a("\r\n"));
      }
      headers = nsoftware.core.j2cs.ipe67d.a(headers, ly);
      smtpClient.t(headers);
      smtpClient.a(a1);
      // Logging happens before aa, so the record exists whatever the send does.
      if (base.q.e()) {
        this.WriteRequestLog();
      }
      smtpClient.aa();
    } catch (ipe67y ex) {
      lm = nsoftware.core.j2cs.ipe67d.a(lm, nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("[AS1Sender] ERROR: "), ex.a()), nsoftware.core.j2cs.ipe67d.a("\r\n")));
      if (base.q.e()) {
        base.q.a(nsoftware.core.j2cs.ipe67d.a(".log"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("\r\n\r\nFAILURE: "), ex.a()));
        base.q.a(nsoftware.core.j2cs.ipe67d.a(".err"), nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a("FAILURE: "), ex.a()));
      }
      throw ex;
    }
  }
  public nsoftware.core.j2cs.ipe67d af() {
    nsoftware.core.j2cs.ipe67d result = this.b3();
    return result;
  }

public void d(nsoftware.core.j2cs.ipe67d value) {
this.ak(value);
}
/// <summary>
/// The forwarders from here down pass client callbacks on to owner. The explicit ipe67ch, ipe67eg
/// and ipe67gh members route to the public methods, so each interface's calls reach owner through a
/// single method.
/// </summary>
public void d(int code, nsoftware.core.j2cs.ipe67d text) {
if (owner != null) {
owner.b(code, text);
}}
void ipe67ch.a(int code, nsoftware.core.j2cs.ipe67d text) {
this.d(code, text);
}
void ipe67eg.a(int code, nsoftware.core.j2cs.ipe67d text) {
this.d(code, text);
}
public void a(nsoftware.core.j2cs.ipe67d name, int code, nsoftware.core.j2cs.ipe67d text) {
if (owner != null) {
owner.a(name, code, text);
}}
  /// <summary>
  /// h, aj, c and bh set and read md and me directly; a later ac replaces both with values from the
  /// POP client.
  /// </summary>
  public void h(nsoftware.core.j2cs.ipe67d value) {
    md = value;
  }
  public nsoftware.core.j2cs.ipe67d aj() {
    nsoftware.core.j2cs.ipe67d result = md;
    return result;
  }
  public void c(nsoftware.core.j2cs.ipe67d value) {
    me = value;
  }
  public nsoftware.core.j2cs.ipe67d bh() {
    nsoftware.core.j2cs.ipe67d result = me;
    return result;
  }
  /// <summary>
  /// Each branch matches the setting name. When setting.a() is true, the current value is returned
  /// as text; otherwise the new value is taken from setting.b() or setting.f(), stored, and an
  /// empty result is returned. For example, querying SMTPPort before any change returns "25".
  /// Unmatched names go to base.a.
  /// </summary>
  protected internal override nsoftware.core.j2cs.ipe67d a(ipe67fo setting) {
    int mechanism;
    int level;
    nsoftware.core.j2cs.ipe67d result;
    if (setting.a(nsoftware.core.j2cs.ipe67d.a("SMTPPort"))) {
      if (setting.a()) {
        result = nsoftware.core.j2cs.ipe67d.a("" + l);
      } else {
        l = setting.b();
        result = nsoftware.core.j2cs.ipe67d.a("");
      }
    } else {
      if (setting.a(nsoftware.core.j2cs.ipe67d.a("POPPort"))) {
        if (setting.a()) {
          result = nsoftware.core.j2cs.ipe67d.a("" + k);
        } else {
          k = setting.b();
          result = nsoftware.core.j2cs.ipe67d.a("");
        }
      } else {
        if (setting.a(nsoftware.core.j2cs.ipe67d.a("SMTPServer"))) {
          if (setting.a()) {
            result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(""), mg);
          } else {
            mg = setting.f();
            result = nsoftware.core.j2cs.ipe67d.a("");
          }
        } else {
          if (setting.a(nsoftware.core.j2cs.ipe67d.a("POPServer"))) {
            if (setting.a()) {
              result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(""), mf);
            } else {
              mf = setting.f();
              result = nsoftware.core.j2cs.ipe67d.a("");
            }
          } else {
            if (setting.a(nsoftware.core.j2cs.ipe67d.a("SMTPUser"))) {
              if (setting.a()) {
                result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(""), mh);
              } else {
                mh = setting.f();
                result = nsoftware.core.j2cs.ipe67d.a("");
              }
            } else {
              if (setting.a(nsoftware.core.j2cs.ipe67d.a("SMTPPassword"))) {
                if (setting.a()) {
                  result = nsoftware.core.j2cs.ipe67d.a(nsoftware.core.j2cs.ipe67d.a(""), j);
                } else {
                  j = setting.f();
                  result = nsoftware.core.j2cs.ipe67d.a("");
                }
              } else {
                // SMTPAuthMechanism is not stored in this object: it goes straight to smtpClient.v
                // and is read back from smtpClient.db.
                if (setting.a(nsoftware.core.j2cs.ipe67d.a("SMTPAuthMechanism"))) {
                  if (setting.a()) {
                    result = nsoftware.core.j2cs.ipe67d.a("" + smtpClient.db());
                  } else {
                    mechanism = setting.b();
                    smtpClient.v(mechanism);
                    result = nsoftware.core.j2cs.ipe67d.a("");
                  }
                } else {
                  if (setting.a(nsoftware.core.j2cs.ipe67d.a(""))) {
                    if (setting.a()) {
                      result = nsoftware.core.j2cs.ipe67d.a("" + smtpClient.ap());
                    } else {
                      level = setting.b();
                      smtpClient.f(level);
                      result = nsoftware.core.j2cs.ipe67d.a("");
                    }
                  } else {
                    result = base.a(setting);
                  }
                }
              }
            }
          }
        }
      }
    }
    return result;
  }
  /// <summary>
  /// These are plain pass-throughs to popClient and nothing is cached here, so each call reflects
  /// the client's state at that moment.
  /// </summary>
  public nsoftware.core.j2cs.ipe67d y() {
    nsoftware.core.j2cs.ipe67d result = popClient.t();
    return result;
  }
  public int i() {
    int result = popClient.a6();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d al() {
    nsoftware.core.j2cs.ipe67d result = popClient.z();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d ak() {
    nsoftware.core.j2cs.ipe67d result = popClient.a2();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d bg() {
    nsoftware.core.j2cs.ipe67d result = popClient.aj();
    return result;
  }
  /// <summary>
  /// The value always reaches popClient.d, but i is called only when popClient.ao() is true.
  /// </summary>
  public void c(int value) {
    popClient.d(value);
    if (popClient.ao()) {
      popClient.i();
    }
  }
  public int a3() {
    int result = popClient.ae();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d t() {
    nsoftware.core.j2cs.ipe67d result = popClient.ah();
    return result;
  }
  public int a4() {
    int result = popClient.af();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d c() {
    nsoftware.core.j2cs.ipe67d result = popClient.ai();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d a2() {
    nsoftware.core.j2cs.ipe67d result = popClient.ac();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d bi() {
    nsoftware.core.j2cs.ipe67d result = popClient.a3();
    return result;
  }
  public nsoftware.core.j2cs.ipe67d aa() {
    nsoftware.core.j2cs.ipe67d result = popClient.ad();
    return result;
  }
  public void f(nsoftware.core.j2cs.ipe67d value) {
    popClient.e(value);
  }
  public nsoftware.core.j2cs.ipe67d ae() {
    nsoftware.core.j2cs.ipe67d result = popClient.al();
    return result;
  }
  public void g(nsoftware.core.j2cs.ipe67d value) {
    popClient.d(value);
  }
  public nsoftware.core.j2cs.ipe67d ad() {
    nsoftware.core.j2cs.ipe67d result = popClient.aa();
    return result;
  }
  /// <summary>
  /// The host is POPServer when set and mc otherwise, the port is k, and then ab runs. If a6
  /// reports a positive count, that count goes to d and i is called: with 3 it calls d(3) then i(),
  /// and with 0 it stops after ab.
  /// </summary>
  public void bf() {
    if (!mf.c("")) {
      popClient.c(mf);
    } else {
      popClient.c(mc);
    }
    popClient.b(k);
    popClient.ab();
    int count = popClient.a6();
    if (count > 0) {
      popClient.d(count);
      popClient.i();
    }
  }
  public void z() {
    popClient.s();
  }
  public bool ao() {
    bool result = popClient.ao();
    return result;
  }
  public void a(bool value) {
    ((ipe67c3)popClient).a(value);
  }
  public void s() {
    popClient.a4();
  }
  public nsoftware.core.j2cs.ipe67d a5() {
    nsoftware.core.j2cs.ipe67d result = mc;
    return result;
  }
  public void b(nsoftware.core.j2cs.ipe67d value) {
    mc = value;
  }
  /// <summary>
  /// popClient and smtpClient are assigned only in the constructor body, so the null checks cover
  /// any call made before that; the base class is always updated first.
  /// </summary>
  public override void c(bool value){
    base.c(value);
    if (popClient != null) {
      ((ipe67d9)popClient).c(value);
    }
    if (smtpClient != null) {
      ((ipe67d9)smtpClient).c(value);
    }
  }

public void a(nsoftware.core.j2cs.ipe67d name, nsoftware.core.j2cs.ipe67d value) {
if (owner != null) {
owner.a(name, value);
}}
public void a(int code, nsoftware.core.j2cs.ipe67d text, int size) {
}
public void e(nsoftware.core.j2cs.ipe67d text) {
}
void ipe67eg.a(nsoftware.core.j2cs.ipe67d text) {
this.e(text);
}
public virtual void a(int code, nsoftware.core.j2cs.ipe67d text) {
if (owner != null) {
owner.a(code, text);
}}
void ipe67eg.b(int code, nsoftware.core.j2cs.ipe67d text) {
this.a(code, text);
}
void ipe67ch.b(int code, nsoftware.core.j2cs.ipe67d text) {
this.a(code, text);
}
public virtual void g() {
if (owner != null) {
owner.a();
}}
void ipe67eg.b() {
this.g();
}
void ipe67ch.b() {
this.g();
}
public virtual void a(long count) {
if (owner != null) {
owner.a(count);
}}
/// <summary>
/// Only count is forwarded to owner; data and last are not passed on.
/// </summary>
public virtual void a(long count, byte[] data, bool last) {
if (owner != null) {
owner.a(count);
}}
public virtual void a6() {
if (owner != null) {
owner.b();
}}
void ipe67eg.a() {
this.a6();
}
void ipe67ch.a() {
this.a6();
}
public void i(nsoftware.core.j2cs.ipe67d text) {
if (owner != null) {
owner.a(text);
}}
void ipe67gh.a(nsoftware.core.j2cs.ipe67d text) {
this.i(text);
}
public void a(byte[] data, nsoftware.core.j2cs.ipe67d first, nsoftware.core.j2cs.ipe67d second, nsoftware.core.j2cs.ipe67d third, bool[] flags) {
if (owner != null) {
owner.a(data, first, second, third, flags);
}}
/// <summary>
/// Setters from here to the end apply each value to both clients so they stay configured alike,
/// while each getter reads popClient only. o, i, n, m and h check for null clients, and the others
/// assume both exist.
/// </summary>
public void o(nsoftware.core.j2cs.ipe67d value) {
if (popClient != null) {
popClient.o(value);
}
if (smtpClient != null) {
smtpClient.o(value);
}}
public nsoftware.core.j2cs.ipe67d ay() {
nsoftware.core.j2cs.ipe67d result = popClient.ay();
return result;
}
public void i(int value) {
if (popClient != null) {
popClient.i(value);
}
if (smtpClient != null) {
smtpClient.i(value);
}}
public int aw() {
int result = popClient.aw();
return result;
}
public void n(nsoftware.core.j2cs.ipe67d value) {
if (popClient != null) {
popClient.n(value);
}
if (smtpClient != null) {
smtpClient.n(value);
}}
public nsoftware.core.j2cs.ipe67d av() {
nsoftware.core.j2cs.ipe67d result = popClient.av();
return result;
}
public void m(nsoftware.core.j2cs.ipe67d value) {
if (popClient != null) {
popClient.m(value);
}
if (smtpClient != null) {
smtpClient.m(value);
}}
public nsoftware.core.j2cs.ipe67d ax() {
nsoftware.core.j2cs.ipe67d result = popClient.ax();
return result;
}
public void h(int value) {
if (popClient != null) {
popClient.h(value);
}
if (smtpClient != null) {
smtpClient.h(value);
}}
public int aq() {
int result = popClient.aq();
return result;
}
public void d(byte[] value) {
((ipe67c3)popClient).d(value);
((ipe67c3)smtpClient).d(value);
}
public void c(byte[] value, int offset, int length) {
popClient.c(value, offset, length);
smtpClient.c(value, offset, length);
}
public byte[] @as() {
byte[] result = popClient.@as();
return result;
}
public void b(byte[] value) {
((ipe67c3)smtpClient).b(value);
((ipe67c3)popClient).b(value);
}
public void a(byte[] value, int offset, int length) {
smtpClient.a(value, offset, length);
((ipe67c3)popClient).a(value, offset, length);
}
public byte[] am() {
byte[] result = popClient.am();
return result;
}
public void c(byte[] value) {
((ipe67c3)popClient).c(value);
((ipe67c3)smtpClient).c(value);
}
public void b(byte[] value, int offset, int length) {
popClient.b(value, offset, length);
smtpClient.b(value, offset, length);
}
public byte[] a0() {
byte[] result = popClient.a0();
return result;
}
public nsoftware.core.j2cs.ipe67d az() {
nsoftware.core.j2cs.ipe67d result = popClient.az();
return result;
}
public void p(nsoftware.core.j2cs.ipe67d value) {
popClient.p(value);
smtpClient.p(value);
}
public int ar() {
int result = popClient.ar();
return result;
}
public void g(int value) {
popClient.g(value);
smtpClient.g(value);
}
public nsoftware.core.j2cs.ipe67d au() {
nsoftware.core.j2cs.ipe67d result = popClient.au();
return result;
}
public void q(nsoftware.core.j2cs.ipe67d value) {
popClient.q(value);
smtpClient.q(value);
}
public byte[] at() {
byte[] result = popClient.at();
return result;
}
public nsoftware.core.j2cs.ipe67d an() {
nsoftware.core.j2cs.ipe67d result = popClient.an();
return result;
}
public int ap() {
int result = popClient.ap();
return result;
}
  /// <summary>
  /// Unlike the other setters, f changes popClient only; smtpClient.f is reached only from the
  /// constructor and the matching branch in a(ipe67fo).
  /// </summary>
  public void f(int value) {
    popClient.f(value);
  }
}
}
