/*
 * Exposes an IRepositoryHandle through one read-only property.
 */
using System.ComponentModel;

namespace Quavito.Eva.Gui.Settings {
  /// <summary>
  /// Provides <see cref="IRepositoryHandle"/> access.
  /// </summary>
  public interface IHandleProvider {

    #region Properties
    /// <summary>
    /// Kept out of the property grid and out of designer-generated code.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    IRepositoryHandle RepositoryHandle { get; }
    #endregion
  }
}
