/*
 * Moves input messages whose ComRef is shared with another stored message into a configured
 * MessageBox, and can raise a task for each duplicate and drop it from the job's input list. Run
 * opens one write transaction, resolves the target box through the cached MessageBox property,
 * then queries all Message instances for each non-empty ComRef. If the box cannot be found, the
 * step records a task, commits and returns an Error state without touching any message.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ixneVio.Api;
using ixneVio.ClassLib;
using ixneVio.BaseLib;
using ixneVio.Data;
using Quavito.Eva.Core;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib
{
	/// <summary>
    /// Resolves Duplicate Messages in ixneVio
	/// </summary>
	[Serializable]
	[WorkflowCategory("Communication")]
	public class DuplicateMessageBlocker : JobStep
	{
		/// <summary>
		/// Task codes raised on Job.Environment: the first is attached to the duplicate message
		/// itself, and the second reports a box name that could not be resolved.
		/// </summary>
		const Api.TaskMessage DuplicatedEntity			= (Api.TaskMessage)2000;
		const Api.TaskMessage UnableToFindMessageBox	= (Api.TaskMessage)2101;


		[NonSerialized()]
		private	LogContext	_lc;
		
		// Configurable values
		private string		_msgBoxName;
		/// <summary>
		/// Cached lookup result; while the lookup returns null it stays null, so the search is
		/// repeated on every access.
		/// </summary>
		private MessageBox	_messageBox;
		/// <summary>
		/// By default the step both raises a task and removes the duplicate from the input list.
		/// </summary>
		private	bool		_throwTask					= true;
		private	bool		_removeFromJobMessageList	= true;

		
		[Browsable(false)]
		private LogContext _logContext
		{
			get
			{
				if (_lc == null) 
				{
					_lc = Job.Environment.CreateLogContext("DuplicateMessageBlocker",string.Empty);
				}
				return _lc;
			} //get
		} //_logContext


		[TypeConverter(typeof(MsgBoxListTypeConverter))]
		[Description("The MessageBox where the duplicates will be placed in")]
		public string MsgBoxName
		{
			set
			{
				_msgBoxName = value;
			}
			get
			{
				return _msgBoxName;
			}
		} //MsgBoxName


		private MessageBox MessageBox
		{
			get
			{
				if (_messageBox == null) 
				{
					// Searches the node's MessageBoxes by their Name field; once a box is found it
					// is cached, so a later rename or deletion is not noticed by this instance.
					_messageBox = Job.Environment.App.FindObject(Job.Environment.App.Node.MessageBoxes,"Name",MsgBoxName) as MessageBox;
				}
				return _messageBox;
			} //get
		} //MessageBox


		public bool ThrowTask
		{
			get
			{
				return _throwTask;
			}
			set
			{
				_throwTask = value;
			}
		}


		public bool RemoveFromJobMessageList
		{
			get
			{
				return _removeFromJobMessageList;
			}
			set
			{
				_removeFromJobMessageList = value;
			}
		}

		public override ActionState Run()
		{

			using(ITransaction t = Job.LocalApp.WriteTransaction())
			{				
				
				// 1. Step: Validate Input
				// -------------------------------------------------------------------------
				if (MessageBox == null)
				{
					Job.Environment.AddTask(UnableToFindMessageBox,"Unable to find MessageBox " + _msgBoxName);
					// Commits so the task added above is written before the step reports Error.
					t.Commit();
					return(ActionState.Error);
				} // if	

				// 2. Step : Iterate all InputMessages
				// -------------------------------------------------------------------------
				ArrayList iml = new ArrayList(Job.InputMessages);
				// Iterates a copy because duplicates may be removed from Job.InputMessages inside
				// the loop, which would break enumeration of the live list.
				foreach(Message m in iml) 
				{
					if (m != null)
					{
						string cr = m.ComRef;
						if ((cr != null)&&(cr != string.Empty))
						{
							Quavito.Eva.Core.Persistence.Query q1 = Job.Environment.App.CreateQuery(typeof(Message));
							q1.Criterion = q1.Field("ComRef") == cr;
							Quavito.Collections.IReadSet list = q1.Execute();
							

							// The query also returns m itself, so a count above one means at least
							// one other message carries the same ComRef; every input message in
							// such a group is moved, not only the later ones.
							if (list.Count > 1)
							{
								_logContext.Trace("Found duplicate Message ComRef: {0}",cr);
								m.MessageBox = MessageBox;
								if (_throwTask)
								{
									Job.Environment.AddTask(DuplicatedEntity,"Duplicate Message Id " + cr,m,m);
								}
								if (_removeFromJobMessageList)
								{
									Job.InputMessages.Remove(m);
								}
							} // if count
						} // if not empty
					} // if not null
				} // foreach Message
				
				// 3. Step: Finalize
				// -------------------------------------------------------------------------
				t.Commit();
			} // using ITransaction
			// The job went fine
			return(ActionState.Ok);
		} // Run()

	}
}
