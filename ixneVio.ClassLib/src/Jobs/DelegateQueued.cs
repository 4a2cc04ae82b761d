/*
 * Delegates messages to a sub-job while limiting how many such sub-jobs run at once for each named
 * queue. A shared QueueManager keeps, per queue name, a list of running entries and a list of
 * waiting ones. DelegateMessages enqueues through WaitForQueue, which blocks on a wait handle when
 * the queue is full, then runs the sub-job. Afterwards it always calls Dequeue, which frees the
 * slot and wakes waiting entries in arrival order. All instances using the same queue name share
 * one limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using ixneVio.BaseLib;
using ixneVio.Data;

namespace ixneVio.ClassLib.Jobs
{
	public class DelegateQueued: DelegatorJob
	{
		public static int DefaultMaxQueueEntries = 10;
		public static int DefaultQueueWaitTimeout = 30; //minutes
		public static string DefaultQueueName    = "DefaultQueue";

		
		/// <summary>
		/// Shared by every instance and created on the first call to WaitForQueue.
		/// </summary>
		private static QueueManager S_QueueManager;

		public DelegateQueued()
		{
			StartImmdediately = true;
		}


		private string _queueName          = DefaultQueueName;
		private int    _maxQueueEntries    = DefaultMaxQueueEntries;
		private int    _queueWaitTimeout   = DefaultQueueWaitTimeout;

		/// <summary>
		/// Name der Queue, alle QueueJob, die den gleichen Namen haben, gehören dazu und werden synchronisiert
		/// </summary>
		[DefaultValue("DefaultQueue")]
		[Description("Name of the queue where the job should be spooled to")]
		public string QueueName
		{
			get{return  _queueName;}
			set{ if (value != null && value != string.Empty)
				     _queueName = value;
				 else
					 throw new Exception("You have to enter a QueueName!");
			}
		}
		/// <summary>
		/// Anzahl paralleler Tasks, wenn nichts da ist, dann kommt der QueueJob auf den Stack der Queue
		/// </summary>
		[Description("Maximum concurrent process to handle in the queue. (1 - 199)"), DefaultValue(10)]
		public int MaxQueueEntries
		{
			get{ return _maxQueueEntries;}
			// Accepts 1 to 200 inclusive; any other value throws.
			set{ if(value > 0 && value <= 200)
					 _maxQueueEntries = value;
				 else
					 throw new Exception("Value cannot be less or equal than 0 or higher than 200");
			}
		}

		/// <summary>
		/// Zeit in Minuten, die gewartet wird bis eine Exception ausgeworfen wird
		/// </summary>
		[Description("Maximum time to wait for execution in minutes; throws a TimeoutException on Overrun (1-199)"), DefaultValue(30)]
		public int QueueWaitTimeout
		{
			get{ return _queueWaitTimeout;}
			set{if(value > 0 && value <= 200)
					_queueWaitTimeout = value;
				else
					throw new Exception("Value cannot be less or equal than 0 or higher than 200");}
		}

		#region Queue Managing

		internal class QueueManager
		{
			public Dictionary<string, QueueEntry> Queues = new Dictionary<string,QueueEntry>();

			public QueueManager()
			{

			}
			
			/// <summary>
			/// Remove inactive Jobs from the runningitems collection.
			/// Sometimes restarts will not remove the items from the queue because of an abend thread, so the jobs
			/// will hang in the runningitems queue and will block the manager
			/// </summary>
			internal void RemoveInvalidRunningItems()
			{
				// Locks the dictionary first and then each queue entry, the same order that
				// Dequeue uses.
				lock(Queues)
				{
					foreach(KeyValuePair<string, QueueEntry> qp in Queues)
					{
						lock(qp.Value)
						{
							for(int i = 0 ; i < qp.Value.RunningItems.Count; i++)
							{
								TimeSpan ts = DateTime.Now - qp.Value.RunningItems[i].StartTime;
								// Running entries older than 12 hours are dropped so they stop
								// holding a slot. The i-- keeps the index on the element that
								// shifted into the removed position.
								if(ts.TotalHours > 12)
								{
									qp.Value.RunningItems.RemoveAt(i);
									i--;
								}
							}
							for(int i = 0 ; i < qp.Value.QItems.Count; i++)
							{
								TimeSpan ts = DateTime.Now - qp.Value.QItems[i].QueueTime;
								// Waiting entries older than 2 hours are removed from the queue
								// without being signalled.
								if(ts.TotalHours > 2 )
								{
									qp.Value.QItems.RemoveAt(i);
									i--;
								}
							}
						}

					}
				}
			}

			internal QueueJobEntry Enqueue(string queueName, int maxQueueEntries, string delegateJob)
			{
				QueueEntry qe =  null;
				lock(Queues)
				{ 
					if(! Queues.TryGetValue(queueName, out qe))
					{
						qe  = new QueueEntry();
						qe.QueueName = queueName;
						Queues.Add(queueName, qe);
					}
					QueueJobEntry qje = new QueueJobEntry();
					qje.JobName    = delegateJob;
					qje.MaxQueueEntries = maxQueueEntries;
					// With a limit of 2 and two entries running, a third request goes to QItems
					// with OriginalQueueId 1, its 1-based position at enqueue, and an unset
					// ManualResetEvent. Otherwise the entry runs at once and has no wait handle.
					if(qe.RunningItems.Count < maxQueueEntries)
					{
						qe.RunningItems.Add(qje);
						qje.StartTime = DateTime.Now;
						qje.Status    = QueueJobEntry.QueueJobStatus.AddedAsRunning;
						return qje;
					}
					else
					{
						qe.QItems.Add(qje);
						qje.OriginalQueueId = qe.QItems.Count;
						qje.Status    = QueueJobEntry.QueueJobStatus.Queued;
						qje.QueueWaitHandle = new ManualResetEvent(false);
						return qje;
					}
				}
			}

			internal void Dequeue(string queueName, QueueJobEntry qje)
			{
				QueueEntry qe = null;
				lock(Queues)
				{
					// The queue name exists here because Enqueue created it for this entry.
					qe = Queues[queueName];
					lock(qe)
					{
						if(qe.QItems.Contains(qje))
							qe.QItems.Remove(qje);
						if(qe.RunningItems.Contains(qje))
							qe.RunningItems.Remove(qje);
					}
					SignalQueuedItems(qe);
				}
			}

			private void SignalQueuedItems(QueueEntry qe)
			{
				lock(qe)
				{
					// Walks waiting entries in arrival order and compares the running count with
					// each entry's own MaxQueueEntries, so entries queued with different limits
					// are judged separately.
					for(int i = 0; i < qe.QItems.Count; i++)
					{
						QueueJobEntry qje = qe.QItems[i];

						int curRunning   = qe.RunningItems.Count;
						if(curRunning < qje.MaxQueueEntries)
						{
							// Under the entry's lock, a null handle marks a waiter that has timed
							// out, and that entry is removed without counting as running. Any
							// other entry moves to RunningItems and its waiter is released.
							lock(qje)
							if(qje.QueueWaitHandle != null)
							{
								qe.RunningItems.Add(qje);
								qje.QueueWaitHandle.Set();
								qje.Status = QueueJobEntry.QueueJobStatus.AddedAsRunning;
								qje.StartTime = DateTime.Now;
							}
							qe.QItems.RemoveAt(i);
							i--;
						}
					}
				}
			}

			internal class QueueEntry
			{
				public string            QueueName;
				internal List<QueueJobEntry>  RunningItems = new List<QueueJobEntry>();
				internal List<QueueJobEntry>  QItems       = new List<QueueJobEntry>();

			}
		}

		internal class QueueJobEntry
		{
			public DateTime           StartTime;
			public string             JobName;
			public int                MaxQueueEntries;
			/// <summary>
			/// Captured when the entry is created, which is on the enqueuing thread.
			/// </summary>
			public int                ThreadId          = Thread.CurrentThread.ManagedThreadId; 
			public DateTime           QueueTime         = DateTime.Now; 
			public int                OriginalQueueId;
			public QueueJobStatus     Status;
			public ManualResetEvent   QueueWaitHandle;

			internal enum QueueJobStatus{
				None,
				AddedAsRunning,
				Queued}
		}
		#endregion Queue Managing
		/// <summary>
		/// Läuft die Runjob
		/// </summary>
		public override ActionState Run()
		{
			lc.Module = "DelegateQueued";
			return base.Run();
		}

		protected override ActionState DelegateMessages(System.Collections.ArrayList msgs)
		{
			int delegatedMessages = SetActualDelegaterJob(msgs);
			lc.LogInfo("{0} messages delegated to {1}", delegatedMessages, DelegateJob);
			
			// Messages are delegated first; the queue is entered only when the sub-job is to
			// start. With IfMessagesAvailable and zero delegated messages, the start is skipped.
			if(!StartImmdediately || (delegatedMessages == 0 && StartCriterion == DelegatorJob.DelegateStartCriterion.IfMessagesAvailable ))
			{
				lc.LogTrace("StartImmdeitaley or StartCriterion did not match; job will not be started");
				return ActionState.Ok;
			}

			// only the queue is filled - Not Starting Job
			// bei StartCriterinon werden die Messages schon gefüllt es wird aber nicht gestartet

			QueueJobEntry qje = null;
			if(! WaitForQueue(QueueName, MaxQueueEntries, DelegateJob, QueueWaitTimeout, out qje))
			{
				// Clearing the handle under the entry's lock stops SignalQueuedItems from
				// promoting an entry whose waiter has given up. Dequeue then removes the entry.
				lock(qje)
					qje.QueueWaitHandle = null;
				S_QueueManager.Dequeue(QueueName, qje);
				string errmsg = string.Format("Timeout waiting for queue {0} for JobExecution of {1} \r\n after {2}seconds; waiting since {3}, Original Queue id was {4} \r\n MaximumNumer of request was {5} ", 
					QueueName, DelegateJob, QueueWaitTimeout, qje.QueueTime, qje.OriginalQueueId, MaxQueueEntries);
				lc.LogError(errmsg);
				throw new Exception(errmsg);
			}
			
			lc.LogTrace("Starting delegate job {0}", DelegateJob);
			ActionState retV = ActionState.Error;

			try
			{
				retV=Job.Environment.RunSubJob(JobDef, msgs);  
				return retV;
			}
			finally
			
			{
				// Runs even if the sub-job throws, so the slot is freed and waiting entries are
				// signalled.
				S_QueueManager.Dequeue(QueueName, qje);
			}
		}

		private bool WaitForQueue(string queueName, int maxQueueEntries, string delegateJob, int queueWaitTimeout, out QueueJobEntry queueJobEntry)
		{
			if(S_QueueManager == null)
				S_QueueManager = new QueueManager();

			S_QueueManager.RemoveInvalidRunningItems();
			
			QueueJobEntry qje = S_QueueManager.Enqueue(queueName, maxQueueEntries, delegateJob);
			queueJobEntry = qje;

			if(qje.Status == QueueJobEntry.QueueJobStatus.AddedAsRunning)
				return true;
			lc.LogInfo("Waiting for queue to adopt the job request");
			// Converts minutes to milliseconds; the default of 30 becomes 1,800,000 ms.
			if(qje.QueueWaitHandle.WaitOne(queueWaitTimeout*60*1000, false))
				return true;
			else
				return false;
		}
	}
}
