namespace Quavito.Eva.Gui.XtraAdapters
{
  /// <summary>
  /// Describe SwapKey values
  /// </summary>
  public enum SwapKey
  {
    /// <summary>
    /// No key associated
    /// </summary>
    None,
    /// <summary>
    /// Control-Enter key
    /// </summary>
    CtrlEnter,
    /// <summary>
    /// Backspace key
    /// </summary>
    Backspace,
    /// <summary>
    /// Delete key
    /// </summary>
    Delete,
    /// <summary>
    /// Shift-Enter key
    /// </summary>
    Shift
  }
}
