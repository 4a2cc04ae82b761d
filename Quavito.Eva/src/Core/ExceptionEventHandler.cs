namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents the method that will handle the <see cref="Application">Application</see> event.
	/// </summary>
	public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);
}
