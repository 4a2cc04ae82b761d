/*
 * Declares a schema column described by its name and its type as text.
 */
using System;

namespace Quavito.Eva.Core.Persistence.DbAdapter.PatchService
{	
	public interface IColumn
	{	
		string Name{get;}

		string Type{get;}
	}
}
