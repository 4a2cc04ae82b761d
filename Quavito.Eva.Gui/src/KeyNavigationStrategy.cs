namespace Quavito.Eva.Gui {
	using System;
	using System.Windows.Forms;
	using Quavito.Eva.Gui.KeyService;

	/// <summary>
	/// Abstract base class for implementing a key navigation strategy.
	/// </summary>
	/// <remarks>
	/// A strategy is a object orientation design pattern.
	/// Using this pattern vastly helps keeping code modules clean and small.
	/// </remarks>
	public abstract class KeyNavigationStrategy : IKeyNavigationStrategy, IKeyDownListener, IKeyListener {

		private readonly KeyNavigationAdapter _adapter;
		private readonly Control _control;

		protected KeyNavigationStrategy( KeyNavigationAdapter adapter, Control control ) {

			if( adapter == null ) {
				throw new ArgumentNullException( "adapter" );
			}

			if( control == null ) {
				throw new ArgumentNullException( "control" );
			}

			_adapter = adapter;
			_control = control;
		}

		bool IKeyDownListener.ProcessKeyDown( IntPtr handle, Keys code ) {

			// Modifier state is read at the time of the call, because the listener only receives
			// the key code; this lets OnKeyDown detect Shift+Tab.
			KeyEventArgs e = new KeyEventArgs( code | ( Control==null ? Keys.None : Control.ModifierKeys ) );

			return OnKeyDown( handle, e );
		}

		/// <summary>
		/// Attaches this instance to the specified keyService from actually listening to events.
		/// </summary>
		/// <param name="keyService">The key service.</param>
		public virtual void Attach( KeyService.KeyService keyService ) {

			if( keyService == null ) {
				throw new ArgumentNullException( "keyService" );
			}

			// Listening is registered for this strategy's own control only; Detach must be given
			// the same service to undo it.
			keyService.AttachListener( this, _control );
		}

		/// <summary>
		/// Detaches this instance to the specified keyService from known input sources.
		/// </summary>
		public virtual void Detach( KeyService.KeyService keyService ) {

			if( keyService == null ) {
				throw new ArgumentNullException( "keyService" );
			}

			keyService.DetachListener( this, _control );
		}

		public virtual void Focus() {
			_control.Focus();
		}

		public virtual Control Control {
			get {
				return _control;
			}
		}

		protected KeyNavigationAdapter Adapter {
			get {
				return _adapter;
			}
		}

		/// <summary>
		/// Only Tab is handled here: Shift+Tab moves to the predecessor, plain Tab to the
		/// successor. The return value tells the key service whether the key was consumed, so false
		/// leaves other keys to default processing.
		/// </summary>
		protected virtual bool OnKeyDown( IntPtr handle, KeyEventArgs e ) {

			bool handled = false;

			if( e.KeyCode == Keys.Tab ) {

				if( e.Shift ) {
					handled = _adapter.FocusPredecessor();
				}
				else {
					handled = _adapter.FocusSuccessor();
				}
			}

			return handled;
		}
	}
}
