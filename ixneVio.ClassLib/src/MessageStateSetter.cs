/*
 * Sets one configured state on each message in the job's input list inside a single write
 * transaction. Messages whose task state marks a warning or failure are left untouched unless
 * ChangeFailedMessages is true. Any exception is logged and yields Error.
 */
using System;
using ixneVio.BaseLib;
using ixneVio.Data;
using Quavito.Eva.Core;
using ixneVio.Api;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// sets MessageState for all Messages in the given process insatnce
	/// </summary>
	[Serializable]
	public class MessageStateSetter : JobStep
	{
		[NonSerialized] private LogContext _lc = null;
		[System.ComponentModel.Browsable(false)]
		private	LogContext	_logContext { get{ if(_lc==null) _lc=Job.Environment.CreateLogContext("MessageStateSetter",string.Empty); return _lc; } }

		public MessageStateSetter() : base()
		{
		}
	
		/// <summary>
		/// Defaults to Entry.
		/// </summary>
		private MessageState _stateToSet = MessageState.Entry;
		public MessageState StateToSet
		{
			get{ return _stateToSet; }
			set{ _stateToSet = value; }
		}

		private bool _changeFailedMessages = false;
		public bool ChangeFailedMessages
		{
			get{ return _changeFailedMessages; }
			set{ _changeFailedMessages = value; }
		}

		public override ActionState Run()
		{
			ActionState result = ActionState.Ok;

			_logContext.Enter( "MessageStateSetter" );
			
			// With empty input, Run returns Ok at once without opening a transaction.
			if(Job.InputMessages.Count == 0)
			{
				_logContext.Trace("No messages");
				return ActionState.Ok;
			}
			try
			{
				_logContext.Trace("{0} Message(s) in input queue" , Job.InputMessages.Count);
				using( ITransaction TS = Job.Environment.App.WriteTransaction() )
				{
					foreach( Message msg in Job.InputMessages )
					{
						// Task states from WarningStart upward count as failed, so messages with
						// warnings are skipped too.
						if( (ChangeFailedMessages == false) && (msg.TaskState>=TaskMessage.WarningStart) )
						{
							_logContext.Trace("Ignoring failed message : {0}" , msg);
						}
						else
						{
							_logContext.Trace("Changing MessageState for : {0} to {1}" , msg , StateToSet);
							msg.State = StateToSet;
						}
					}
					// An exception thrown during the loop skips this commit and leads to the Error
					// result.
					TS.Commit();
				}
			}
			catch( Exception ex )
			{
				_logContext.Exception(ex);
				result = ActionState.Error;
			}

			_logContext.Leave();

			return result;
		}
	}
}
