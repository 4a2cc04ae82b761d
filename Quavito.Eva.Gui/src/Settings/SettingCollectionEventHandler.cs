using System;

namespace Quavito.Eva.Gui.Settings {
  /// <summary>
  /// Delegate for setting collection events.
  /// </summary>
  public delegate void SettingCollectionEventHandler(object sender, SettingCollectionEventArgs e);
}
