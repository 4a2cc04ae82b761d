/*
 * Deletes messages whose EntryDate lies more than NumberDays before the current time, along with
 * the files of their attachments. Run computes the cutoff and calls RemoveOldMessages. That method
 * queries the messages, optionally limited to message boxes of the local node, and deletes them in
 * batches, each in its own transaction. A failure sets the returned state to Error and creates a
 * task.
 */
using System;
using System.ComponentModel;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.Api;
using Quavito.Collections;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Exception = System.Exception;

namespace ixneVio.ClassLib.Jobs
{
	/// <summary>
	/// A JobStep that removes all messages older than a number of days.
	/// </summary>
	[Serializable]
	public class RemoveMessages : JobStep 
	{

		[NonSerialized]
		private LogContext _lc;
		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
					_lc = this.Job.Environment.CreateLogContext("RemoveMessages", "");
				return _lc;
			}
		}

		private NodeScope _scope = NodeScope.LocalNode;
		/// <summary>
		/// The NodeScope: LocalNode or local+RemoteNodes
		/// </summary>
		[Description("Scope")]
		public NodeScope Scope
		{
			get { return _scope; }
			set { _scope = value; }
		}
		
		private int _numberDays = 10;
		/// <summary>
		/// Number of Days
		/// </summary>
		[Description("Remove Messages Older than ...Days")]
		public int NumberDays
		{
			get { return _numberDays; }
			set { _numberDays = value;}
		}


		/// <summary>
		/// Run method
		/// </summary>
		/// <returns>ActionState</returns>
		public override ActionState Run() 
		{
			// With the default 10 days, a run at noon removes items entered before noon ten days
			// earlier. A value of 0 removes everything older than now, and a negative value moves
			// the cutoff into the future.
			DateTime limitingDate = System.DateTime.Now.AddDays(-_numberDays);
						
			string processName = "Remove Messages";
			ActionState retCode = ActionState.Ok;
						
			lc.Enter("Run");
			lc.Action = "Remove Messages";
			lc.Info("Starting {0}", processName);
            
			RemoveOldMessages(ref retCode,limitingDate);
			
			lc.Info("Process {0} ended. ", processName);
			lc.Leave();
			return retCode;

		}


		/// <summary>
		/// Remove all Messages older than ... Days
		/// </summary>
		/// <param name="rc">The job's ActionState, which might have to set, if somesing went </param>
		/// <param name="d">The limiting date</param>
		private void RemoveOldMessages(ref ActionState rc, DateTime d)
		{
			string r ="";
			IReadSet set = null;
			ITransaction t = App.WriteTransaction();
			try
			{
				r = string.Format("Removing Messages older than {0} days",_numberDays);
				lc.Info(r);
				Query q = App.CreateQuery(typeof(Message));
				q.Criterion = q.Field("EntryDate") < d;

				// In LocalNode scope, the node test goes through the message's MessageBox and
				// selects only messages whose box belongs to App.Node. Any other scope applies no
				// node filter.
				if (_scope == NodeScope.LocalNode)
				{
					Query lnq = App.CreateQuery(typeof(MessageBox));
					lnq.Criterion = lnq.Field("Node") == App.Node;
					q.Criterion &= q.Field("MessageBox").IsIn(lnq);
				}
				set = q.Execute();
				int counter = 0;
				int nOld = set.Count;
				foreach(Message msg in set)
				{
					int nAtts = 0;
					// The attached files are deleted before the message instance itself.
					foreach (Attachment a in msg.Attachments)
					{
						nAtts ++;
						a.DeleteAttachedFile();
					}
					
					App.DeleteInstance(msg);
				
					// The batch counter counts each message plus its attachments and commits and
					// clears caches once it reaches 500. With four attachments per message, every
					// hundredth message starts a new transaction. The counter resets to zero, not
					// to the overshoot.
					counter += nAtts;
					counter++;
					if (counter >= 500)
					{
						counter = 0;
						CommitDisposeClearCache(ref t);
						t = App.WriteTransaction();
						lc.Info("Next 500 Messages or Documents removed.");
					}
				}
				r = String.Format("{0} Messages older than {1} days removed. ", nOld, _numberDays);
				lc.Info(r);
			}
			catch (Exception e)
			{
				r = e.Message + " Could not remove all Messages.";
				lc.Exception(e);
				rc = ActionState.Error;
				this.Job.Environment.AddTask(TaskMessage.ExecutionFailed,r);
				
			}
			finally
			{
				// Whatever the open transaction still holds is committed here, also after an
				// exception, so deletions made before a failure stay in effect.
				if (!t.IsCompleted) CommitDisposeClearCache(ref t);
			}

		}

		private void CommitDisposeClearCache(ref ITransaction tx)
		{
			tx.Commit();
			tx.Dispose();
			App.ClearCaches();
		}

		
	}
}
