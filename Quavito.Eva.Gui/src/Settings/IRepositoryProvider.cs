using System.ComponentModel;

namespace Quavito.Eva.Gui.Settings {
  /// <summary>
  /// Access to an <see cref="IRepository"/>.
  /// </summary>
  public interface IRepositoryProvider {
    #region Properties
    /// <summary>
    /// Hidden from the designer; the repository is resolved at run time and may change with the
    /// provider's settings.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    IRepository Repository { get; }
    #endregion
  }
}
