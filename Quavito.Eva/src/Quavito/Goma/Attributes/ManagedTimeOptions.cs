/*
 * Flag values for managed time; combining ServerSide and ClientSide gives 3, while Undefined is 0.
 */
using System;


namespace Quavito.Goma.Attributes
{

	[Flags]
	public enum ManagedTimeOptions
	{
		Undefined = 0,

		ServerSide = 1,

		ClientSide = 2
	}
}
