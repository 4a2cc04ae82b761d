/*
 * Declares the delegate signature for import events carrying ImportArgs.
 */
namespace ixneVio.ImportExport
{
	public delegate void DelImport(object sender, ImportArgs args);
}
