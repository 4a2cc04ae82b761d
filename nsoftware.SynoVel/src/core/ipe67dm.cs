using System;

namespace nsoftware.core {
  /// <summary>
  /// Routes every event hook of ipe67dk to the matching method on the ipe67c3 passed in, which is
  /// also the owner given to the base.
  /// </summary>
  internal class ipe67dm : ipe67dk {
    private ipe67c3 target;
    public ipe67dm(ipe67c3 owner, System.Net.Sockets.Socket socket, Object state) : base (owner, socket, state) {
      this.target = owner;
    }
    public override void b(ipe67y error) {
      this.target.f(error);
    }
    public override void a(ipe67y error) {
      this.target.d(error);
    }
    public override void a(byte[] data, bool complete) {
      this.target.e(data, complete);
    }
    public override void c(ipe67y error) {
      this.target.b(error);
    }
    public override void a() {
      this.target.d1();
    }
    public override void a(int count, byte[] data) {
      this.target.a(count, data);
    }
  }
}
