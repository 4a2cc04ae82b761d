using System;
using System.ComponentModel;

namespace Quavito.Eva.Gui.Settings {
  /// <summary>
  /// Repository of a hierarchical set of persistable name/value configuration items.
  /// </summary>
  public interface IRepository {

    #region Properties

    /// <summary>
    /// Name of this repository among its siblings, the key that CreateChild and GetChild take.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    string Identity { get; }

    /// <summary>
    /// Location of this repository within the hierarchy, built from the root down; hidden from the
    /// designer like the other members.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    string AbsolutePath { get; }

    /// <summary>
    /// Returns the root of the repository.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    IRepository Root { get; }
    /// <summary>
    /// Returns whether this repository is the root.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    bool IsRoot { get; }

    /// <summary>
    /// Returns the parent of the repository.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    IRepository Parent { get; set; }

    /// <summary>
    /// Returns the settings of the repository.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    SettingCollection Settings { get; }
    /// <summary>
    /// Indicates whether the repository contains any settings.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    bool HasSettings { get; }

    /// <summary>
    /// Returns the child repositories of the repository.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    RepositoryCollection Children { get; }

    #endregion

    #region Methods
    /// <summary>
    /// Creates a child repository.
    /// </summary>
    /// <param name="identity">The identity of the repository.</param>
    /// <returns>
    /// The child repository.
    /// </returns>
    IRepository CreateChild(string identity);
    /// <summary>
    /// Gets the child repository with the specified identity.
    /// </summary>
    /// <param name="identity">The identity of the child repository.</param>
    /// <returns>
    /// The child repository or null if no child with the specified identity exists.
    /// </returns>
    IRepository GetChild(string identity);

    /// <summary>
    /// Removes the settings held by this repository; whether children are cleared as well is left
    /// to the implementation.
    /// </summary>
    void Clear();
    /// <summary>
    /// Persists this repository; the contract does not say whether children are written too or how
    /// storage is chosen.
    /// </summary>
    void Save();
    /// <summary>
    /// Returns the string of the setting identified by the specified
    /// key. If the setting is not found, then the default is returned.
    /// </summary>
    /// <param name="key">The setting identifier.</param>
    /// <param name="def">If the setting is not found, the default to return.</param>
    /// <returns>The string of the setting identified by the
    /// specified key or default if not found or invalid.</returns>
    string GetString(string key, string def);
    /// <summary>
    /// Returns the boolean value of the setting identified by the specified
    /// key. If the setting is not found, then the default is returned.
    /// </summary>
    /// <param name="key">The setting identifier.</param>
    /// <param name="def">If the setting is not found, the default to return.</param>
    /// <returns>The boolean value of the setting identified by the specified
    /// key or default if not found or invalid.</returns>
    bool GetBoolean(string key, bool def);
    /// <summary>
    /// Returns the integer value of the setting identified by the specified
    /// key. If the setting is not found, then the default is returned.
    /// </summary>
    /// <param name="key">The setting identifier.</param>
    /// <param name="def">If the setting is not found, the default to return.</param>
    /// <returns>The integer value of the setting identified by the specified
    /// key or default if not found or invalid.</returns>
    int GetInt(string key, int def);
    /// <summary>
    /// Returns the decimal value of the setting identified by the specified
    /// key. If the setting is not found, then the default is returned.
    /// </summary>
    /// <param name="key">The setting identifier.</param>
    /// <param name="def">If the setting is not found, the default to return.</param>
    /// <returns>The decimal value of the setting identified by the specified
    /// key or default if not found or invalid.</returns>
    decimal GetDecimal(string key, decimal def);
    #endregion

  }
  /// <summary>
  /// Delegate for RepositoryCollection events.
  /// </summary>
  public delegate void RepositoryCollectionEventHandler(object sender, RepositoryCollectionEventArgs e);
}
