/*
 * Event arguments passed between workflow boxes, carrying a document, its map object and an
 * optional rendered report, plus a type that groups several such argument sets. The error state is
 * derived from the document's LevelTaskState.
 */
using System;
using System.Collections;
using ixneVio.Api;
using ixneVio.Data;

namespace ixneVio.ClassLib.Jobs
{
	public class EntityObjectArgs:WorkflowArgs,IStatefullEventArgs
	{
		public Document					Document;
		public IMapObjectDocument		DocObject;
		public byte[]					RenderedReport;

		public EntityObjectArgs(Document doc,IMapObjectDocument idoc)
		{
			Document	= doc;
			DocObject	= idoc;
		}

		public EntityObjectArgs(Document doc,IMapObjectDocument idoc,byte[] rReport)
		{
			Document	   = doc;
			DocObject	   = idoc;
			// Only this constructor sets RenderedReport; the other leaves it null.
			RenderedReport = rReport;
		}
		public bool HasError
		{
			get
			{
				if (Document != null)
				{
					// Errors are task states at or above ErrorStart; a null document reports no
					// error.
					if (Document.LevelTaskState >= TaskMessage.ErrorStart)
					{
						return true;
					}
				} // not null
				return false;
			} // get
		}// HasError

		public string ErrorInfo
		{
			get
			{
				if (Document != null)
				{
					// Returns the state's name for any state, including non-error ones; null only
					// when there is no document.
					return Document.LevelTaskState.ToString();
				} // not null
				return null;
			} // get
		}

	}

	public class MultiEntityObjectArgs:EventArgs
	{
		public ArrayList EntityObjectArgs;
		public MultiEntityObjectArgs(ArrayList entityObjectArgs)
		{
			this.EntityObjectArgs = entityObjectArgs;
		}

	}
}
