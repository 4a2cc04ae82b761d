/*
 * Marks messages as delegated to another job definition, found by name among the node's accessible
 * jobs, and optionally moves them into a named message box. It can also start that job at once as
 * a sub-job. Messages come from the job's input or output messages in Run, or from a
 * MessagesSelected workflow event. Only messages whose TaskState and State are within the
 * configured limits are changed. The job definition, message box and log context are looked up on
 * first use and cached.
 */
using System;
using System.ComponentModel;
using System.Collections;
using ixneVio.BaseLib;
using Quavito.Eva.Core;
using ixneVio.Api;
using ixneVio.Data;

namespace ixneVio.ClassLib
{
	[Serializable]
	[DefaultProperty("DelegateJob")]
	public class DelegatorJob : JobStep
	{
		public enum DelegateStartCriterion
		{
			/// <summary>always</summary>
			Always,
			/// <summary>If messages are available</summary>
			IfMessagesAvailable
		}

		#region Members: _DelegateJob, _StartImmediately, _MaxTaskState

		string _DelegateJob;
		bool _StartImmediately;
		/// <summary>
		/// Messages whose TaskState is above this value are not delegated.
		/// </summary>
		TaskMessage _maxTaskState = TaskMessage.WarningEnd;
		DelegateStartCriterion _startCriterion = DelegateStartCriterion.IfMessagesAvailable;

		string _msgBoxName;
		MessageBox _messageBox;
		MessageState _messageState = MessageState.Max;

		bool _useOutputMessages;

		#endregion Members: _DelegateJob, _StartImmediately, _MaxTaskState

		#region Job Props

		[TypeConverter(typeof(JobDefListTypeConverter)),
		Description("The Job that will be responsible for the messages afterwards")]
		public string DelegateJob
		{
			get { return _DelegateJob; }
			set { _DelegateJob = value; }
		}

		[
		Description("Should this Job be started immediately?")]
		public bool StartImmdediately
		{
			get { return _StartImmediately; }
			set { _StartImmediately = value; }
		}

		public TaskMessage MaxTaskState
		{
			get { return _maxTaskState; }
			set { _maxTaskState = value; }
		}

		public DelegateStartCriterion StartCriterion
		{
			get { return _startCriterion; }
			set { _startCriterion = value; }
		}

		[TypeConverter(typeof(MsgBoxListTypeConverter)),
		Description("The MessageBox where the Messages should be moved to")]
		public string MsgBoxName
		{
			get { return _msgBoxName; }
			set { _msgBoxName = value; }
		}

		MessageBox MessageBox
		{
			get
			{
				if (_messageBox == null)
				{
					// Looked up by Name among the node's message boxes; only a found box stays
					// cached, and a miss is looked up again next time.
					_messageBox = Job.Environment.App.FindObject(Job.Environment.App.Node.MessageBoxes, "Name", MsgBoxName) as MessageBox;
				}
				return _messageBox;
			}
		}

		public bool UseOutputMessages
		{
			get { return _useOutputMessages; }
			set { _useOutputMessages = value; }
		}

		public MessageState MessageState
		{
			get { return _messageState; }
			set { _messageState = value; }
		}

		#endregion Job Props

		#region Local Members and Props: _lc, JobDef

		[NonSerialized]
		LogContext _lc;

		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
				{
					_lc = Job.Environment.CreateLogContext("DelegatorJob", DelegateJob);
				}
				return _lc;
			}
		}

		JobDef _jobDef;
		protected JobDef JobDef
		{
			get
			{
				if (_jobDef == null)
				{
					_jobDef = GetJobDef();
				}
				return _jobDef;
			}
		}

		/// <summary>
		/// If no job definition matches, a MissingJobDefinition task is added to the running main
		/// job in its own committed transaction and null is returned. A found definition is added
		/// to the environment cache.
		/// </summary>
		protected JobDef GetJobDef()
		{
			JobDef jd = null;
			jd = this.App.FindObject(this.App.Node.AccessableJobs, "Name", this.DelegateJob) as JobDef;

			if (jd == null)
			{
				using (ITransaction trans = this.Job.LocalApp.WriteTransaction())
				{
					this.Job.Environment.AddTask(TaskMessage.MissingJobDefinition, "Unable to find Job " + DelegateJob, this.Job.Environment.RunningMainJob, this.Job.Environment.RunningMainJob);
					trans.Commit();
				}
				return null;
			}
			this.Job.Environment.CacheAdd(jd);
			return jd;
		}

		#endregion Local Members and Props: _lc, JobDef

		#region Constructors

		public DelegatorJob()
			: base()
		{
		}

		#endregion Constructors

		public override ActionState Run()
		{
			lc.LogTrace("Delegating to {0}", DelegateJob);

			ArrayList msgs = new ArrayList();
			if (_useOutputMessages)
			{
				msgs.AddRange(Job.OutputMessages);
			}
			else
			{
				msgs.AddRange(Job.InputMessages);
			}
			return DelegateMessages(msgs);
		}

		[WorkflowMethod(typeof(MessagesSelected))]
		public void MessageSelection(object prevSelector, MessageSelectionArgs args)
		{
			// The ActionState returned by DelegateMessages is discarded here.
			DelegateMessages(args.Messages);
		}

		/// <summary>Delegates the Messages to the configured Job</summary>
		/// <param name="msgs"></param>
		/// <returns></returns>
		protected virtual ActionState DelegateMessages(ArrayList msgs)
		{
			int count = SetActualDelegaterJob(msgs);
			lc.LogInfo("{0} messages delegated to {1}", count, DelegateJob);

			// The sub-job receives the full msgs list, including messages the filter skipped. With
			// the Always criterion it starts even when count is 0; when StartImmdediately is
			// false, nothing is started.
			if (!StartImmdediately || (count == 0 && StartCriterion == DelegateStartCriterion.IfMessagesAvailable))
				return ActionState.Ok;

			lc.LogTrace("Starting delegate job {0}", DelegateJob);
			return Job.Environment.RunSubJob(this.JobDef, msgs);
		}

		protected int SetActualDelegaterJob(ArrayList msgs)
		{
			int count = 0;
			using (ITransaction tx = App.WriteTransaction())
			{
				foreach (Message m in msgs)
				{
					// Both limits compare enum order and are inclusive; for example, a message in
					// WarningEnd passes the default task limit.
					if (m.TaskState <= _maxTaskState && m.State <= _messageState)
					{
						count++;
						m.DelegatedJob = JobDef;
						if (MsgBoxName != string.Empty && MsgBoxName != null)
						{
							m.MessageBox = this.MessageBox;
						}
					}
				}
				// The delegation and message box changes for all messages are committed in one
				// transaction.
				tx.Commit();
			}
			return count;
		}
	}
}
