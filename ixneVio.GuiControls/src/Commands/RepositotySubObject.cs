namespace ixneVio.GuiControls.Commands
{
	/// <summary>
	/// Which part of a type repository file CommandTools.LoadRepository imports: none means the
	/// whole repository.
	/// </summary>
	public enum RepositotySubObject
	{
		none,
		analyzer,
		containerizer,
		entitytype,
		reader,
		recognizer,
		writer
	}
}
