using System;
using nsoftware.core;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  /// <summary>
  /// Socket client with a circular receive buffer. readPos marks the first undelivered byte,
  /// scanPos is where the terminator search resumes, and writePos is where the next receive lands.
  /// One slot always stays free, so readPos == writePos means empty.
  /// </summary>
  internal class ipe67dk : ipe67d9 {
    private int waitMode;
    private ipe67em connection;
    private Socket presetSocket;
    private Object remoteResolveToken;
    private IPAddress remoteAddress;
    private string remoteHost = "";
    private int remotePort = 0;
    private Object localResolveToken;
    private IPAddress localAddress;
    private string localHost = "";
    private int localPort = 0;
    private bool lineMode;
    private int receiveBufferSize = 2048;
    private int sendBufferSize = 2048;
    private bool acceptData = true;
    private bool linger = true;
    private bool keepAlive = true;
    private byte[] buffer;
    private byte[] eol = ipe67d9.b;
    private int maxLineLength = 2048;
    private int readPos;
    private int scanPos;
    private int writePos;
    internal bool os;
    private int pendingEol = -1;
    private int bytesSent = 0;
    private ipe67am pendingReader;
    private bool readyToSend = true;
    private bool connected = false;
    private AsyncCallback remoteResolveCallback;
    private AsyncCallback localResolveCallback;
    private AsyncCallback connectCallback;
    private AsyncCallback receiveCallback;
    private AsyncCallback sendReadyCallback;
    private WaitCallback connectWorkItem;
    internal bool ov = false;
    private ipe67cq owner;
    internal ipe67dk(ipe67cq owner, Socket socket, object state) : base(state) {
      this.owner = owner;
      this.presetSocket = socket;
      // One byte more than the longest line. With the default of 2048 the buffer holds 2049 bytes,
      // but at most 2048 are ever filled.
      this.buffer = new byte[(((int)(this.maxLineLength + 1)))];
      this.remoteResolveCallback = new AsyncCallback(this.d);
      this.localResolveCallback = new AsyncCallback(this.c);
      this.connectCallback = new AsyncCallback(this.b);
      this.receiveCallback = new AsyncCallback(this.e);
      this.sendReadyCallback = new AsyncCallback(this.a);
      this.connectWorkItem = new WaitCallback(this.b);
    }
    internal void a(object value) {
      if (value is Socket) {
        this.connection = new ipe67em(((Socket)value));
      } else if (value is ipe67em) {
        this.connection = ((ipe67em)value);
      }
    }
    internal void a(ipe67em value) {
      this.connection = value;
    }
    internal Object i() {
      Object handle = (Object)((this.connection != null) ? this.connection.vc : null);
      return handle;
    }
    internal ipe67em s() {
      ipe67em current = this.connection;
      return current;
    }
    /// <summary>
    /// A fresh token on each call makes any older DNS callback stale. An empty host only clears the
    /// address, and an IP literal is used without a lookup. Otherwise this waits until the callback
    /// sets the address or owner.eg.
    /// </summary>
    internal void b(string host) {
      lock(base.t) {
        if (this.connection == null) {
          this.remoteResolveToken = new Object();
          this.remoteAddress = null;
          this.remoteHost = host != null? host : "";
          if (this.remoteHost.Length == 0) {
            return;
          }
          try {
            this.remoteAddress = IPAddress.Parse(remoteHost);
            return;
          } catch (FormatException) {
          }
          this.owner.a1();
          Dns.BeginResolve(remoteHost, this.remoteResolveCallback, this.remoteResolveToken);
          if (owner.b > 0) {
            while (this.remoteAddress == null && this.owner.eg == null) {
              this.owner.d4();
            }
          } else {
            while (this.remoteAddress == null && this.owner.eg == null) {
              this.owner.z(100);
            }
          }
        } else {
          throw new ipe67as(101);
        }
      }
    }
    internal void d(System.IAsyncResult result) {
      lock(base.t) {
        // Callbacks from a superseded lookup are dropped.
        if (result.AsyncState != this.remoteResolveToken) {
          return;
        }
        try {
          // Only the first resolved address is used. A lookup failure is stored in owner.eg, which
          // ends the wait in b(string).
          this.remoteAddress = Dns.EndResolve(result).AddressList[0];
        } catch (Exception ex) {
          this.owner.eg = new ipe67y(ex);
        }
        j2cs.ipe67r.a(base.t);
        this.remoteResolveToken = null;
        return;
      }
    }
    internal void d(int port) {
      lock(base.t) {
        if (this.connection == null) {
          this.remotePort = port;
        } else {
          throw new ipe67as(100);
        }
      }
    }
    /// <summary>
    /// Uses the connected socket's local endpoint, else the configured local host, else this
    /// machine's host name.
    /// </summary>
    internal ipe67d g() {
      lock(base.t) {
        if (this.connection != null && this.connection.a()) {
          try {
            return ipe67d.a(((IPEndPoint)this.connection.n()).Address.ToString());
          } catch (Exception ex) {
            throw new ipe67y(ex);
          }
        }
        if (this.localHost.Length > 0) {
          return ipe67d.a(this.localHost);
        }
        return ipe67d.a(Dns.GetHostName());
      }
    }
    internal void a(string host) {
      lock(base.t) {
        if (this.connection == null) {
          this.localAddress = null;
          this.localResolveToken = new Object();
          this.localHost = host != null? host : "";
          if (this.localHost.Length == 0) {
            return;
          }
          try {
            this.localAddress = IPAddress.Parse(localHost);
            return;
          } catch (FormatException) {
          }
          this.owner.a1();
          Dns.BeginResolve(localHost, this.localResolveCallback, this.localResolveToken);
          while (this.localAddress == null && this.owner.eg == null) {
            this.owner.d4();
          }
        } else {
          throw new ipe67as(1119);
        }
      }
    }
    internal void c(System.IAsyncResult result) {
      lock(base.t) {
        if (result.AsyncState != this.localResolveToken) {
          return;
        }
        try {
          this.localAddress = Dns.EndResolve(result).AddressList[0];
        } catch (Exception ex) {
          this.owner.eg = new ipe67y(ex);
        }
        j2cs.ipe67r.a(base.t);
        this.localResolveToken = null;
        return;
      }
    }
    /// <summary>
    /// The buffer is not resized here; aa() grows it before the next receive.
    /// </summary>
    protected internal void b(int length) {
      lock(base.t) {
        this.maxLineLength = length;
        this.ac();
      }
    }
    protected internal void a(int size) {
      lock(base.t) {
        if (this.connection != null && this.connection.a()) {
          try {
            // Values up to 2048 are stored but never applied to the socket, and a failure to apply
            // is ignored.
            if (size > 2048) {
              this.connection.a(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, size);
            }
          } catch (Exception) {
          }
        }
        this.receiveBufferSize = size;
      }
    }
    protected internal int af() {
      int size;
      lock(base.t) {
        size = this.receiveBufferSize;
      }
      return size;
    }
    protected internal void c(int size) {
      lock(base.t) {
        if (this.connection != null && this.connection.a()) {
          try {
            if (size > 2048) {
              this.connection.a(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, size);
            }
          } catch (Exception) {
          }
        }
        this.sendBufferSize = size;
      }
    }
    protected internal int t() {
      int size;
      lock(base.t) {
        size = this.sendBufferSize;
      }
      return size;
    }
    internal void a(bool value) {
      lock(base.t) {
        // Setting eol again reruns dispatch, so buffered data is rescanned under the new mode.
        this.lineMode = value;
        this.b(this.eol);
      }
    }
    internal bool z() {
      bool value = this.lineMode;
      return value;
    }
    protected internal void b(byte[] value) {
      lock(base.t) {
        this.eol = value;
        this.ac();
      }
    }
    internal void b(bool value) {
      lock(base.t) {
        this.acceptData = value;
        this.ac();
      }
    }
    internal bool e() {
      bool value;
      lock(base.t) {
        value = this.connection != null && this.connected;
      }
      return value;
    }
    /// <summary>
    /// wait selects waitMode 0 (block until connected) or 1 (return at once). A failed connect
    /// closes the socket before rethrowing. Disconnecting fires a(null) as a clean close.
    /// </summary>
    internal void a(bool connect, bool wait) {
      if (connect) {
        this.waitMode = (wait) ? 0 : 1;
        try {
          this.ae();
          if (this.waitMode == 0) {
            while (!this.e()) {
              this.owner.d4();
            }
          }
        } catch (ipe67y ipy) {
          this.CloseConnection();
          throw ipy;
        }
      } else if (this.connection != null) {
        this.CloseConnection();
        this.a((ipe67y)null);
      }
    }
    /// <summary>
    /// Positions and owner.eg are cleared first so nothing from a previous connection carries over.
    /// </summary>
    internal void ae() {
      this.owner.eg = null;
      this.readPos = 0;
      this.scanPos = 0;
      this.writePos = 0;
      this.connected = false;
      this.connection = ((object)this.presetSocket is ipe67em) ?
       (ipe67em)(object)this.presetSocket :
       new ipe67em(((this.presetSocket != null)) ?
         this.presetSocket :
         new Socket(AddressFamily.Unspecified, SocketType.Stream, ProtocolType.Tcp));
      // An already connected preset socket skips the connect. Completion then runs inline when ov
      // is set, otherwise on the thread pool.
      if (this.connection.a()) {
        IAsyncResult iar = new ipe67d3(this.connection, true, true);
        if (this.ov) {
          this.b(iar);
        } else {
          System.Threading.ThreadPool.QueueUserWorkItem(this.connectWorkItem, iar);
        }
      } else if (this.remoteAddress == null) {
        throw new ipe67as(102);
      } else {
        try {
          // A local port with no local address binds to all interfaces.
          if (this.localAddress != null) {
            this.connection.a(new IPEndPoint(this.localAddress, this.localPort));
          } else if (this.localPort != 0) {
            this.connection.a(new IPEndPoint(IPAddress.Any, this.localPort));
          }
          IPEndPoint ip = new IPEndPoint(this.remoteAddress, this.remotePort);
          this.connection.a(ip, this.connectCallback, this.connection);
        } catch (Exception ex) {
          // On failure connection is cleared, so e() reports false.
          this.connection = null;
          throw new ipe67y(ex);
        }
      }
    }
    internal void b(object state) {
      this.b((System.IAsyncResult)state);
    }
    internal void b(System.IAsyncResult result) {
      lock(base.t) {
        // A completion for a connection that has since been replaced or closed is ignored.
        if (result.AsyncState != this.connection) {
          return;
        }
        try {
          if (!result.CompletedSynchronously) {
            try {
              this.connection.b(result);
            } catch (Exception ex) {
              this.CloseConnection();
              this.d(new ipe67y(ex));
              return;
            }
          }
          this.connected = this.connection.a();
          if (this.connection.a()) {
            this.os = true;
            this.y();
            // The connected event raised in y() may close or replace the connection, so it is
            // checked again before dispatch.
            if (result.AsyncState != this.connection) {
              return;
            }
            this.ac();
          } else {
            this.d(new ipe67y(700));
          }
        } catch {
        }
        return;
      }
    }
    /// <summary>
    /// Returns position+step (wrapped) if at least minLength bytes lie between it and writePos,
    /// else -1. Example: buffer 2049, writePos 5, next 2047, minLength 2 gives 7 bytes available,
    /// so it returns 2047.
    /// </summary>
    private int NextStart(int position, int step, int minLength) {
      int next = this.a(position, step);
      int available = this.a(this.writePos, -next);
      int result = (available >= minLength) ? next : -1;
      return result;
    }
    /// <summary>
    /// Copies count bytes from readPos into target, splitting the copy when they wrap past the end
    /// of the buffer.
    /// </summary>
    internal void a(byte[] target, int count) {
      if (this.writePos > this.readPos) {
        System.Array.Copy(this.buffer, this.readPos, target, 0, count);
      } else if (this.readPos + count <= this.buffer.Length) {
        System.Array.Copy(this.buffer, this.readPos, target, 0, count);
      } else {
        System.Array.Copy(this.buffer, this.readPos, target, 0, (this.buffer.Length - this.readPos));
        int rest = count - (this.buffer.Length - this.readPos);
        System.Array.Copy(this.buffer, 0, target, (this.buffer.Length - this.readPos), rest);
      }
    }
    /// <summary>
    /// Adds offset with a single wrap, so offsets must lie within ±buffer.Length. Example: with
    /// length 2049, a(2040, 20) = 11 and a(5, -10) = 2044.
    /// </summary>
    internal int a(int position, int offset) {
      int result = position + offset;
      if (result < 0) {
        result += this.buffer.Length;
      } else if (result >= this.buffer.Length) {
        result -= this.buffer.Length;
      }
      return result;
    }
    /// <summary>
    /// Tries scanPos itself first, then one byte further each time, and only where enough bytes
    /// remain for a full match. Returns the bytes from readPos up to but not including the
    /// delimiter, and moves scanPos past it; the caller then sets readPos. An empty delimiter
    /// returns null.
    /// </summary>
    private byte[] ReadUntil(byte[] delimiter, bool advanceAlways) {
      if ((delimiter.Length == 0)) {
        return null;
      }
      int position = this.scanPos;
      int next = position;
      int step = 0;
      int length = delimiter.Length;
      byte[] result = null;
      while ((next = this.NextStart(position, step, length)) != -1) {
        position = next;
        int scan = position;
        int matched = 0;
        for (
            ; (matched < length) && this.buffer[scan] == delimiter[matched]; 
            scan = this.a(scan, 1), matched++) {
        }
        if (matched == length) {
          // Example: readPos 10, a match ending with scan at 16 and a delimiter of length 2 give 4
          // bytes.
          int size = this.a(scan, -this.readPos) - length;
          result = new byte[size];
          this.a(result, size);
          position = scan;
          break;
        }
        step = 1;
      }
      // Without a match, advanceAlways keeps scanPos at the last start tried, so checked bytes are
      // not rescanned. The line-mode probes pass false, so the final search still starts at the
      // old position.
      if ((result != null || advanceAlways)) {
        this.scanPos = position;
      }
      return result;
    }
    /// <summary>
    /// Once maxLineLength bytes are buffered they go out as one partial chunk. With an empty eol,
    /// everything buffered is delivered.
    /// </summary>
    internal byte[] ab() {
      if (this.a(this.writePos, -this.readPos) >= this.maxLineLength) {
        byte[] chunk = new byte[this.maxLineLength];
        this.a(chunk, this.maxLineLength);
        this.scanPos = this.a(this.readPos, this.maxLineLength);
        return chunk;
      }
      if (this.eol.Length == 0 && this.readPos != this.writePos) {
        int size = this.a(this.writePos, -this.readPos);
        byte[] rest = new byte[size];
        this.a(rest, size);
        this.scanPos = this.writePos;
        return rest;
      }
      return null;
    }
    /// <summary>
    /// Delivers buffered data as events until no line or chunk is left, then posts the next
    /// receive. Only the owner's thread (owner.e) dispatches; any other thread just signals and
    /// returns.
    /// </summary>
    internal void ac() {
      if (!this.connected) {
        return;
      }
      ipe67em current = this.connection;
      if ((this.owner.e != null && Thread.CurrentThread != this.owner.e)) {
        j2cs.ipe67r.a(base.t);
        return;
      }
      byte[] data;
      // A handler may close or replace the connection or turn off acceptData, and either one ends
      // the loop.
      while (current == this.connection && acceptData) {
        if (lineMode) {
          if (this.pendingEol != -1 && this.scanPos != this.writePos) {
            // pendingEol 13 drops a following 10, and pendingEol 10 drops a following 13 (they sum
            // to 23), so the pair counts as one terminator. The mark clears as soon as any byte is
            // present.
            if ((this.pendingEol + this.buffer[this.scanPos] == 23)) {
              this.scanPos = this.NextStart(this.scanPos, 1, 0);
              this.readPos = this.scanPos;
            }
            this.pendingEol = -1;
            continue;
          }
          data = this.ReadUntil(ipe67d9.k, false);
          if (data != null) {
            // readPos advances before the event fires, so the handler already sees the line as
            // consumed.
            this.readPos = this.scanPos;
            this.owner.ab(data.Length);
            this.a(data, true);
            continue;
          }
          data = this.ReadUntil(ipe67d9.i, false);
          if (data != null) {
            this.readPos = this.scanPos;
            this.owner.ab(data.Length);
            this.a(data, true);
            this.pendingEol = 13;
            continue;
          }
          data = this.ReadUntil(ipe67d9.j, false);
          if (data != null) {
            this.readPos = this.scanPos;
            this.owner.ab(data.Length);
            this.a(data, true);
            this.pendingEol = 10;
            continue;
          }
        }
        data = this.ReadUntil(this.eol, true);
        if (data != null) {
          this.readPos = this.scanPos;
          this.owner.ab(data.Length);
          this.a(data, true);
          continue;
        }
        data = this.ab();
        if (data != null) {
          this.readPos = this.scanPos;
          this.owner.ab(data.Length);
          // false marks a chunk cut at maxLineLength or delivered without a terminator.
          this.a(data, false);
          continue;
        }
        if (this.e()) {
          this.aa();
        }
        break;
      }
    }
    /// <summary>
    /// Free bytes writable at writePos without wrapping, keeping one slot empty. Example: length
    /// 2049, readPos 0, writePos 100 gives 1948; readPos 50, writePos 20 gives 29.
    /// </summary>
    internal int ad() {
      int free;
      if (this.writePos >= this.readPos) {
        free = this.buffer.Length - this.writePos;
        if (this.readPos == 0) {
          free--;
        }
      } else {
        free = this.readPos - this.writePos - 1;
      }
      return free;
    }
    /// <summary>
    /// When os is false, the next receive completion in e() goes to reader instead of the buffer.
    /// os is cleared so aa() posts no further receive here, and reader gets a buffer size of at
    /// least 20000.
    /// </summary>
    internal void a(ipe67am reader) {
      this.pendingReader = (this.os) ? null : reader;
      reader.a(this.os);
      this.os = false;
      reader.b(((this.receiveBufferSize > 20000)) ? this.receiveBufferSize : 20000);
    }
    /// <summary>
    /// os gates posting, so at most one receive is outstanding; e() sets it again when data
    /// arrives.
    /// </summary>
    internal void aa() {
      if (!this.os) {
        return;
      }
      this.os = false;
      // Grows the buffer to maxLineLength + 1 after a larger limit, moving wrapped data down to
      // index 0. Example: 2049 bytes and a new limit of 4096 give 4097.
      if (this.buffer.Length + 1 < this.maxLineLength) {
        byte[] grown = new byte[this.maxLineLength + 1];
        if (this.readPos <= this.writePos) {
          System.Array.Copy(this.buffer, this.readPos, grown, this.readPos, this.writePos - this.readPos);
        } else {
          int tail = this.buffer.Length - this.readPos;
          System.Array.Copy(this.buffer, this.readPos, grown, 0, tail);
          System.Array.Copy(this.buffer, 0, grown, tail, this.writePos);
          this.readPos = 0;
          this.scanPos = 0;
          this.writePos += tail;
        }
        this.buffer = grown;
      }
      // A failed receive is reported through c(), then the connection is closed and errors from
      // closing are ignored.
      try {
        this.connection.a(this.buffer, this.writePos, this.ad(), SocketFlags.None, this.receiveCallback, this.connection);
      } catch (Exception ex) {
        this.c(new ipe67y(ex));
        try {
          this.a(false, false);
        } catch {
        }
      }
    }
    internal void e(System.IAsyncResult result) {
      lock(base.t) {
        if (result.AsyncState != this.connection) {
          return;
        }
        int received = 0;
        ipe67y error = null;
        try {
          received = this.connection.a(result);
        } catch (Exception ex) {
          error = new ipe67y(ex);
        }
        try {
          // Zero bytes or a failed receive means the peer closed or the socket failed.
          if (received > 0) {
            if (this.pendingReader != null) {
              this.pendingReader.a(this.buffer, this.readPos, received);
              this.pendingReader = null;
            } else {
              this.writePos = this.a(this.writePos, received);
              this.os = true;
              this.ac();
            }
          } else {
            // Restores the default terminator and runs a last dispatch before closing. After an
            // orderly end the close event gets null.
            this.b(ipe67d9.b);
            if (result.AsyncState == this.connection) {
              this.CloseConnection();
              this.a(error);
            }
          }
        } catch {
        }
        return;
      }
    }
    /// <summary>
    /// Shuts down both directions only when linger is on. Errors are reported through c() but never
    /// thrown, and connection is always null afterwards.
    /// </summary>
    private void CloseConnection() {
      try {
        if (this.linger) {
          this.connection.a(SocketShutdown.Both);
        }
      } catch (Exception ex) {
        this.c(new ipe67y(ex));
      }
      try {
        this.connection.b();
      } catch (Exception ex) {
        this.c(new ipe67y(ex));
      }
      this.connection = null;
    }
    internal void a(byte[] data) {
      this.a(data, 0, data.Length);
    }
    /// <summary>
    /// Throws 135 while an earlier partial send is still waiting for its ready callback. owner.ei
    /// == 0 selects one non-blocking attempt; otherwise a loop waits until everything is sent. Any
    /// other error closes the connection and fires a().
    /// </summary>
    internal void a(byte[] data, int offset, int count) {
      lock(base.t) {
        if (this.connection == null) {
          throw new ipe67as(1117);
        }
        this.bytesSent = 0;
        if (!this.readyToSend) {
          throw new ipe67as(135);
        }
        try {
          if ((this.owner.ei == 0)) {
            this.a(data, offset, count, 1);
          } else {
            this.b(data, offset, count, 1);
          }
        } catch (ipe67y ipy) {
          if ((ipy.c() != 135 && this.connection != null && this.connection.a())) {
            this.CloseConnection();
            this.a(ipy);
          }
          throw ipy;
        }
      }
    }
    /// <summary>
    /// A single send attempt, where a would-block error (10035) counts as zero bytes sent. A
    /// partial send posts a zero-length send whose callback signals readiness, then throws 135.
    /// </summary>
    internal void a(byte[] data, int offset, int count, int mode) {
      this.waitMode = 1;
      if (this.connection == null) {
        throw new ipe67as(1117);
      }
      ipe67em current = this.connection;
      try {
        this.bytesSent = this.connection.a(data, offset, count, SocketFlags.None);
        this.owner.ab(this.bytesSent);
        // mode 1 suppresses the per-send a(count, data) event.
        if (mode != 1) {
          byte[] sent;
          if (this.bytesSent < data.Length) {
            sent = new byte[this.bytesSent];
            System.Array.Copy(data, offset, sent, 0, this.bytesSent);
          } else {
            sent = data;
          }
          this.a(this.bytesSent, sent);
        }
      } catch (Exception ex) {
        if ((!((ex is SocketException)) || ((SocketException)ex).ErrorCode != 10035)) {
          throw new ipe67y(ex);
        }
      }
      if (this.bytesSent != count) {
        if (this.connection != current) {
          throw new ipe67as(1117);
        }
        this.readyToSend = false;
        try {
          this.connection.b(ipe67d9.b, 0, 0, SocketFlags.None, this.sendReadyCallback, this.connection);
        } catch (Exception ex) {
          throw new ipe67y(ex);
        }
        throw new ipe67as(135);
      }
    }
    /// <summary>
    /// Blocking variant. After a partial write it posts a zero-length send and pumps owner.d4()
    /// until the callback sets readyToSend, repeating until remaining is 0. On exit bytesSent holds
    /// the bytes actually sent and waitMode is back to 1.
    /// </summary>
    internal void b(byte[] data, int offset, int count, int mode) {
      this.waitMode = 0;
      int position = offset;
      int remaining = count;
      int written = 0;
      try {
        if (this.connection == null) {
          throw new ipe67as(1117);
        }
        ipe67em current = this.connection;
        while (true) {
          if (this.connection != current) {
            throw new ipe67as(1117);
          }
          try {
            written = this.connection.a(data, position, remaining, SocketFlags.None);
            this.owner.ab(this.bytesSent);
            if (mode != 1) {
              byte[] sent;
              if (written < data.Length) {
                sent = new byte[written];
                System.Array.Copy(data, position, sent, 0, written);
              } else {
                sent = data;
              }
              this.a(written, sent);
            }
            position += written;
            remaining -= written;
          } catch (Exception ex) {
            if ((!((ex is SocketException)) || ((SocketException)ex).ErrorCode != 10035)) {
              throw new ipe67y(ex);
            }
          }
          if (remaining == 0) {
            return;
          }
          if (this.connection != current) {
            throw new ipe67as(1117);
          }
          this.readyToSend = false;
          try {
            this.connection.b(ipe67d9.b, 0, 0, SocketFlags.None, this.sendReadyCallback, this.connection);
          } catch (Exception ex) {
            throw new ipe67y(ex);
          }
          while (!this.readyToSend) {
            this.owner.d4();
          }
        }
      } finally {
        this.bytesSent = position - offset;
        this.waitMode = 1;
      }
    }
    /// <summary>
    /// Completion of the zero-length send. It waits until the socket is writable, then under the
    /// lock marks it ready and either wakes the blocking sender (waitMode 0) or fires the
    /// ready-to-send event.
    /// </summary>
    internal void a(System.IAsyncResult result) {
      if (result.AsyncState != this.connection) {
        return;
      }
      try {
        this.connection.c(result);
      } catch (Exception) {
      }
      try {
        while (!this.connection.a(10000, SelectMode.SelectWrite)) {
        }
      } catch (Exception) {
      }
      lock(base.t) {
        // The connection may have changed while polling outside the lock.
        if (result.AsyncState != this.connection) {
          return;
        }
        this.readyToSend = true;
        if (this.waitMode == 0) {
          j2cs.ipe67r.a(base.t);
        } else {
          try {
            this.a();
          } catch {
          }
        }
        return;
      }
    }
    /// <summary>
    /// Applies keep-alive, buffer sizes and linger. When setting one fails, the socket's current
    /// value is read back so the field matches the socket. Sizes up to 2048 leave the socket's own
    /// setting.
    /// </summary>
    internal void a(ipe67em socket, bool skipOptions) {
      if (!skipOptions) {
        socket.c(false);
        try {
          socket.a(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, (this.keepAlive) ? 1 : 0);
        } catch {
          try {
            this.keepAlive = (bool)socket.a(SocketOptionLevel.Socket, SocketOptionName.KeepAlive);
          } catch {
          }
        }
        try {
          if (this.receiveBufferSize > 2048) {
            socket.a(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, this.receiveBufferSize);
          }
        } catch {
          try {
            this.receiveBufferSize = (int)socket.a(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer);
          } catch {
          }
        }
        try {
          if (this.sendBufferSize > 2048) {
            socket.a(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, this.sendBufferSize);
          }
        } catch {
          try {
            this.sendBufferSize = (int)socket.a(SocketOptionLevel.Socket, SocketOptionName.SendBuffer);
          } catch {
          }
        }
        try {
          // Linger stays enabled; turning linger off only sets its timeout to 0.
          socket.a(SocketOptionLevel.Socket, SocketOptionName.Linger, new LingerOption(true, (this.linger) ? 100 : 0));
        } catch {
          try {
            this.linger = (bool)socket.a(SocketOptionLevel.Socket, SocketOptionName.Linger);
          } catch {
          }
        }
      }
    }
    /// <summary>
    /// After connecting: apply options, wake a blocking connect, fire the connected event, then
    /// fire ready-to-send if the handler left the connection open.
    /// </summary>
    internal void y() {
      this.a(this.connection, false);
      if (this.waitMode == 0) {
        j2cs.ipe67r.a(base.t);
      }
      this.owner.ab(0);
      this.b((ipe67y)null);
      if (this.connection != null) {
        this.a();
      }
    }
    internal void d(ipe67y error) {
      // Only the first error is kept in owner.eg.
      if ((this.waitMode == 0 && this.owner.eg == null)) {
        this.owner.eg = error;
      }
      this.b(error);
      j2cs.ipe67r.a(base.t);
    }
    /// <summary>
    /// Event hooks, empty here and overridden in ipe67dm.
    /// </summary>
    public virtual void b(ipe67y error) {
    }
    public virtual void a(ipe67y error) {
    }
    public virtual void a(byte[] data, bool complete) {
    }
    public virtual void c(ipe67y error) {
    }
    public virtual void a() {
    }
    public virtual void a(int count, byte[] data) {
    }
  }
}
