/*
 * Holds a client's logon state: the remote session, the application space and the data application
 * built from it. It also hosts view controls and job traces in a container form. Login connects
 * over .NET Remoting, copies the connection settings sent by the server into ClientConfig, and
 * attaches the session to the application. It keeps the credentials so CloneSession can log on
 * again. ShowControl, the job runners and navigation all depend on a successful Login. View and
 * navigation requests go out as events and are skipped when no one has subscribed.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting;

using Quavito.Eva.Core;
using ixneVio.Data;
using ixneVio.Client;
using ixneVio.BaseLib;
using ixneVio.ClassLib;
using ixneVio.Api;

namespace ixneVio.GuiApi
{
	#region RequestViewEventArgs

	public class RequestObjectViewArgs : EventArgs
	{
		public bool			ShowModal;
		public Type			ObjectType;
		public object		Instance;
		public object		DetailInstance;
	}
	#endregion

	public class NavigationHandlerArgs : EventArgs
	{
		public ixneVioNavigator Navigator;
		public NavigationHandlerArgs(ixneVioNavigator nav)
		{
			Navigator = nav;
		}
	}

	/// <summary>
	/// Zusammenfassung für GuiContext.
	/// </summary>
	public class GuiContext
	{

		public GuiContext()
		{
		}

		IeBSession	_session;
		public IeBSession Session
		{
			get {return _session;}
			// The Session and App setters each push the session into the application, so the two
			// stay linked whichever is assigned second.
			set 
			{
				_session = value;
				if (_app != null)
					_app.ClientSession = value;
			}
		}
		
		ApplicationSpace _appSpace;
		public ApplicationSpace AppSpace
		{
			get {return _appSpace;}
			set {_appSpace = value;}
		}

		ixneVio.Data.Application	_app;
		public ixneVio.Data.Application App
		{
			get {return _app;}
			set 
			{
				_app = value;
				if (_session != null)
					_app.ClientSession = _session;
			}
		}

		string		_logonUrl;
		string		_logonUser;
		string		_logonPass;

		Control		_myContainer;
		HostingControl _hostingControl;

		public Control MyContainer
		{
			get 
			{
				// A default hosting form is created on first use. Its Closing handler hides it
				// instead of closing it, so the same form can be shown again.
				if (_myContainer == null)
				{
					Form container = new DefaultHostingForm();
					
					container.Closing += new System.ComponentModel.CancelEventHandler(f_Closing);
					_myContainer = container;
				}
				return _myContainer;
			}
			set
			{
				if (_myContainer == value) return;
				_myContainer = value;
			}
		}

		public HostingControl HostingControl
		{
			get
			{
				if (_hostingControl == null)
				{
					_hostingControl = new HostingControl();
					// The container's existing controls are removed first, so the hosting control
					// fills it alone.
					this.MyContainer.Controls.Clear();
					this.MyContainer.Controls.Add(_hostingControl);

					_hostingControl.Dock = DockStyle.Fill;
				}
				return _hostingControl;
			}
		}

		public bool Login()
		{	
			if (!ClientConfig.AlwaysShowLogin && ClientConfig.ServerURL != null && ClientConfig.AutoUser != null && ClientConfig.AutoPass != null)
			{
				return Login(ClientConfig.ServerURL, ClientConfig.AutoUser, ClientConfig.AutoPass);
			}
			return Login(ClientConfig.ServerURL, ClientConfig.AutoUser, ClientConfig.AutoPass);
		}

		public bool Login(string url, string user, string pass)
		{	
			object obj = (System.MarshalByRefObject)RemotingServices.Connect(typeof(ixneVio.Api.IServer), url);
			IServer server	    = obj as IServer;

			// A Logon result that is not an IeBSession also counts as a failed logon.
			_session	  = server.Logon(user, pass) as IeBSession;

			if (_session == null)
			{
				return false;
			}

			// Connection settings sent by the server override the local configuration, so the
			// ApplicationSpace built next uses them.
			if (_session.ClientConnectionString != null)
				ClientConfig.ConnectionString = _session.ClientConnectionString;
			if (_session.ClientConnectionAdapter != null)
				ClientConfig.ConnectionAdapter = _session.ClientConnectionAdapter;

            _appSpace = new ApplicationSpace(ClientConfig.ConnectionString, "GuiApiClient [" + user + "]", ClientConfig.ConnectionAdapter);

			_app		  = _appSpace.GetApplication(typeof(ixneVio.Data.Application)) as ixneVio.Data.Application;

			// The session is attached inside a write transaction that is committed before the
			// context is used.
			using (ITransaction t = _app.WriteTransaction())
			{
				_app.SessionAttach(_session.Reference);
				_app.ClientSession = _session;
				t.Commit();
			}
			// The credentials are stored only after a successful logon. CloneSession replays them,
			// so cloning before any logon passes nulls.
			_logonUrl	  = url;
			_logonUser	  = user;
			_logonPass	  = pass;
			return true;
		}

		public virtual GuiContext CloneSession()
		{
			GuiContext gc = new GuiContext();
			return this.CloneSession(gc);
		}

		public GuiContext CloneSession(GuiContext gc)
		{
			gc.Login(_logonUrl, _logonUser, _logonPass);
			return gc;
		}


		public void ShowControl(ViewControl vc, object instance)
		{
			ApplicationSpace appSpace = Quavito.Eva.Core.ApplicationSpace.DefaultApplicationSpace;
			try
			{
				// The default application space is switched to this context's while the view binds
				// its data, and the finally block restores the previous one.
				Quavito.Eva.Core.ApplicationSpace.DefaultApplicationSpace = this.AppSpace;

				using (_app.ReadTransaction())
				{
					vc.Context = this;
					vc.DataInstance = instance;
				}
				
				// Through the HostingControl property, this also re-creates the host after
				// RunWatchedJobInContainer has replaced it.
				this.HostingControl.HostedControl = vc;
				
                MyContainer.Text = vc.ViewCpation + " - " + _app.AppName;
				MyContainer.Show();
			}
			catch {}
			finally
			{
				Quavito.Eva.Core.ApplicationSpace.DefaultApplicationSpace = appSpace;
			}
		}

		private void f_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the close and hiding the form keeps the lazily created container alive
			// for reuse.
			e.Cancel = true;
			(sender as Form).Visible = false;
		}

		#region RequestView
		
		public event RequestObjectViewHandler OnRequestObjectView;

		public void RaiseObjectRequestView(object sender, object instance, bool modal)
		{
			this.RaiseObjectRequestView(sender, instance, modal, null);
		}


		public void RaiseObjectRequestView(object sender, object instance, bool modal, object detailObject)
		{
			if (OnRequestObjectView == null) return;

			RequestObjectViewArgs rArgs = new RequestObjectViewArgs();
			rArgs.ShowModal		= modal;
			// ObjectType is taken from the instance, so instance must not be null once a handler
			// is subscribed.
			rArgs.ObjectType	= instance.GetType();
			rArgs.Instance		= instance;
			rArgs.DetailInstance = detailObject;

			OnRequestObjectView(sender, rArgs);
		}
		#endregion

		public void RunWatchedJob(string name)
		{
			// The callback channel is set up before the trace window is created, and that window
			// is shown before RunJob, so the job's log output has a receiver from its start.
			BaseLib.ChannelHelper.CheckSetupCallbackChannel();

			JobTraceDialog dlg = new JobTraceDialog(this);
			dlg.Show();

			Session.RunJob(name);
		}
		
		public void RunWatchedJobInContainer(string name)
		{
			BaseLib.ChannelHelper.CheckSetupCallbackChannel();
			
			JobTraceControl ctl = new JobTraceControl(this);
			ctl.Dock = DockStyle.Fill;
			
			MyContainer.Controls.Clear();
			// Clearing the controls removed the hosting control, so the field is reset to let
			// HostingControl create and add a new one later.
			_hostingControl = null;
			MyContainer.Controls.Add(ctl);

			MyContainer.Text = "Running Job " + name + " - ixneVio";

			MyContainer.Show();


			Session.RunJob(name);
		}

		public void RunWatchedJob(string name, System.Collections.ICollection args)
		{
			BaseLib.ChannelHelper.CheckSetupCallbackChannel();

			JobTraceDialog dlg = new JobTraceDialog(this);
			dlg.Show();

			Session.RunJob(name, args);
		}

		public event NavigationHandler OnNavigateTo;
			
		public void NavigateTo(string ixneVioUri)
		{
			FireOnNavigation(ixneVioUri);
		}

		private void FireOnNavigation(string ixneVioUri)
		{
			if (OnNavigateTo == null) return;

			// The URI is resolved against App, so this needs a completed Login.
			ixneVioNavigator navi = ixneVioNavigator.ResolvPath(App, ixneVioUri);
			
			NavigationHandlerArgs na = new NavigationHandlerArgs(navi);
			OnNavigateTo(this, na);
		}
	}
}
