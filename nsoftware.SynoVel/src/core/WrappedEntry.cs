/*
 * Lets an ipe67y subclass carry another ipe67y instance.
 */
namespace nsoftware.core
{
	internal class WrappedEntry: ipe67y
	{
		/// <summary>
		/// Stored as passed, without a null check.
		/// </summary>
		internal ipe67y Inner;
		internal WrappedEntry(ipe67y inner) { this.Inner = inner; }
	}
}
