/*
 * Defines a handle that combines repository and identity access and keeps a collection of
 * adapters. Its identity and repository sources can be replaced through settable provider
 * properties. RepositoryHandleType names three kinds of handle, and the kind can be read or set.
 */
using System.ComponentModel;

namespace Quavito.Eva.Gui.Settings {
  public enum RepositoryHandleType {
    Auto,
    Child,
    Root
  }

  /// <summary>
  /// Access to an <see cref="IRepository"/> and its identity.
  /// </summary>
  public interface IRepositoryHandle : IRepositoryProvider, IIdentityProvider {

    #region Methods
    void AddAdapter(IAdapter adapter);
    void RemoveAdapter(IAdapter adapter);
    #endregion

    #region Properties
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    AdapterCollection Adapters { get; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    RepositoryHandleType HandleType { get; set; }

    /// <summary>
    /// Both provider properties are settable, unlike the inherited read-only Repository and
    /// Identity members.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    IIdentityProvider IdentityProvider { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    IRepositoryProvider RepositoryProvider { get; set; }
    #endregion
  }
}
