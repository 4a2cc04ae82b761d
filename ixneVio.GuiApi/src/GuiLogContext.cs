/*
 * A LogContext that raises OnLog with a CacheLogEntry wrapped in GuiLogEventArgs. When
 * SyncCallControl is set, handlers are sent to that control's thread; otherwise they are called
 * directly.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ixneVio.Api;

namespace ixneVio.GuiApi
{
	public class GuiLogContext: ixneVio.BaseLib.LogContext
	{
		private ArrayList _logMessages = new ArrayList();
		public ArrayList LogMessages
		{
			get {return _logMessages;}
		}
		private GuiLogEventHandler	_log;
		private Control				_syncCallControl;


		public GuiLogContext()
		{
		}

		private void FireOnLog(CacheLogEntry cle)
		{
			if (_log == null) return;
			GuiLogEventArgs ee = new GuiLogEventArgs(cle);
			if (_syncCallControl != null)
			{
				// BeginInvoke queues the handlers on the control's UI thread and returns at once,
				// so they run after FireOnLog has returned.
				_syncCallControl.BeginInvoke(_log, new object[]{this, ee});
			}
			else
			{
				_log(this, ee);
			}
		}

		public event GuiLogEventHandler OnLog
		{
			add		{_log += value;}
			remove	{_log -= value;}
		}

		public Control SyncCallControl
		{
			get {return _syncCallControl;}
			set {_syncCallControl = value;}
		}
	}

	public class GuiLogEventArgs : EventArgs
	{
		public CacheLogEntry LogMessage;
		public GuiLogEventArgs(CacheLogEntry logEntry)
		{
			LogMessage	= logEntry;
		}

	}

	public class CacheLogEntry
	{
		public string			Module;
		public string			Action;
		public string			Message;
		public LogMsgType		LogType;
		public int				Indent;
	}
}
