/*
 * Declares the callback signature for events carrying ReconnectorEventArgs.
 */
namespace Quavito.Eva.Gui.Utilities {
  public delegate void ReconnectorEventHandler(object sender, ReconnectorEventArgs e);
}
