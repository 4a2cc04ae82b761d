using System;

namespace ixneVio.ClassLib
{
    /// <summary>
    /// Interchange degree of association
    /// </summary>
    public enum PartnerConnectionHandling {
	    /// <summary>
	    /// Yet unspecified
	    /// </summary>
	    Default		= 0,
	    /// <summary>
	    /// Use VPs for connections outside
	    /// </summary>
	    Extended	= 1,
	    /// <summary>
	    /// One of the trading partner parties
	    /// </summary>
	    InterchangePartner = 2
    }
	
	/// <summary>
	/// Determine how notification messages shall be handled
	/// </summary>
	public enum NotificationMessageHandling
	{
		/// <summary>
		/// Completely
		/// </summary>
		ThrowAway			= 0,
		/// <summary>
		/// Handle as usual message
		/// </summary>
		ImportAsUsual       = 1,
		/// <summary>
		/// Forward only to event
		/// </summary>
		ForwardToEventAndForget = 2,
		/// <summary>
		/// Forward and import
		/// </summary>
		ForwardToEventAndImport = 3
	}

	/// <summary>
	/// Result state of a run
	/// </summary>
	public enum ActionState
	{
		/// <summary>
		/// Error 200 and ExitJob 999 let callers tell a failed run from one that ends the job.
		/// </summary>
		Ok			= 0,
		Error		= 200,
		ExitJob		= 999
	}

	/// <summary>
	/// Kind of content
	/// </summary>
	public enum ContentType
	{
		Text		= 0,
		Html		= 1,
		TextAndHtml	= 2
	}

	/// <summary>
	/// Docking of workflow elements
	/// </summary>
	public enum WorkflowDockingDef
	{
		None		= 0,
		Single		= 1,
		Multiple	= 2
	}

	/// <summary>
	/// Type of a workflow pointer
	/// </summary>
	public enum WorkflowPointerType
	{
		None		= 0
	}
}
