/*
 * Event-handler signatures for change-set starts, job runs, log messages and progress reports,
 * each taking a sender or context plus event arguments.
 */
using System;


namespace ixneVio.Api
{
	public delegate void BeginChangeSetHandler(object sender, BeginChangeSetEventArgs args);

	public delegate void IRunJobHandler(object Sender, EventArgs e);

	public delegate void LogMessageHandler(object Sender, LogMessageEventArgs e);

	public delegate void LogProgressHandler(object Context, LogProgressEventArgs e);
}
