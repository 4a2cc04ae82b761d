using System;
using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core {
  /// <summary>
  /// Holds at most one deferred call to target. Each setter overwrites whatever was recorded
  /// before, and b() replays it.
  /// </summary>
  internal class ipe67d2 {
    private ipe67c3 target;
    private int pendingKind = 0;
    private ipe67y error;
    private ipe67d address;
    private Object firstArg;
    private Object secondArg;
    private byte[] data;
    private ipe67d firstAddress;
    private ipe67d secondAddress;
    private ipe67d thirdAddress;
    private bool[] flags;
    internal ipe67d2(ipe67c3 target) {
      this.target = target;
    }
    internal void a(ipe67y error) {
      this.pendingKind = 4;
      this.error = error;
    }
    internal void b(ipe67y error) {
      this.pendingKind = 5;
      this.error = error;
    }
    internal void a(byte[] data, ipe67d first, ipe67d second, ipe67d third, bool[] flags) {
      this.pendingKind = 3;
      this.data = data;
      this.firstAddress = first;
      this.secondAddress = second;
      this.thirdAddress = third;
      this.flags = flags;
    }
    internal void a(ipe67d value) {
      this.pendingKind = 2;
      this.thirdAddress = value;
    }
    internal void a(ipe67y error, Object first, Object second) {
      this.pendingKind = 6;
      this.error = error;
      this.firstArg = first;
      this.secondArg = second;
    }
    /// <summary>
    /// Replays the recorded call and then clears it, so a second b() does nothing until a setter
    /// records another. If the target throws, the call stays recorded.
    /// </summary>
    internal void b() {
      switch (pendingKind) {
        case 2 :
          this.target.bg(this.thirdAddress);
          break;
        case 3 :
          this.target.b(this.data, this.firstAddress, this.secondAddress, this.thirdAddress, this.flags);
          break;
        case 6 :
          this.target.a(this.error, this.firstArg, this.secondArg);
          break;
        case 4 :
          this.target.e(this.error);
          break;
        case 7 :
          this.target.a(this.address, this.error);
          break;
        case 5 :
          this.target.c(this.error);
          break;
      }
      pendingKind = 0;
    }
    /// <summary>
    /// True when nothing is recorded.
    /// </summary>
    internal bool a() {
      bool idle = (pendingKind == 0);
      return idle;
    }
  }
}
