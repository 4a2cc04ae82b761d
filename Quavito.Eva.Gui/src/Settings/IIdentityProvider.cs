using System.ComponentModel;

namespace Quavito.Eva.Gui.Settings {
  /// <summary>
  /// Provides access to an identity.
  /// </summary>
  public interface IIdentityProvider {
    #region Properties
    /// <summary>
    /// Hidden from the designer and never serialized into form code; the identity is supplied at
    /// run time.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    string Identity { get; }
    #endregion
  }
}
