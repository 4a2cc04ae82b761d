/*
 * Declares the delegate signature for reporting a session logoff with its arguments.
 */
using ixneVio.BaseLib;
using ixneVio.Api ;

using ixneVio.ClassLib;
using ixneVio.Data;
using Quavito.Eva.Core;

namespace ixneVio.Server
{
	public delegate void SessionLogoffHandler (object Sender, SessionLogoffArgs args);
}
