/*
 * Declares the handler signature used by field collections for added and removed fields.
 */
namespace Quavito.Eva.Core
{
	public delegate void MetaFieldCollectionEventHandler(object sender, MetaFieldCollectionEventArgs e);
}
