namespace Quavito.Eva.Gui.XtraAdapters
{
  /// <summary>
  /// Describes RequestItemAdapterEventHandler
  /// </summary>
  public delegate void RequestItemAdapterEventHandler(object sender, RequestItemAdapterEventArgs e);
}
