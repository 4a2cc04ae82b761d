/*
 * Deletes tasks whose CreationDate lies more than NumberDays before now. Run computes the cutoff
 * and calls RemoveOldTasks. That method deletes the matching tasks in batches of 500, each in its
 * own write transaction. On an exception it sets the result to Error and creates a task.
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
	/// A JobStep that removes all tasks older than a number of days.
	/// </summary>
	[Serializable]
	public class RemoveTasks : JobStep 
	{

		[NonSerialized]
		private LogContext _lc;
		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null)
					_lc = this.Job.Environment.CreateLogContext("RemoveTasks", "");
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
		[Description("Remove Tasks Older than ...Days")]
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
			// With NumberDays at 10, the cutoff is the current moment ten days back. Tasks created
			// exactly at the cutoff remain, because the query uses a strict comparison.
			DateTime limitingDate = System.DateTime.Now.AddDays(-_numberDays);
						
			string processName = "Remove Messages";
			ActionState retCode = ActionState.Ok;
						
			lc.Enter("Run");
			lc.Action = "Remove Tasks";
			lc.Info("Starting {0}", processName);
            
			RemoveOldTasks(ref retCode,limitingDate);
			
			lc.Info("Process {0} ended. ", processName);
			lc.Leave();
			return retCode;

		}


		/// <summary>
		/// Remove all Tasks older than ... Days
		/// </summary>
		/// <param name="rc">The job's ActionState, which might have to set, if somesing went </param>
		/// <param name="d">The limiting date</param>
		private void RemoveOldTasks(ref ActionState rc, DateTime d)
		{
			string r = String.Format("Removing Tasks older than {0} days",_numberDays);
			ITransaction t = App.WriteTransaction();
			IReadSet set = null;
			try
			{
				lc.Info(r);
				Query q = App.CreateQuery(typeof(Task));
				q.Criterion = q.Field("CreationDate") < d;
				// LocalNode scope adds a test on the task's Node field; any other scope deletes
				// matching tasks of every node.
				if (_scope == NodeScope.LocalNode)
				{
					q.Criterion &= q.Field("Node") == App.Node;
				}
				set = q.Execute();
				int counter = 0;
				int nOld = set.Count;
				foreach(Task tk in set)
				{		
					App.DeleteInstance(tk);
					counter++;
					// Each deletion counts one, so at the 500th, the 1000th and so on, the
					// transaction is committed and disposed and caches are cleared before a new
					// transaction opens.
					if (counter >= 500)
					{
						counter = 0;
						CommitDisposeClearCache(ref t);
						t = App.WriteTransaction();
					}
				}
				r = String.Format("{0} Tasks older than {1} days removed. ", nOld, _numberDays);
				lc.Info(r);
			}
			catch (Exception e)
			{
				r = e.Message + " Could not remove all Tasks.";
				lc.Exception(e);
				rc = ActionState.Error;
				this.Job.Environment.AddTask(TaskMessage.ExecutionFailed,r);
				
			}
			finally
			{
				// Deletions made before an exception are committed here rather than discarded.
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
