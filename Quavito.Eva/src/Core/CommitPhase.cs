namespace Quavito.Eva.Core
{	/// <summary>
	/// Describes the stages before, during, and after a commit.
	/// </summary>
	public enum CommitPhase
	{
		/// <summary>
		/// For some reason, the phase of the commit cannot be determined properly.
		/// </summary>
		Unknown				= 0,
		/// <summary>
		/// The callbacks are being fired to communicate the pre-commit event.
		/// </summary>
		FireCallbacks	    = 1,
		/// <summary>
		/// The initialization events are being fired in preparation of a commit.
		/// Note this occurs in response of a pre-commit.
		/// </summary>
		FireInitialization	= 2,
		/// <summary>
		/// The validation events are being fired in preparation of a commit.
		/// Note this occurs in response of a pre-commit.
		/// </summary>
		FireValidation		= 3,
	}
}
