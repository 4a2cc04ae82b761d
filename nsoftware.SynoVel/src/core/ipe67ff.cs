using nsoftware.core.j2cs;

namespace nsoftware.core {
  /// <summary>
  /// Forwards both calls unchanged to pc and keeps no state of its own.
  /// </summary>
  internal class ipe67ff : ipe67gh {
    internal ipe67c3 pc;
    public ipe67ff(ipe67c3 target) {
      pc = target;
    }
    public void a(ipe67d value) {
      this.pc.bg(value);
    }
    public void a(byte[] data, ipe67d first, ipe67d second, ipe67d third, bool[] flags) {
      this.pc.b(data, first, second, third, flags);
    }
  }
}
