/*
 * Retries a database reconnect after a lost connection, spacing attempts with a growing interval
 * and stopping on success, a timeout or a try limit. In UI mode a View or ViewController is
 * assigned and their unhandled exceptions are watched; a recognised disconnect then starts a
 * WinForms timer cycle. In non-UI mode the component is built with an application, and Wait blocks
 * the caller between attempts. Both paths share the retry state: ResetOperationData starts a
 * cycle, each automatic failure goes through UpdateOperationData, and CanTryAgain decides whether
 * another attempt follows. Exceptions that are not a recognised disconnect are not handled here.
 */
namespace Quavito.Eva.Gui.Utilities {

	using System;
	using System.ComponentModel;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Threading;
	using Quavito.Eva.Gui;

	[ToolboxBitmap( typeof( Reconnector ), "icon_reconnector.ico" )]
	public class Reconnector : Component {

		public event ReconnectorEventHandler Reconnected;
		public event ReconnectorEventHandler Disconnected;
		public event ReconnectorEventHandler TimeOutReached;
		public event ReconnectorEventHandler MaxTriesReached;
		public event ReconnectorEventHandler ReconnectFailed;

		private int _maxTries = 0;
		private int _failedTries = 0;
		private int _timeOutSeconds = 0;
		/// <summary>
		/// Current wait before the next automatic attempt, in seconds; set from IntervalStart and
		/// grown by failures.
		/// </summary>
		private int _interval = 0;
		private int _intervalMax = 3600;
		private int _intervalStart = 30;
		private int _intervalIncrement = 45;
		private DateTime _timeOut = DateTime.MinValue;
		/// <summary>
		/// Only reported through NextTry; the actual waits use _interval.
		/// </summary>
		private DateTime _nextTry = DateTime.MinValue;
		private View _view = null;
		private ViewController _viewController = null;
		/// <summary>
		/// Set by the constructor in non-UI mode, or from the failing adapter in UI mode; the View
		/// and ViewController setters throw once it is set.
		/// </summary>
		private Core.Application _application = null;
		private System.Windows.Forms.Timer _uiTimer = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="Reconnector"/> class.
		/// </summary>
		public Reconnector() {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Reconnector"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public Reconnector( IContainer container ) : this() {
			container.Add( this );
		}

		public Reconnector( Core.Application application ) : this() {

			if( application == null ) {
				throw new ArgumentNullException( "application" );
			}

			_application = application;
		}

		protected override void Dispose( bool disposing ) {

			if( disposing && _uiTimer != null ) {
				
				_uiTimer.Tick -= new EventHandler( OnUiTimerTick );
				_uiTimer.Dispose();
				_uiTimer = null;
			}

			base.Dispose( disposing );
		}

		[DefaultValue( null ), Description( "Gets or sets the view controller" ), Browsable( true )]
		public ViewController ViewController {

			get {
				return _viewController;
			}

			set {

				if( _application != null ) {
					throw new InvalidOperationException( "Setting this property is not allowed in non-ui mode" );
				}

				// Returning on the same value avoids subscribing the handler twice.
				if( _viewController == value ) {
					return;
				}

				// No handlers are wired in design mode, so a reconnect cycle cannot start while
				// the component is being designed.
				if( !DesignMode && _viewController != null ) {
					_viewController.UnhandledException -= new AdapterExceptionEventHandler( OnUnhandledException );
				}

				_viewController = value;

				if( !DesignMode && _viewController != null ) {
					_viewController.UnhandledException += new AdapterExceptionEventHandler( OnUnhandledException );
				}
			}
		}

		[DefaultValue( null ), Browsable( true ), Description( "Gets or sets the view" )]
		public View View {

			get {
				return _view;
			}

			set {

				if( _application != null ) {
					throw new InvalidOperationException( "Setting this property is not allowed in non-ui mode" );
				}

				if( _view == value ) {
					return;
				}

				if( !DesignMode && _view != null ) {
					_view.UnhandledException -= new AdapterExceptionEventHandler( OnUnhandledException );
				}

				_view = value;

				if( !DesignMode && _view != null ) {
					_view.UnhandledException += new AdapterExceptionEventHandler( OnUnhandledException );
				}
			}
		}

		[Browsable( false ), DefaultValue( 0 ), Description( "Gets the time out value for automatic reconnects." )]
		public DateTime TimeOut {
			get {
				return _timeOut;
			}
		}

		[DefaultValue( 0 ), Browsable( true ), Description( "Gets or sets the seconds after automatic reconnecting is canceled. Default value is 0 and means no timeout." )]
		public int TimeOutSeconds {

			get {
				return _timeOutSeconds;
			}

			set {

				// Zero disables the timeout; any other value must cover at least the first
				// interval.
				if( value!=0 && value < IntervalStart ) {
					throw new ArgumentException( "The value can be 0 or greater or equal than IntervalStart." );
				}

				_timeOutSeconds = value; 
			}
		}

		[Browsable( true ), DefaultValue( 30 ), Description( "Gets or sets the interval start value trying to reconnect to the DB automatically." )]
		public int IntervalStart {
			
			get {
				return _intervalStart;
			}
			
			set {

				if( value < 1 ) {
					throw new ArgumentException( "Value can not be smaller than '1'." );
				}

				// The field is set before the dependent setters run, so their checks against
				// IntervalStart already see the new value. Example: with TimeOutSeconds 60 and
				// IntervalMax 3600, setting 120 raises TimeOutSeconds to 120 and leaves
				// IntervalMax alone.
				_intervalStart = value;

				if( TimeOutSeconds!=0 && TimeOutSeconds < value ) {
					TimeOutSeconds = value;
				}

				if( IntervalMax < value ) {
					IntervalMax = value; 
				}
			}
		}

		[Browsable( true ), DefaultValue( 45 ), Description( "Gets or sets the value used to increment the interval on a failed automatic reconnect" )]
		public int IntervalIncrement {
			
			get {
				return _intervalIncrement;
			}
			
			set {

				// Zero keeps every interval at IntervalStart.
				if( value < 0 ) {
					throw new ArgumentException( "Value can not be smaller than '0'." );
				}

				_intervalIncrement = value;
			}
		}

		[Browsable( true ), DefaultValue( 3600 ), Description( "Gets or sets the maximum value for the interval if it's incremented. Default is 3600 seconds." )]
		public int IntervalMax {

			get {
				return _intervalMax;
			}

			set {

				if( value < IntervalStart ) {
					throw new ArgumentException( "The value can't be smaller than IntervalStart.");
				}

				_intervalMax = value;
			}
		}

		[Browsable( false ), Description( "Gets the number of failed automatic reconnects." )]
		public int FailedTries {
			get {
				return _failedTries;
			}
		}

		[Browsable( false ), Description( "Gets the next automatic reconnect time." )]
		public DateTime NextTry {
			get {
				return _nextTry;
			}
		}

		[DefaultValue( 0 ), Description( "Gets or sets the maximum number of tries to reconnect automatically." ), Browsable( true )]
		public int MaxTries {
			
			get {
				return _maxTries;
			}
			
			set {

				// Zero means no limit on automatic tries.
				if( value < 0 ) {
					throw new ArgumentException( "Value can not be smaller than '0'." );
				}

				_maxTries = value;
			}
		}

		/// <summary>
		/// Waits without any way to stop other than success, timeout, MaxTries or an error other
		/// than a lost connection; with neither limit set this can block indefinitely.
		/// </summary>
		public bool Wait() {

			ManualResetEvent stopEvent = new ManualResetEvent( false );

			return Wait( stopEvent );
		}

		public bool Wait( ManualResetEvent stopEvent ) {

			if( stopEvent == null ) {
				throw new ArgumentNullException( "stopEvent" );
			}

			// Wait is only for non-UI mode: an application must be set, and neither a view nor a
			// controller.
			if( _view != null || _viewController != null || _application == null ) {
				throw new InvalidOperationException( "Calling this method is not allowed in ui mode." );
			}

			bool success = false;

			ResetOperationData();

			// Each pass checks the limits, waits the current interval and then tries, so the first
			// attempt comes IntervalStart seconds after the call; a signaled stopEvent ends the
			// loop with false.
			while( !success && CanTryAgain() ) {

				if( stopEvent.WaitOne( _interval*1000, false ) ) {
					// Stop was signaled.
					break;
				}

				success = Reconnect( _application, false ); 
			}

			return success;
		}

		public bool ManualReconnect() {

			// Needs an application, which in UI mode is only assigned once a disconnect was
			// detected.
			if( _view == null && _viewController == null ) {
				throw new InvalidOperationException( "Calling this method is not allowed in non-ui mode." );
			}
			
			if( _application == null ) {
				throw new InvalidOperationException( "Application is not set." );	
			}

			// A manual failure neither counts toward FailedTries nor raises ReconnectFailed; on
			// success the running timer cycle is stopped.
			bool success = Reconnect( _application, true );

			if( success ) {
				_uiTimer.Stop();
			}

			return success;
		}

		private void ResetOperationData() {
		
			_failedTries = 0;
			_interval = IntervalStart;
			// With TimeOutSeconds 0 this is simply the current time, and CanTryAgain then ignores
			// it.
			_timeOut = DateTime.Now.AddSeconds( TimeOutSeconds );
			_nextTry = DateTime.Now.AddSeconds( IntervalStart );
		}

		private void UpdateOperationData() {

			_failedTries++;

			// Example with the defaults 30, 45 and 3600: intervals run 75, 120, 165 and so on;
			// after 3585 the next step would reach 3630, so it is capped at 3600.
			if( IntervalIncrement > 0 && _interval < IntervalMax ) {

				if( _interval + IntervalIncrement < IntervalMax ) {
					_interval += IntervalIncrement;
				}
				else {
					_interval = IntervalMax;
				}
			}

			_nextTry = _nextTry.AddSeconds( _interval );

			// The reported next try never lies beyond the timeout; it is pulled back to one second
			// before it.
			if( TimeOutSeconds > 0 && _nextTry > TimeOut ) {
				_nextTry = TimeOut.AddSeconds( -1 );
			}
		}

		private bool CanTryAgain() {

			bool tryAgain = true;

			// Both limits are checked without short-circuit, so one call can raise both
			// TimeOutReached and MaxTriesReached. Example: MaxTries 3 stops the cycle after the
			// third failed automatic attempt.
			if( TimeOutSeconds > 0 && TimeOut <= DateTime.Now ) {
				tryAgain = false;
				RaiseTimeOutReached( _application );
			}

			if( MaxTries > 0 && FailedTries >= MaxTries ) {
				tryAgain = false;
				RaiseMaxTriesReached( _application );
			}

			return tryAgain;
		}

		private bool CheckException( Exception exception ) {

			bool match = false;

			if( exception is Core.Persistence.Exception ) {
			
				Core.Persistence.Exception ce = exception as Core.Persistence.Exception;

				// Only a persistence exception wrapping a SqlException with one of the two listed
				// error numbers counts as a lost connection; anything else is not matched.
				if( ce.InnerException is SqlException ) {

					SqlException se = ce.InnerException as SqlException;

					// Connection has been reset or is not existent.
					match = (se.Number==11 || se.Number==4060);
				}
			}

			return match;
		}

		private void OnUnhandledException( object sender, AdapterExceptionEventArgs e ) {

			if( CheckException( e.Exception ) ) {

				// Usually a SQLException occurs if the server restarts.
				BindingAdapter adapter = e.Adapter as BindingAdapter;

				// Only a disconnect detected while no retry cycle is running starts one; later ones
				// during a running cycle just mark the exception handled.
				if( _application == null || _uiTimer == null || !_uiTimer.Enabled ) {

					// The application to reconnect is taken from the adapter, so in UI mode it is
					// learned from the first detected disconnect.
					_application = adapter.Application;

					// The timer is created once and reused by later cycles; Dispose unhooks and
					// releases it.
					if( _uiTimer == null ) {
						_uiTimer = new System.Windows.Forms.Timer();
						_uiTimer.Tick += new EventHandler( OnUiTimerTick );
					}

					ResetOperationData();

					// Inform observers that we detected a disconnect from db server. So changes can
					// stop using DB data so it can be loaded afterwards.
					RaiseDisconnected( _application );
					
					// Stopping before setting the interval and starting makes the count begin
					// afresh at IntervalStart.
					_uiTimer.Stop();
					_uiTimer.Interval = _interval*1000;
					_uiTimer.Start();
				}

				e.Handled = true;
			}
		}

		private bool Reconnect( Core.Application application, bool manual ) {

			bool success = true;

			try {

				// Success means this call returned without throwing; Reconnected is raised only
				// then.
				application.Reconnect();
				
				RaiseReconnected( application );
			}
			catch( Exception ex ) {

				// Exceptions other than a lost connection are passed on to the caller.
				if( CheckException( ex ) ) {

					if( !manual ) {
						UpdateOperationData();
						RaiseReconnectFailed( application );
					}

					success = false;
				}
				else {
					// The bare throw keeps the original stack trace.
					throw;
				}
			}

			return success;
		}

		// Distributes the Reconnected event to listener.
		private void RaiseReconnected( Core.Application application ) {
			
			if (Reconnected != null) {
				Reconnected( this, new ReconnectorEventArgs( application ) );
			}
		}
		
		// Distributes the Disconnected event to listener.
		private void RaiseDisconnected( Core.Application application ) {
			
			if (Disconnected != null) {
				Disconnected( this, new ReconnectorEventArgs( application ) );
			}
		}

		// Distributes the TimeOutReached event to listener.
		private void RaiseTimeOutReached( Core.Application application ) {

			// MinValue in NextTry signals that no further automatic attempt is scheduled.
			_nextTry = DateTime.MinValue;
			
			if (TimeOutReached != null) {
				TimeOutReached( this, new ReconnectorEventArgs( application ) );
			}
		}
		
		// Distributes the MaxTriesReached event to listener.
		private void RaiseMaxTriesReached( Core.Application application ) {

			_nextTry = DateTime.MinValue;

			if (MaxTriesReached != null) {
				MaxTriesReached( this, new ReconnectorEventArgs( application ) );
			}
		}

		// Distributes the ReconnectFailed event to listener.
		private void RaiseReconnectFailed( Core.Application application ) {
			
			if (ReconnectFailed != null) {
				ReconnectFailed( this, new ReconnectorEventArgs( application ) );
			}
		}

		private void OnUiTimerTick( object sender, EventArgs e ) {

			if( _uiTimer.Enabled ) {

				// The timer is stopped first so each step fires once. It is restarted with the
				// updated interval only after a failed attempt that the limits still allow, and
				// stays stopped after success or once a limit is reached.
				_uiTimer.Stop();

				if( !Reconnect( _application, false ) && CanTryAgain() ) {
					_uiTimer.Interval = _interval*1000;
					_uiTimer.Start();
				}
			}
		}
	}
}
