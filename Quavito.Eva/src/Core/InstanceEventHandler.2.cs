/*
 * Declares the handler signature for general instance notifications with their event arguments.
 */
namespace Quavito.Eva.Core
{
  public delegate void InstanceEventHandler(object sender, InstanceEventArgs e);
}
