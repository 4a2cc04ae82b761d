// Stand-ins for the vendor's core callback interfaces, missing from the tree; their members are the
// ones the components and core classes implement and call.
using nsoftware.core.j2cs;

namespace nsoftware.core {
  // Event sinks of the components (As2sender, As2receiver, As1sender, As3sender, As3receiver, AS1
  // receive core): connection status, start/end transfer, error, header, PITrail, transfer, DirList,
  // SSL status and SSL server authentication.
  internal interface ipe67es {
    void a(ipe67d field, ipe67d value); void a(int code, ipe67d text); void b(int code, ipe67d text);
    void a(int direction, long count, byte[] text); void c(int code, ipe67d text);
  }
  internal interface ipe67u { void a(ipe67d message); void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept); }
  internal interface ipe67ey {
    void a(ipe67d evt, int code, ipe67d text); void b(); void b(int code, ipe67d text); void a(ipe67d field, ipe67d value);
    void a(int code, ipe67d text); void a(); void a(long count); void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept); void a(ipe67d message);
  }
  internal interface ipe67fp {
    void a(ipe67d evt, int code, ipe67d text); void a(ipe67d entry, ipe67d name, bool isDir, long size, ipe67d time); void a(); void a(int code, ipe67d text);
    void b(int code, ipe67d text); void b(); void a(long count, byte[] text); void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept); void a(ipe67d message);
  }
  internal interface ipe67r {
    void a(ipe67d evt, int code, ipe67d text); void a(ipe67d entry, ipe67d name, bool isDir, long size, ipe67d time); void a(); void a(int code, ipe67d text);
    void b(int code, ipe67d text); void b(); void a(long count, byte[] text); void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept); void a(ipe67d message);
  }
  internal interface ipe67c5 {
    void a(ipe67d evt, int code, ipe67d text); void a(); void b(int code, ipe67d text); void a(ipe67d field, ipe67d value);
    void a(int code, ipe67d text); void b(); void a(long count); void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d status, bool[] accept); void a(ipe67d message);
  }

  // Owner callbacks of the HTTP, FTP, POP and SMTP clients and of SSL.
  internal interface ipe67c9 {
    void a(int code, ipe67d text); void b(int code, ipe67d text); void c(int code, ipe67d text); void a(int count); void b(int count); void a(ipe67d value, bool[] accept);
    void a(ipe67d evt, int code, ipe67d text); void b(ipe67d evt, int code, ipe67d text); void a(ipe67d field, ipe67d value); void a(int direction, long count, byte[] text);
    void a(ipe67d name, ipe67d value, ipe67d expires, ipe67d domain, ipe67d path, bool secure);
  }
  internal interface ipe67ca {
    void a(); void a(int code, ipe67d text); void b(); void b(int code, ipe67d text); void a(ipe67d evt, int code, ipe67d text);
    void a(long count, byte[] text); void a(ipe67d entry, ipe67d name, bool isDir, long size, ipe67d time);
  }
  internal interface ipe67ch { void a(); void a(int code, ipe67d text); void b(); void b(int code, ipe67d text); }
  internal interface ipe67eg { void a(ipe67d text); void a(); void a(int code, ipe67d text); void b(); void b(int code, ipe67d text); }
  internal interface ipe67gh { void a(ipe67d message); }
  // Event sink of the certificate manager ipe67f7: certificate chain, certificate list, key list
  // and store list entries.
  internal interface ipe67do {
    void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d serial, int trustStatus, int trustFlags);
    void a(byte[] cert, ipe67d subject, ipe67d issuer, ipe67d serial, bool hasPrivateKey);
    void a(ipe67d container, int keySpec, ipe67d algorithm, int keyLength); void a(ipe67d store);
  }

  // Markers without members: HTTP-receive core, component base, checksum.
  internal interface ipe67k { }
  internal interface ipe67b { }
  internal interface ipe67o { }
}

namespace nsoftware.core {
  // Certificate holder (ipe67at). Its compiled members differ only in return type, which C# can't
  // declare, so those variants carry the return type in their name here and in ipe67at and ipe67e2.
  internal interface ipe67fc {
    void c(ipe67d v); ipe67d c(); int cInt(); void c(byte[] v); byte[] cBytes(); void cVoid(); byte[] c(int i);
    ipe67d s(); void s(byte[] v); byte[] sBytes(); void sVoid();
  }
  // Certificate source of a store lookup (ipe67e2, ipe67f7): password a and store type, whose
  // variant carries its return type in its name for the same reason.
  internal interface ipe67a0 { ipe67d a(); int aInt(); }
}
