/*
 * Deletes process instances, with their tasks, and runtime sessions whose StartDate lies more than
 * NumberDays before now. Run calls RemoveProcessInst and then RemoveRuntimeSessions with the same
 * cutoff. Each uses its own chain of write transactions, and the second still runs when the first
 * failed. Either method sets the shared result to Error and creates a task when it catches an
 * exception. In LocalNode scope both queries filter on the item's Node field; other scopes apply
 * no node filter.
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
	/// A JobStep that removes all process instances and runtime sessions older than a number of days.
	/// </summary>
	[Serializable]
	public class RemoveProcessInstances : JobStep 
	{

		[NonSerialized]
		private LogContext _lc;
		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
					_lc = this.Job.Environment.CreateLogContext("RemoveProcessInstances", "");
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
		/// Number of days
		/// </summary>
		[Description("Remove ProcessInstances and RuntimeSessions Older than ...Days")]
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
			// The same cutoff is used for both kinds of item; with 10 days, anything started
			// before this moment ten days ago matches.
			DateTime limitingDate = System.DateTime.Now.AddDays(-_numberDays);
						
			string processName = "Remove PI and RS";
			ActionState retCode = ActionState.Ok;
						
			lc.Enter("Run");
			lc.Action = "Remove PI and RS";
			lc.Info("Starting {0}", processName);
            
			// rc is passed by reference so either call can turn the final result into Error;
			// neither call resets it to Ok.
			RemoveProcessInst(ref retCode,limitingDate);
			RemoveRuntimeSessions(ref retCode,limitingDate);

			lc.Info("Process {0} ended. ", processName);
			lc.Leave();
			return retCode;

		}


		/// <summary>
		/// Remove all ProcessInstances older than ... Days
		/// </summary>
		/// <param name="rc">The job's ActionState, which might have to set, if somesing went </param>
		/// <param name="d">The limiting date</param>
		private void RemoveProcessInst(ref ActionState rc, DateTime d)
		{
			string r = String.Format("Removing ProcessInstances older than {0} days",_numberDays);
			ITransaction t = App.WriteTransaction();
			IReadSet set = null;
			try
			{
				lc.Info(r);
				Query q = App.CreateQuery(typeof(ProcessInstance));
				q.Criterion = q.Field("StartDate") < d;
				if (_scope == NodeScope.LocalNode)
				{
					q.Criterion &= q.Field("Node") == App.Node;
				}
				set = q.Execute();
				int counter = 0;
				int nOld = set.Count;

				foreach(ProcessInstance pi in set)
				{
					int nTasks = 0;
					// Tasks are deleted before the process instance that owns them.
					foreach (Task tsk in pi.Tasks)
					{
						App.DeleteInstance(tsk);
						nTasks ++;
					}
					App.DeleteInstance(pi);
				
					// The batch counter counts the instance and its tasks and commits and clears
					// caches at 500 or more. An instance with 9 tasks counts 10, so 50 such
					// instances fill a batch.
					counter += nTasks;
					counter++;
					if (counter >= 500)
					{
						counter = 0;
						CommitDisposeClearCache(ref t);
						t = App.WriteTransaction();
					}
				}
				r = String.Format("{0} ProcessInstances older than {1} days removed. ", nOld, _numberDays);
				lc.Info(r);
			}
			catch (Exception e)
			{
				r = e.Message + " Could not remove all ProcessInstances.";
				lc.Exception(e);
				rc = ActionState.Error;
				this.Job.Environment.AddTask(TaskMessage.ExecutionFailed,r);
				
			}
			finally
			{
				// Any transaction still open is committed here, so deletions done before an
				// exception are kept.
				if (!t.IsCompleted) CommitDisposeClearCache(ref t);
			}

		}

		/// <summary>
		/// Remove all RuntimeSessions older than ... Days
		/// </summary>
		/// <param name="rc">The job's ActionState, which might have to set, if somesing went </param>
		/// <param name="d">The limiting date</param>
		private void RemoveRuntimeSessions(ref ActionState rc, DateTime d)
		{
			string r = String.Format("Removing RuntimeSessions older than {0} days",_numberDays);
			ITransaction t = App.WriteTransaction();
			IReadSet set = null;
			try
			{
				lc.Info(r);
				Query q = App.CreateQuery(typeof(RuntimeSession));
				q.Criterion = q.Field("StartDate") < d;
				if (_scope == NodeScope.LocalNode)
				{
					q.Criterion &= q.Field("Node") == App.Node;
				}
				set = q.Execute();
				int counter = 0;
				int nOld = set.Count;
				// Each runtime session counts one, so a new transaction starts after every 500
				// deletions.
				foreach(RuntimeSession rts in set)
				{		
					App.DeleteInstance(rts);
					counter++;
					if (counter >= 500)
					{
						counter = 0;
						CommitDisposeClearCache(ref t);
						t = App.WriteTransaction();
					}
				}
				r = String.Format("{0} RuntimeSessions older than {1} days removed. ", nOld,_numberDays);
				lc.Info(r);
			}
			catch (Exception e)
			{
				r = e.Message + " Could not remove all RuntimeSessions.";
				lc.Exception(e);
				rc = ActionState.Error;
				this.Job.Environment.AddTask(TaskMessage.ExecutionFailed,r);
				
			}
			finally
			{
				if (!t.IsCompleted) CommitDisposeClearCache(ref t);
			}

		}

		/// <summary>
		/// Commits and disposes the transaction, then clears the application caches. The caller
		/// must open a new transaction before deleting anything more.
		/// </summary>
		private void CommitDisposeClearCache(ref ITransaction tx)
		{
			tx.Commit();
			tx.Dispose();
			App.ClearCaches();
		}
		
	}
}
