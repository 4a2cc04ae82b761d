using System.Diagnostics;
using System.Collections;
using Quavito.Goma.Attributes;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.DbAdapter;
using Quavito.Services.Tracing;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence
{
	///<summary>
	///Repräsentiert eine Verbindung zwischen einer Konsole und einem 
	///DataAdapter.
	///</summary>
	public class Application
		{
		/// <summary>
		/// Class-wide switch, shared by every Application in the process; it controls the trace
		/// output of the relational deletor.
		/// </summary>
		static private TraceSwitch _rdbDeletorSwitch = new TraceSwitch("Persistence.RdbDeletor", "Goma StartUp traces");
		
		#region object members

		private string _adapterName;
		private string _name;
		private Sessions _sessions = new Sessions();
		#endregion

		#region properties

		/// <summary>
		/// Schalter für die Trace-Ausgaben vom RdbDeletor
		/// </summary>
		static public TraceSwitch RdbDeletorSwitch
			{
			get { return _rdbDeletorSwitch; }
			}

		#endregion

		#region construction and destruction

		/// <summary>
		/// Initialisiert die Application.
		/// </summary>
		///<param name="name">
		///Bezeichnung für die Anwendung
		///</param>
		public Application(string name) 
			{
			// Without an adapter name, the two-argument Login passes an empty adapter name to the
			// Session.
			_adapterName ="";    
			_name = name;
			}

		/// <summary>
		/// Initialisiert die Application.
		/// </summary>
		///<param name="name">
		///Bezeichnung für die Anwendung
		///</param>
		///<param name="adapterName">
		///Bezeichnung für den Adapter, der für diese Anwendung benutzt werden soll
		///</param>
		public Application(string name, string adapterName) 
		{
			using (ScopeTrace scopeTrace =new ScopeTrace(GomaTrace.TraceSwitch.TraceVerbose, "GMA.Application"))
				{
				_adapterName = adapterName;
				_name = name;
				}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Verbindung zu einer Datenbank wird geöffnet und damit eine neue Sitzung gestartet.
		/// </summary>
		///<param name="connectionString">Verbindungsoptionen für den Datenbankzugriff</param>
		/// <param name="sessionName">Identifikation für die Session</param>
		///<param name="adapterName">Bezeichnung des zu verwendenden Datenbank-Adapters</param>
		public Session Login(string connectionString, string sessionName, string adapterName)
			{
			Session session=null;
			// The lock makes creating a session and attaching it one step, so concurrent logins
			// and Close or Remove never see a half-registered session.
			using (ScopeTrace scopeTrace =new ScopeTrace(GomaTrace.TraceSwitch.TraceVerbose, "GMA.Application.Login"))
				{
				lock (this)
				{
				session =new Session(this, connectionString, sessionName, adapterName);
				_sessions.Attach(session);
				}
				}
			return session;
		}

		/// <summary>
		/// Verbindung zu einer Datenbank wird geöffnet und damit eine neue Sitzung gestartet.
		/// </summary>
		/// <param name="connectionString">Verbindungsoptionen für den Datenbankzugriff</param>
		/// <param name="sessionName">Identifikation für die Session</param>
		public Session Login(string connectionString, string sessionName)
		{
			return Login(connectionString, sessionName, _adapterName);
		}

		/// <summary>
		/// Verbindung zu einer Datenbank wird geöffnet und damit eine neue Sitzung gestartet.
		/// </summary>
		/// <param name="connectionString">Verbindungsoptionen für den Datenbankzugriff</param>
		public Session Login(string connectionString)
		{
			// The connection string doubles as the session name, so two logins with the same
			// string get the same name.
			return Login(connectionString, connectionString);
		}


		/// <summary>
		/// sämtliche SessionObjekte dieser application
		/// </summary>
		public Sessions Sessions
			{
			get
				{
				return _sessions;
				}
			}


		/// <summary>
		/// Wird die Schnittstelle nicht mehr benötigt, so sollte die gesamte Anwendung geschlossen werden.
		/// </summary>
		public void Close()
		{
			// this is save, if sessions were closed directly
			ICollection sessions;
			lock (this)
			{
			// Iterates over a copy because s.Close() is expected to call Remove, which detaches
			// from _sessions; enumerating the live collection would then change under the loop.
			sessions=_sessions.Clone();
			foreach (Session s in sessions)
				{
				foreach(Context c in s.Contexts)
					{
					// Open transactions are rolled back before the session closes, so closing the
					// application never commits pending work.
					if(null!=c.Transaction)
						{
						c.Transaction.Rollback();
						}
					}
				s.Close();
				}
			}
		}

		/// <summary>
		/// Bezeichnung der Schnittstelle
		/// </summary>
		public string  Name
		{
			get{ return(_name); }
		}

		#endregion
		#region internal methods

		/// <summary>
		///to be called by Session.Close () it removes the sessions from 
		///the adapter collection
		/// </summary>
		internal void Remove(Session session)
		{
			lock (this)
			{
			// Same lock as Login and Close, so a session closed on its own cannot race with the
			// copy taken in Close.
			_sessions.Detach(session);
			}
		}
		#endregion
		}
	}
