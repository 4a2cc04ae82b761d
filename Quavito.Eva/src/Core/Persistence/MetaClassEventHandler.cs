/*
 * Declares the handler signature for meta class notifications with their event arguments.
 */
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence
{
	public delegate void MetaClassEventHandler(object sender, MetaClassEventArgs e);
}
