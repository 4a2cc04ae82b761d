using System;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
	/// Options when appending an element
	/// </summary>
	[Flags]
	public enum AppendElementOptions
	{
		None				= 0,
		CreateStructure		= 1,
		SetAsCurrent		= 2,
		InitializeInstance	= 4,
		ThrowOnFailure		= 8,
		/// <summary>
		/// Defaults is 15, all four option bits together: 1 + 2 + 4 + 8.
		/// </summary>
		Defaults			= 15
	}

	/// <summary>
	/// Severity of an issue
	/// </summary>
	public enum IssueLevel
	{
		/// <summary>
		/// Rising severity, so levels can be compared numerically.
		/// </summary>
		None		= 0,
		Info		= 1,
		Warning		= 2,
		Error		= 3,
		Fatal		= 4
	}

	/// <summary>
	/// Options for a value lookup
	/// </summary>
	[Flags]
	public enum LookupValueOptions
	{
		/// <summary>
		/// Flags can be combined, e.g. 3 means partner specific with auto add.
		/// </summary>
		None					= 0,
		TradingPartnerSpecific	= 1,
		AutoAdd					= 2,
		GetVPDescription		= 4
	}

	/// <summary>
	/// How results of a selection are evaluated
	/// </summary>
	public enum SelectOperationMode
	{
		/// <summary>
		/// How several selection results are combined: first only, joined, or each evaluated.
		/// </summary>
		None			= 0,
		FirstResult		= 1,
		Concatenate		= 2,
		EvaluateAll		= 3
	}

	public delegate void DebugNextStepEventHandler(object sender, DebugNextStepEventArgs e);

	public delegate void ElementEventHandler(object sender, ElementEventArgs e);

	public delegate void ObjectInsertedHandler(object sender, ObjectInsertedEventArgs e);
}
