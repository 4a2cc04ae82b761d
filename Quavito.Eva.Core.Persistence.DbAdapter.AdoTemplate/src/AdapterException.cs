/*
 * Declares an empty internal class with an Obsolete attribute and no members.
 */
using System;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
  [Obsolete("Will be removed after 10.09.2005")]
	class AdapterException
	{
	}
}
