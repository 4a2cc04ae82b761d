/*
 * Polls a set of active event listeners on one loop and, for each event a listener reports, logs
 * on as that listener's configured user and runs its configured job. Initialize must be called
 * before Run, since it creates the data application, the cache and the container table that
 * everything else uses. Run registers listeners from all nodes, then loops until Finalize sets the
 * shutdown flag. Each pass exposes at most one queued custom event through ActiveEvent, polls
 * every listener, then disposes that event unless ActiveEventIsHandled cleared it. Refresh only
 * sets a flag; the resync against stored listener records runs on the loop, in a pass where no
 * listener had an event.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;

using ixneVio.BaseLib;

using ixneVio.Api;

using ixneVio.ClassLib;
using ixneVio.Data;
using Quavito.Eva.Core;
using Quavito.Goma;

namespace ixneVio.Server
{
	public class EventManager : IEventManager
	{
		private ICache _dataCache;
		/// <summary>
		/// Keyed by the core listener Oid, with one ActiveListenerContainer per running listener.
		/// </summary>
		private Hashtable _activeListenerContainers;
		private LogContext _log;
		private ApplicationSpace _appSpace;
		private ixneVio.Data.Application _app;
		private ApiServer _apiServer;
		private bool _shutdown;
		/// <summary>
		/// Set by Refresh and consumed by Run, so the resync itself always runs inside the Run
		/// loop.
		/// </summary>
		private bool _doRefresh;
		#region custom event management
		private Queue _customEventQueue ;
		/// <summary>
		/// The custom event exposed during the current pass; null when the queue was empty, or once
		/// the event was handled or disposed.
		/// </summary>
		private IListenerEvent _activeCustomEvent ;
		#endregion
		public EventManager ()
		{
		
			_customEventQueue = new Queue ();
		}
		public Queue CustomEventQueue
		{
		    get{ return _customEventQueue ; }
		}
		
        /// <summary>
        /// Enqueues under a lock on the queue, which FetchActiveCustomEvent also takes. Run takes
        /// out one event per pass, so events are exposed in arrival order.
        /// </summary>
        public void QueueCustomEvent (IListenerEvent eventInfo)
		{
			lock (this.CustomEventQueue)
			{
				this.CustomEventQueue.Enqueue (eventInfo) ;
			}
		}

		public void Initialize (ApiServer server)
		{
			_apiServer = server;
			_log = new LogContext ((IStackableLogContext)_apiServer.LogContext, "EventManager", "Initialize");
			_appSpace = new ApplicationSpace (ServerConfig.ConnectionString, "ixneVio.EventManager",ServerConfig.ConnectionAdapter);
			_app = AppSpace.GetApplication (typeof(ixneVio.Data.Application)) as ixneVio.Data.Application;
			_dataCache = _app.CreateCache ();
			_activeListenerContainers = new Hashtable ();
			_shutdown = false;
			_doRefresh = false;
		}

		public void Run ()
		{	
			RegisterEventListeners();
			_log.Struct ("EventManager running");
			while ( ! _shutdown)
			{
				try
				{		
					// Stays true only if no listener's HasEvent returned true. An event that fails
					// ValidateEvent still counts, so that pass skips both the sleep and the
					// refresh.
					bool noEvents = true;
					FetchActiveCustomEvent ();
					foreach (ActiveListenerContainer alc in _activeListenerContainers.Values)
					{
						IActiveEventListener el = alc.Listener;
						try
						{

							if (el.HasEvent ())
							{
								if (el.ValidateEvent ())
								{
									IListenerEvent eInfo = el.GetEvent ();
									PushEvent(el, eInfo);
								}
								noEvents = false;
							}
						}
						catch (Exception ex)
						{
							// A failing listener is logged and skipped, so the remaining listeners
							// are still polled in this pass.
							_log.Exception (ex);
						}
					}
				    // A custom event that no listener marked as handled during this pass is
				    // disposed here, so each one is exposed for a single pass.
				    CheckDisposeUnhandledCustomEvent ();
					if (noEvents) 
						
					{
						if (_doRefresh)
						{
							_doRefresh = false;
							InternalRefresh ();
						} else
						{						
							// Idle wait between passes when nothing fired and no refresh is
							// pending.
							Thread.Sleep (100);
						}
					}
				}
				catch (Exception e)
				{
					try
					{
						// If logging the exception throws in turn, the message is still written at
						// fatal level and the loop keeps running.
						_log.Exception (e);
					}
					catch (Exception)
					{
						_log.Fatal (e.Message);
					}
				}
			}
			// Reached only after Finalize; stops every listener and disposes the cache.
			UnregisterEventListeners();
			_log.Struct ("EventManager shutdown");
		}

		public void Finalize()
		{
			_shutdown = true;
		}

		public void Refresh ()
		{
			_doRefresh = true;
		}
		private void FetchActiveCustomEvent ()
		{
			// Normally this was already cleared at the end of the previous pass; it catches an
			// event left over when a pass ended early through an exception.
			if (_activeCustomEvent != null)
			{
				CheckDisposeUnhandledCustomEvent ();
                _log.Error ("Disposing non-Handled Event {0}", _activeCustomEvent.GetType().Name);
				_activeCustomEvent = null ;
			}
			lock (CustomEventQueue)
			{
				if (CustomEventQueue.Count > 0)
				{
					// Removes at most one event per call; further queued events wait for later
					// passes.
					_activeCustomEvent = CustomEventQueue.Dequeue () as IListenerEvent ;
					_log.Info ("Exposing custom Event {0}", _activeCustomEvent.GetType().Name) ;
				} 
			}
		}
		private void CheckDisposeUnhandledCustomEvent ()
		{
			if (_activeCustomEvent != null)
			{
				_log.Warning ("Disposing non-Handled Event {0}", _activeCustomEvent.GetType().Name) ;
				if (_activeCustomEvent is IDisposable)
				{
					(_activeCustomEvent as IDisposable).Dispose ();
				}
				_activeCustomEvent = null;
			}

		}
		/// <summary>
		/// Copies the user, job and listener names out of the stored configuration inside a read
		/// transaction, then logs on and runs the job for event le. The trigger time is stored
		/// afterwards in a separate write transaction. If the logon or the job throws, the
		/// exception reaches Run's per-listener catch and LastTimeTriggered stays unchanged.
		/// </summary>
		public void PushEvent(IActiveEventListener ael, IListenerEvent le)
		{
			string userName = null;
			string userPassword = null;
			Guid jobDefOid ;
			string jobDefName = null;
			string listenerName = null;
			using (_app.ReadTransaction ())
			{
				userName = ael.ListenerConfig.CoreEventListener.User.Name;
				userPassword = ael.ListenerConfig.CoreEventListener.User.Password;
				jobDefOid = ael.ListenerConfig.CoreEventListener.JobDef.Oid;
				jobDefName = ael.ListenerConfig.CoreEventListener.JobDef.Name;
				listenerName = ael.ListenerConfig.Name;
			}
			_log.Info ("EventListener {0} fired. Starting job {1}", listenerName, jobDefName);
			ApiSession session = _apiServer.Logon (userName, userPassword) as ApiSession;
			session.RunEventJob (string.Empty, jobDefOid, le);
			session.Logoff ();
			// jetzt noch speichern
			using (ITransaction trans = _app.WriteTransaction ())
			{		
				// Stores local time, not UTC.
				ael.ListenerConfig.CoreEventListener.LastTimeTriggered = DateTime.Now;
				trans.Commit ();
			}
		}

		/// <summary>
		/// Resyncs running listeners with the stored CoreEventListener records after emptying the
		/// cache. New active records are registered. A known record whose LastChangeSessionId is
		/// set and whose LastChanged lies within the last five minutes is restarted, or only
		/// stopped if it is now inactive. Every other known record gets its objects put back into
		/// the cache. Running listeners whose Oid no longer appears in the query are stopped.
		/// </summary>
		private void InternalRefresh()
		{
			_dataCache.Clear();
			Hashtable updatedListeners = new Hashtable();

			using (_app.ReadTransaction ())
			{
				Query q = _app.CreateQuery (typeof (CoreEventListener));
				foreach (CoreEventListener cel in q.Execute())
				{
					Guid cId = cel.Oid;
					updatedListeners[cId] = cel;
					ActiveListenerContainer alc = _activeListenerContainers[cId] as ActiveListenerContainer;
					if (alc == null)
					{
						// neuer Listener
						if (cel.Active)
						{
							RegisterEventListener(cel);
						}
					} else
					{
						if (cel.LastChangeSessionId != Guid.Empty ) 
						{
							// Example: a record changed three minutes ago is restarted here, while
							// one changed ten minutes ago keeps running as it is.
							if (cel.LastChanged > DateTime.Now.AddMinutes (-5))
							{
								UnregisterEventListener (alc);
								if (! cel.Active) continue ;
								RegisterEventListener (cel) ;
								continue ;
							}
						}
						// alten Listener -> ggf. aus Cache entfernte Peers wieder re-adden
						_dataCache.Add(alc.CoreEventListenerPointer, false);
						_dataCache.Add(alc.ListenerConfigPointer, false);
						_log.Trace ("Listener {0} unchanged; -> re-added to the dataCache!", alc.Name) ;
					}

				}
			}
			// Copies the containers to an array first, because UnregisterEventListener removes
			// entries from the hashtable being enumerated.
			ActiveListenerContainer[] currentListenerContainer = new ActiveListenerContainer[_activeListenerContainers.Count];
			_activeListenerContainers.Values.CopyTo(currentListenerContainer, 0);
			foreach (ActiveListenerContainer alc in currentListenerContainer)
			{
				// updatedListeners holds every stored record, active or not, so only listeners
				// whose records are gone are stopped here.
				if (updatedListeners[alc.CoreListenerOid] == null)
				{
					UnregisterEventListener(alc);
				}
			}
		}

		/// <summary>
		/// Called once at the start of Run; reaches the listeners through their nodes. A listener
		/// that fails to set up is logged, and the others are still registered.
		/// </summary>
		private void RegisterEventListeners()
		{
			_log.Enter("SetupEventListeners");
			using (_app.ReadTransaction ())
			{	
				Query q = _app.CreateQuery (typeof (Node));
				foreach (Node n in q.Execute())
				{
					foreach (CoreEventListener cel in n.EventListeners)
					{
						if (cel.Active)
						{
							try
							{
								RegisterEventListener (cel) ;
							}	
							catch (Exception ex)
							{
							    _log.Exception (ex) ;
							}	
						}
					}
				}
			}
			_log.Leave();
		}

		/// <summary>
		/// Maps the stored listener type to its runtime listener class; for any other type it
		/// returns false and registers nothing. The container is added before StartListen, so a
		/// listener that throws while starting stays in the table.
		/// </summary>
		private bool RegisterEventListener(CoreEventListener listener)
		{
			Type t = listener.ListenerSystemType;
			IActiveEventListener ael = null;
			_log.Enter("SetupEventListener");
			_log.Trace ("{0} [Type: {1}", listener.Name, t.Name);
			if (t == typeof (PortEventListener))
			{
				ael = new PortListener (listener.EventListener as PortEventListener) ;
			} else if (t == typeof (ScheduleEvent))
			{
				ael = new ScheduleListener (listener.EventListener as ScheduleEvent);
			} else if (t == typeof (FileEventListener))
			{
				ael = new FileListener (listener.EventListener as FileEventListener);
			} else if (t == typeof (ChannelProxyEventListener))
			    ael = new ChannelProxyListener (this, listener.EventListener as ChannelProxyEventListener);
			if (ael == null)
			{
				 _log.Error ("Setup of EventListener {0} in Node {1} failed", listener.Name, listener.Node.Name);
				return false;
			}
			AddListener(ael);
			ael.StartListen();
			_log.Trace ("Setup of EventListener {0} in Node {1} succesful", listener.Name, listener.Node.Name);
			_log.Leave ();
			return true;
		}

		/// <summary>
		/// Replaces any container already stored under the same Oid.
		/// </summary>
		private void AddListener(IActiveEventListener ael)
		{
			ActiveListenerContainer alc = new ActiveListenerContainer(ael);
			_activeListenerContainers[alc.CoreListenerOid] = alc;
			_dataCache.Add(alc.CoreEventListenerPointer, false); // Cache verhindert Garbage-Collection!
			_dataCache.Add(alc.ListenerConfigPointer, false); // Cache verhindert Garbage-Collection!
		}

		/// <summary>
		/// The container leaves the table first; cache errors afterwards are swallowed and do not
		/// undo that.
		/// </summary>
		private void RemoveListener(ActiveListenerContainer alc)
		{
			_activeListenerContainers.Remove(alc.CoreListenerOid);
			try 
			{
				if (_dataCache.Contains(alc.CoreEventListenerPointer))
				    _dataCache.Remove(alc.CoreEventListenerPointer);
				if (_dataCache.Contains(alc.ListenerConfigPointer))
				    _dataCache.Remove(alc.ListenerConfigPointer);
			}
			catch {}
		}

		/// <summary>
		/// Stops every listener, logging failures one by one, then clears and disposes the cache.
		/// After an InvalidOperationException from the cache, its finalizer is suppressed, the
		/// message is traced and the table is still cleared.
		/// </summary>
		void UnregisterEventListeners()
		{
			ActiveListenerContainer[] currentListenerContainer = new ActiveListenerContainer[_activeListenerContainers.Count];
			_activeListenerContainers.Values.CopyTo(currentListenerContainer, 0);
			foreach (ActiveListenerContainer alc in currentListenerContainer)
			{
				try
				{
					UnregisterEventListener (alc);
				}
				catch (Exception ex)
				{
					_log.Exception (ex);
				}
			}
		   try
		   {
		      _dataCache.Clear() ;
			  _dataCache.Dispose();
			  _dataCache = null;
		   } catch (System.InvalidOperationException e)
		   {
			   GC.SuppressFinalize(_dataCache);
			   _log.Trace ("Non-clean cache-clear: {0}", e.Message);
		   }
			_activeListenerContainers.Clear();
		}

		/// <summary>
		/// EndListen runs before the container leaves the table, so if EndListen throws, the
		/// container stays registered. Returns true whenever it completes.
		/// </summary>
		private bool UnregisterEventListener(ActiveListenerContainer alc)
		{
			_log.Enter("ShutdownEventListener");
			_log.Trace ("Shutdown: {0}", alc.Name);
			alc.Listener.EndListen ();
			RemoveListener (alc);
			_log.Info ("Shutdown of EventListener {0} succesful", alc.Name);
			_log.Leave ();
			return true;
		}

		public ApplicationSpace AppSpace
		{
			get {return _appSpace;}
		}

		#region IEventManager Members


		public ixneVio.Data.Application App
		{
			get {return _app;}
		}


		/// <summary>
		/// Clearing the event here means the end-of-pass check no longer disposes it.
		/// </summary>
		public void ActiveEventIsHandled()
		{
			_activeCustomEvent  = null ;
		}

		public IListenerEvent ActiveEvent
		{
			get {return this._activeCustomEvent;}
		}


		#endregion
	}

	/// <summary>
	/// Captures a listener's name, Oid and configuration objects once, at registration, so that
	/// later removal uses the same table key and the same cache entries.
	/// </summary>
	internal class ActiveListenerContainer
	{
		public string Name;
		public IActiveEventListener Listener;
		public Guid CoreListenerOid;
		public object ListenerConfigPointer;
		public object CoreEventListenerPointer;

		public ActiveListenerContainer(IActiveEventListener l)
		{
			Listener = l;
			Name = l.ListenerConfig.Name;
			CoreListenerOid = l.ListenerConfig.CoreEventListener.Oid;
			// this is a trick to keep the clean room clean...;
			ListenerConfigPointer = l.ListenerConfig;
			CoreEventListenerPointer = l.ListenerConfig.CoreEventListener;
		}
	}
}
