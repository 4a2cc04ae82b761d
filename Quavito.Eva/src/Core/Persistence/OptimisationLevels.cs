using System;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Describes which optimisation will be activated for this connection, to provide only what is needed.
	/// </summary>
	[Flags]
	public enum OptimisationLevels
	{
		/// <summary>
		/// None or only basic Optimisation is activated. This should be used while developing new domains!
		/// </summary>
		None = 0,

		/// <summary>
		/// Not all Events will be emitted, either ChangeCommitted not Refreshed are emitted.
		/// </summary>
		NotAllEvents = (1 << 0),

		/// <summary>
		/// All Events will can be turned off, to have only load and write access.
		/// </summary>
		NoChangeCheck = (1 << 1),

		/// <summary>
		/// In ReadWrite scenarios only those objects are hold, which need to be physical stored, to reduce memory overhead.
		/// </summary>
		DontCacheCreated = (1 << 2),

		/// <summary>
		/// Activate all Optimisations, this value should only be used, if you are sure, that you are not using the deactivated functions and don't want to use them in future!
		/// </summary>
		ActivateAllOptimisations = NotAllEvents + NoChangeCheck + DontCacheCreated
	}
}
