/*
 * Designer component that holds a byte array and raises DataChanged on every assignment to Data,
 * including null or the same array. With CopyOnAccess set, arrays are cloned both when stored and
 * when read, so callers and the component never share one buffer. Otherwise the same reference is
 * passed straight through.
 */
namespace Quavito.Eva.Gui {

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	[ToolboxBitmap( typeof( BinaryDataComponent ), "icon_BinaryDataBuffer.ico")]
	public class BinaryDataComponent : Component {

		public event EventHandler DataChanged;

		private byte[] _data = null;
		private bool _copyOnAccess = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryDataComponent"/> class.
		/// </summary>
		public BinaryDataComponent() {
		}

		protected override void Dispose( bool disposing ) {

			if( disposing ) {
				_data = null;
			}

			base.Dispose( disposing );
		}

		[DefaultValue( false ), Browsable( true ), Description( "Defines whether the component holds and delivers a copy or just uses a reference." )]
		public bool CopyOnAccess {

			get {
				return _copyOnAccess;
			}

			// Changing this does not copy or release the array already held; it only affects later
			// reads and writes.
			set {
				_copyOnAccess = value;
			}
		}

		[Browsable( false )]
		public byte[] Data {

			get {

				if( _copyOnAccess && _data != null ) {
					return _data.Clone() as byte[];
				}

				return _data;
			}

			set {

				if( value != null && _copyOnAccess ) {
					_data = value.Clone() as byte[];
				}
				else {
					_data = value;
				}

				// Notify interested components that data had been changed.
				if( DataChanged != null ) {
					DataChanged( this, new EventArgs() );
				}
			}
		}
	}
}
