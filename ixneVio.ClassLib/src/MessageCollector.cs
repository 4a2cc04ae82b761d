/*
 * Pulls messages from a message box into the running job's input list. Run queries messages of the
 * configured box whose state lies between the minimum and maximum, and narrows them by the chosen
 * strategy. It then locks each new message, attaches it to the process instance and adds it to
 * Job.InputMessages, all inside one write transaction. The box and the delegated job definition
 * are found by name and cached on first use.
 */
using System;
using System.ComponentModel;

using ixneVio.Data;
using ixneVio.BaseLib;
using ixneVio.Api;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Exception = System.Exception;

namespace ixneVio.ClassLib
{
    [Serializable]
	public class MessageCollector : JobStep
	{

		[NonSerialized] private LogContext _lc = null;

		[Browsable(false)]
		private LogContext _logContext
		{
			get
			{
			    if (_lc == null)
			        _lc = Job.Environment.CreateLogContext("MessageCollector", string.Empty);
			    return _lc;
			}
		}

		public MessageCollector() : base()
		{
		}

		/// <summary>
		/// Together with MaxStateToCollect this forms an inclusive range. Both default to
		/// Converted, so by default only Converted messages are taken.
		/// </summary>
		private MessageState _minStateToCollect = MessageState.Converted;
		public MessageState MinStateToCollect
		{
			get{ return _minStateToCollect; }
			set{ _minStateToCollect = value; }
		}

        private MessageState _maxStateToCollect = MessageState.Converted;
        public MessageState MaxStateToCollect
        {
            get { return _maxStateToCollect; }
            set { _maxStateToCollect = value; }
        }

        /// <summary>
        /// DelegatedToMe filters on the current job's definition, and DelegatedToSpecifiedJob on
        /// the job named by DelegateToJob. AllFromMessageBox adds no job filter.
        /// </summary>
        public enum Strategy
        {
            DelegatedToMe,
            AllFromMessageBox,
            DelegatedToSpecifiedJob
        }
		private Strategy _collectionStrategy = Strategy.DelegatedToMe;
		public Strategy CollectionStrategy
		{
			get{ return _collectionStrategy; }
			set{ _collectionStrategy = value; }
		}
        /// <summary>
        /// A value of -1 means no limit. The check runs after a message is collected, so a limit of
        /// 0 still takes one message, and a limit of 3 stops after the third.
        /// </summary>
        private int _messageCollectionLimit = -1;
        public int MessageCollectionLimit
        {
            get { return _messageCollectionLimit; }
            set { _messageCollectionLimit = value; }
        }

	    private string _delegateToJob;
        [TypeConverter(typeof(JobDefListTypeConverter))]
        [Description("The Delegated job for combination with SelectionMode.DelegatedToSpecifiedJob")]
        public string DelegateToJob
        {
            get { return _delegateToJob; }
            set { _delegateToJob = value; }
        }

        private string _msgBoxName;
        [TypeConverter(typeof(MsgBoxListTypeConverter))]
        [Description("The MessageBox where the messages will be collected from")]
        public string MsgBoxName
        {
            get { return _msgBoxName; }
            set { _msgBoxName = value; }
        }

        private MessageBox _messageBox;
        private MessageBox MessageBox
        {
            get
            {
                // A null result is not cached, so the lookup repeats on each access until a box
                // with that name is found.
                if (_messageBox == null)
                    _messageBox = Job.Environment.App.FindObject(Job.Environment.App.Node.MessageBoxes, "Name", MsgBoxName) as MessageBox;
                return _messageBox;
            }
        }

        private JobDef _delegatedToJobDef = null;
        protected JobDef DelegatedToJobDef
        {
            get
            {
                // Like the box lookup, a null result is looked up again on the next access.
                if (_delegatedToJobDef == null)
                    _delegatedToJobDef = GetJobDef();

                return _delegatedToJobDef;
            }
        }

        protected JobDef GetJobDef()
        {
            JobDef jobDef = null;
            jobDef = App.FindObject(App.Node.AccessableJobs, "Name", DelegateToJob) as JobDef;
            return jobDef;
        }

		public override ActionState Run()
		{
			ActionState result = ActionState.Ok;
			
			_logContext.Enter( "MessageCollector" );

			if( Job.InputMessages.Count == 0 )
				_logContext.Trace("No messages in input so far");

			try
			{
				using(ITransaction TS = Job.Environment.App.WriteTransaction())
				{
                    // If no box matches MsgBoxName, this access fails and the catch turns it into
                    // an Error result.
                    _logContext.Info("Collection messages from {0}.{1}",MessageBox.Node.Name, MessageBox.Name);
				
					Query q = App.CreateQuery(typeof(Message));
				
					// Equality and comparison bind tighter than &, so this reads as: box matches,
					// and state is at least the minimum, and state is at most the maximum.
					q.Criterion = q.Field("MessageBox")==MessageBox & q.Field("State")>=MinStateToCollect & q.Field("State") <= MaxStateToCollect;
					// AllFromMessageBox has no case and keeps the box and state filter alone.
					switch(CollectionStrategy)
					{
						case Strategy.DelegatedToMe:
							q.Criterion = q.Criterion & q.Field("DelegatedJob")==Job.JobDef;
							break;

                        case Strategy.DelegatedToSpecifiedJob:
                            q.Criterion = q.Criterion & q.Field("DelegatedJob") == DelegatedToJobDef;
                            break;
					}
				
					Quavito.Collections.IReadSet matchingMessages = q.Execute();
					if(matchingMessages.Count == 0)
					{
						_logContext.Trace("No messages found");
					}
					else
					{
						int collected = 0;

						foreach( Message	msg in matchingMessages )
						{
							//Do not add Messages more than once
							if(Job.InputMessages.Contains(msg))
								continue;

							// A message whose lock fails only produces a warning and stays out of
							// the input list.
							if(!Job.Environment.LockMessage(msg))
							{
								_logContext.Warning("Unable to lock message {0}: {1}", msg.Oid, msg.DisplayName);
							}
							else
							{
								Job.Environment.ProcessInstance.AddMessage(msg);
								// The message's task state is reset once it is taken into this
								// process.
								msg.ResetTaskState();
                                Job.InputMessages.Add(msg);
								collected++;
								// The trace below is skipped for the message that reaches the
								// limit.
								if(MessageCollectionLimit>-1 && collected>=MessageCollectionLimit)
								{
									_logContext.Trace("Leaving collection due to limit {0}" , MessageCollectionLimit);
									break;
								}
							
								_logContext.Trace("Collected Message {0}" , msg.DisplayName);
							}
						}

						_logContext.Info("{0} messages collected",collected);
					
						// The commit happens only when the query found messages. With none, the
						// transaction is disposed without a commit.
						TS.Commit();
					}
				
				}// Using transaction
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
