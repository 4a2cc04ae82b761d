namespace Quavito.Eva.Gui.XtraAdapters
{
  using DevExpress.XtraEditors.Repository;

  /// <summary>
  /// Describes RequestRepositoryItemEventHandler
  /// </summary>
  public delegate void RequestRepositoryItemEventHandler(object sender, RequestRepositoryItemEventArgs e);
}
