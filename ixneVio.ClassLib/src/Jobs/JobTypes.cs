/*
 * Declares the error-state contract for event arguments, the two node scopes, and the delegate
 * signatures for document selection and transformation, entity and map-object events, and workflow
 * events.
 */
using System;

namespace ixneVio.ClassLib.Jobs
{
	/// <summary>
	/// Event arguments carrying an error state
	/// </summary>
	public interface IStatefullEventArgs
	{
		/// <summary>
		/// Implementers report failure through this flag; ErrorInfo carries the matching
		/// description.
		/// </summary>
		bool HasError { get; }
		string ErrorInfo { get; }
	}

	/// <summary>
	/// Scope of a node
	/// </summary>
	public enum NodeScope
	{
		Global		= 0,
		LocalNode	= 1
	}

	public delegate void DocumentSelectedHandler(object Selector, DocumentContext Doc);

	public delegate void DocumentSelectionHandler(object Selector, DocumentContextList Selection);

	public delegate void DocumentTransformedHandler(object Transformer, DocumentTransformedArgs a);

	public delegate void EntityObjectHandler(object sender, EntityObjectArgs args);

	public delegate void MapObjectDocumentHandler(object Selector, MapObjectDocumentArgs e);

	public delegate void MultiEntityObjectHandler(object selector, MultiEntityObjectArgs args);

	public delegate void WorkflowBaseEvent(object Sender, EventArgs args);
}
