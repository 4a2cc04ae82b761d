namespace Quavito.Services.Exceptions {
	/// <summary>
	/// The ExceptionType is used to define the level how a program should behave
	/// after its occurence. Warning is just thrown to inform the user about something.
	/// Critical means the calling program should terminate itself. Internal is used 
	/// to expect errors in the internal structure of the software.
	/// </summary>
	public enum ExceptionType {
		/// <summary>
		/// A warning has occurred. There is no need for the calling program to 
		/// terminate.
		/// </summary>
		Warning,
		/// <summary>
		/// A critical event has occurred. It's very likely that the calling program
		/// should terminate because the consistency can not be guranteed anymore.
		/// </summary>
		Critical,
		/// <summary>
		/// An internal software error has occurred. Such an event is useful in 
		/// library classes for example.
		/// </summary>
		Internal,
		/// <summary>
		/// The kinds the Eva framework and its adapters raise (by layer and cause).
		/// </summary>
		Warn, Info, Error, General, Technical, System, Kernel, Usage, Persistence, PersistenceError,
		InvalidArguments, InvalidOperation, LoadClass, DuplicateElement, RuleBroken, PreConditionFails,
		RuntimeError, BadInput, LOGIC, APPLICATION, SYSTEM, INVALID_PARAM, INTERNAL, GENERIC_ERROR
	}
}
