/*
 * Exception event data that also names the adapter involved; the exception goes to the base class
 * and a null adapter is rejected.
 */
namespace Quavito.Eva.Gui {

	using System;
	using Quavito.Eva.Core;

	public class AdapterExceptionEventArgs : ExceptionEventArgs {

		private readonly IAdapter _adapter;

		public AdapterExceptionEventArgs( IAdapter adapter, Exception ex ) : base( ex ) {

			if( adapter == null ) {
				throw new ArgumentNullException( "adapter" );
			}

			_adapter = adapter;
		}

		public IAdapter Adapter {
			get {
				return _adapter;
			}
		}
	}
}
