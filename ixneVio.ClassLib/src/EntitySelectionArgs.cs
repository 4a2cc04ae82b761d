/*
 * Event arguments that carry the list of documents a selection step hands on to its handlers.
 */
using System;
using System.Collections;

namespace ixneVio.ClassLib	
{	
	public class EntitySelectionArgs :EventArgs
	{
		public System.Collections.ArrayList Documents;
		public EntitySelectionArgs(System.Collections.ArrayList documents)
		{
			Documents = documents;
		}
	
	}
}
