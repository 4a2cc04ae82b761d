using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Change-set event arguments.
	/// </summary>
	public class ChangeSetEventArgs : EventArgs
	{
		/// <summary>
		/// ctor
		/// </summary>
		public ChangeSetEventArgs()
		{
		}
	}
}
