/*
 * Copies event listeners to and from an ExternalEventListerner dump. Export walks the listeners
 * passed to the list constructor inside a read transaction. It writes their common fields plus
 * type-specific data (channel settings, watch mask, port access rules or schedule times) into one
 * EventListenerDump each. Import walks a dump inside a write transaction and matches each entry by
 * Name to a listener of the node through ImportExportHelpers.CheckIfObjectExists, then updates
 * that listener or creates a new one. The overwrite mode and the last answer are kept in fields
 * across entries, so a Yes-to-all or No-to-all answer holds for the rest of this instance's
 * imports.
 */
using System;
using System.Collections;
using ixneVio.Data;
using ixneVio.BaseLib;
using Quavito.Eva.Core;
using Quavito.Collections;


namespace ixneVio.ImportExport
{
	/// <summary>
	/// Export-/Import-Funktionen für die EventListener-Klasse
	/// </summary>
	public class ImportExportEventListener
	{
		
		/// <summary>
		/// Handlers added through OnObjectExists; passed by ref to CheckIfObjectExists, which
		/// raises them with this instance as sender when an existing listener is found and the mode
		/// is Ask.
		/// </summary>
		private DelImport _onObjectExists;
		public event ixneVio.ImportExport.DelImport OnObjectExists
		{
			add 
			{
				_onObjectExists = (ixneVio.ImportExport.DelImport)System.Delegate.Combine(_onObjectExists, value);
			}
			remove 
			{
				_onObjectExists = (ixneVio.ImportExport.DelImport)System.Delegate.Remove(_onObjectExists, value);
			}
		}
		/// <summary>
		/// Starts at Ask; CheckIfObjectExists switches it to Overwrite or NeverOverwrite on a
		/// Yes-to-all or No-to-all answer, and that change stays for all later imports on this
		/// instance.
		/// </summary>
		private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.Ask; //von ImportExportRepository

		private ExternalEventListerner _el;
		private ixneVio.Data.CoreEventListener _cel;
		private ixneVio.Data.Application _app;
		private ixneVio.Data.Node _node;
		
		/// <summary>
		/// Answer from the last existence check that found an object; it is only read after such a
		/// find, so it may still be null while nothing has matched.
		/// </summary>
		private ImportArgs _importEventArgs;
		/// <summary>
		/// Object found by the last existence check; reset to null before each check so that a new
		/// listener is created when nothing matches.
		/// </summary>
		private object _o;
		//für alle ausgewählten
		private System.Collections.ArrayList _alELs;
		
		public ImportExportEventListener(ixneVio.Data.Application app)
		{
			_el = new ExternalEventListerner();
			_node = app.Node;
			_app = app;
		}
		/// <summary>
		/// The type checks are exact, so only a CoreEventListener or a Node sets _node and _app;
		/// any other object, including a subclass, leaves both null.
		/// </summary>
		public ImportExportEventListener(System.Object obj)
		{
			_el = new ExternalEventListerner();
			if(obj.GetType() == typeof(ixneVio.Data.CoreEventListener)) 
			{
				ixneVio.Data.CoreEventListener cel = obj as ixneVio.Data.CoreEventListener;
				_node = cel.Node;
				_app = cel.Application;
				_cel = cel;
			}
			else if(obj.GetType() == typeof(ixneVio.Data.Node)) 
			{
				ixneVio.Data.Node n = obj as ixneVio.Data.Node;
				_node = n;
				_app = n.Application;
			}
		}
		/// <summary>
		/// Only this constructor fills the list read by ExportEventListener, but it leaves _node
		/// unset, which ImportEventListener needs.
		/// </summary>
		public ImportExportEventListener(System.Collections.ArrayList alELs, ixneVio.Data.Application app)
		{
			_el = new ExternalEventListerner();
			_alELs = alELs;
			_app = app;
		}
		
		/// <summary>
		/// Eventlistenerlisten ins Dump
		/// </summary>
		public ExternalEventListerner ExportEventListener()
		{
			_el.EventListenerListe = new ArrayList();
			try
			{
				//für jedes Objekt der eben erzeugten Dump-Liste eine Export-Liste bilden
				using (ITransaction tr = _app.ReadTransaction())
				{
					EventListenerDump eld;
					ixneVio.Data.CoreEventListener cel;
					ixneVio.Data.ChannelProxyEventListener cpel;
					ixneVio.Data.FileEventListener fel;
					// Every element is taken as a CoreEventListener; an element of another type
					// becomes null and the next field access throws.
					foreach(object o in _alELs)
					{
						cel = o as ixneVio.Data.CoreEventListener;
						eld = new EventListenerDump();
						eld.PortAccessListe = new ArrayList();
						eld.ScheduleTimeListe = new ArrayList();
						_el.EventListenerListe.Add(eld);
						eld.Name = cel.Name;
						eld.JobDefName = cel.JobDef.Name;
						eld.User = cel.User.Name;
						eld.active = cel.Active;
						eld.EventListenerType = cel.ListenerSystemType.FullName;
						// Only these four listener types add extra data; any other type is
						// exported with the common fields alone.
						if(cel.ListenerSystemType == typeof(ixneVio.Data.ChannelProxyEventListener))
						{
							cpel =cel.EventListener as ixneVio.Data.ChannelProxyEventListener;
							eld.ChannelTypeName = cpel.ChannelTypeName;
							eld.UseListenUri = cpel.UseListenUri;
							eld.ListenUri = cpel.ListenUri;
						}
						else if(cel.ListenerSystemType == typeof(ixneVio.Data.FileEventListener))
						{
							fel = cel.EventListener as ixneVio.Data.FileEventListener;
							eld.WatchMask = fel.WatchMask;
						}
						else if(cel.ListenerSystemType == typeof(ixneVio.Data.PortEventListener))
						{
							ExportPortAccessRule(cel, eld);
						}
						else if(cel.ListenerSystemType == typeof(ixneVio.Data.ScheduleEvent))
						{
							ExportPrtScheduleTime(cel, eld);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure is rethrown as a plain Exception that keeps only the original
				// message.
				throw new Exception(ex.Message);
			}
			return _el;
		}
		private void ExportPortAccessRule(ixneVio.Data.CoreEventListener cel, EventListenerDump eld)
		{
			// Writes into the PortAccessListe that ExportEventListener created for this dump
			// before calling here.
			eld.BindInterfaceIP = (cel.EventListener as ixneVio.Data.PortEventListener).BindInterfaceIP;
			PortAccessRuleDump pard;
			foreach(PortAccessRule par in (cel.EventListener as ixneVio.Data.PortEventListener).PortAccessRules)
			{
				pard = new PortAccessRuleDump();
				eld.PortAccessListe.Add(pard);
				pard.IsException = par.IsException;
				// The port is read from the rule's PortEventListener, not from the rule, and
				// stored on every rule dump.
				pard.Port = par.PortEventListener.Port;
				pard.Host = par.Host;
				pard.NetMask = par.Netmask;
			}
		}
		private void ExportPrtScheduleTime(ixneVio.Data.CoreEventListener cel, EventListenerDump eld)
		{
			ScheduleTimeDump std;
			foreach(ScheduleTime st in (cel.EventListener as ixneVio.Data.ScheduleEvent).Times)
			{
				std = new ScheduleTimeDump();
				eld.ScheduleTimeListe.Add(std);
				std.IsException = st.IsException;
				std.Month = st.Month;
				std.DayOfMonth = st.DayOfMonth;
				std.DayOfWeek = st.DayOfWeek;
				std.Hour = st.Hour;
				std.Minute = st.Minute;
			}			
		}
		/// <summary>
		/// EventListenerliste aus dem Dump laden
		/// </summary>
		/// <param name="eel"></param>
		public void ImportEventListener(ExternalEventListerner eel)
		{
			bool b = false;
			// A missing dump or listener list imports nothing and opens no transaction.
			if(eel == null || eel.EventListenerListe == null) 
			{
				return;
			}
			try
			{
				using (ITransaction tr = _app.WriteTransaction())
				{
					System.Type ty;
					ixneVio.Data.CoreEventListener cel;
					ixneVio.Data.ChannelProxyEventListener cpel;
					ixneVio.Data.FileEventListener fel;
					
					foreach(EventListenerDump eld in eel.EventListenerListe)
					{
						_o = null;
						b = ImportExportHelpers.CheckIfObjectExists(_node.EventListeners, "Name", eld.Name, _app, ref _o, ref _importEventArgs, ref _importMode, ref _onObjectExists, this);
						// && binds tighter than ||: a new name is always imported, while an
						// existing one is overwritten only when the mode is not NeverOverwrite and
						// the answer was not No. The !b short-circuit keeps _importEventArgs from
						// being read when nothing was found.
						if(!b || _importMode != ImportExportRepository.Mode.NeverOverwrite && !_importEventArgs.No)
						{
							// The dumped type is only used when a listener has to be created; an
							// existing listener keeps its own type, and the branches below follow
							// that type.
							ty = ixneVio.BaseLib.PluginManager.GetTypeByName(eld.EventListenerType); 
							cel = _o as ixneVio.Data.CoreEventListener;
							if(cel == null) 
							{
								cel = _node.CreateEventListener(ty );
							}
							cel.Name = eld.Name;				
							// Job and user are resolved by name within this node; a lookup result
							// that is not a JobDef or User becomes null through the as cast.
							cel.JobDef = _app.FindObject(_node.Jobs, "Name", eld.JobDefName) as ixneVio.Data.JobDef;								
							cel.User = _app.FindObject(_node.Users, "Name", eld.User) as ixneVio.Data.User;								
							cel.Active = eld.active;
							if(cel.ListenerSystemType == typeof(ixneVio.Data.ChannelProxyEventListener))
							{
								cpel = cel.EventListener as ixneVio.Data.ChannelProxyEventListener;
								cpel.ChannelTypeName = eld.ChannelTypeName;
								cpel.UseListenUri = eld.UseListenUri;
								cpel.ListenUri = eld.ListenUri;
							}
							else if(cel.ListenerSystemType == typeof(ixneVio.Data.FileEventListener))
							{
								fel = cel.EventListener as ixneVio.Data.FileEventListener;
								fel.WatchMask = eld.WatchMask;				
							}
							else if(cel.ListenerSystemType == typeof(ixneVio.Data.PortEventListener))
							{
								ImportPortAccessRule(cel, eld);
							}
							else if(cel.ListenerSystemType == typeof(ixneVio.Data.ScheduleEvent))
							{
								ExportPortScheduleTime(cel, eld);
							}
						}//überschreiben erlaubt
					}//foreach
					// Commit is only reached after every dump entry has been handled; an exception
					// skips it.
					tr.Commit();
				}//tr
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		private void ImportPortAccessRule(ixneVio.Data.CoreEventListener cel, EventListenerDump eld)
		{
			if(eld.PortAccessListe == null) 
			{
				return;
			}

			ixneVio.Data.PortEventListener pel = cel.EventListener as ixneVio.Data.PortEventListener;
			pel.BindInterfaceIP = eld.BindInterfaceIP;
			PortAccessRule par;
			foreach(PortAccessRuleDump pard in eld.PortAccessListe)
			{
				par = null;
				foreach(PortAccessRule parl in pel.PortAccessRules)
				{
					// Rules are matched by Host and Netmask, so a dumped rule equal to an existing
					// one on both updates that rule instead of adding a second.
					if(parl.Host == pard.Host && parl.Netmask == pard.NetMask) 
					{
						par = parl;
						break;
					}
				}
				if(par == null) 
				{
					par = pel.CreatePortAccessRule();
				}
				par.IsException = pard.IsException;
				// Port is written through the rule's PortEventListener; when several rules share
				// that listener, the last rule's port is what remains.
				par.PortEventListener.Port = pard.Port;
				par.Host = pard.Host;
				par.Netmask = pard.NetMask;
			}
		}
		private void ExportPortScheduleTime(ixneVio.Data.CoreEventListener cel, EventListenerDump eld)
		{
			if(eld.ScheduleTimeListe == null) 
			{
				return;
			}
			ixneVio.Data.ScheduleEvent se = cel.EventListener as ixneVio.Data.ScheduleEvent;
			ixneVio.Data.ScheduleTime st;
			// Unlike port rules, times are not matched against existing ones: each dumped time is
			// added with CreateTime.
			foreach(ScheduleTimeDump std in eld.ScheduleTimeListe)
			{
				st = se.CreateTime();
				st.IsException = std.IsException;
				st.Month = std.Month;
				st.DayOfMonth = std.DayOfMonth;
				st.DayOfWeek = std.DayOfWeek;
				st.Hour = std.Hour;
				st.Minute = std.Minute;
			}
		}
	}
}
