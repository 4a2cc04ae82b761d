/*
 * Declares members that take a log entry and a progress report with percent and name.
 */
using ixneVio.Api;

namespace ixneVio.BaseLib
{
	public interface IStackableLogContext
	{
		void InternalLog(ILogEntry entry);
		void InternalProgressChanged(ProgressInfo pi, int percent, string name);
	}
}
