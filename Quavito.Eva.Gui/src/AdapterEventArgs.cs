/*
 * Event data carrying a single adapter, whose constructor rejects null so Adapter is never null
 * afterwards.
 */
namespace Quavito.Eva.Gui {

	using System;

	public class AdapterEventArgs : EventArgs {

		private readonly IAdapter _adapter;

		public IAdapter Adapter {
			get {
				return _adapter;
			}
		}

		public AdapterEventArgs( IAdapter adapter ) {

			if( adapter == null ) {
				throw new ArgumentNullException( "adapter" );
			}

			_adapter = adapter;
		}
	}
}
