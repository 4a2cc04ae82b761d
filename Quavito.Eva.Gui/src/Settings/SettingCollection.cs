/*
 * Hashtable of settings restricted to string keys and to string, value-type or null values,
 * raising an event whenever an entry is added, changed or removed. The indexer setter and Add both
 * route through Change. So assigning to an existing key updates it instead of throwing as a plain
 * Hashtable.Add would.
 */
namespace Quavito.Eva.Gui.Settings {

	using System;
	using System.Collections;

	public class SettingCollection : Hashtable {

		public event SettingCollectionEventHandler SettingAdded;
		public event SettingCollectionEventHandler SettingChanged;
		public event SettingCollectionEventHandler SettingRemoved;

		public SettingCollection() : base() {
		}

		public override object this[ object key ] {

			get {
				return base[ key ];
			}

			set {
				Change( key, value );
			}
		}

		public override void Add( object key, object value ) {
			Change( key, value );
		}

		public void Change( object key, object value ) {

			if( !( key is string ) ) {
				throw new ArgumentException( "Key must be of type String." );
			}

			// The empty branch accepts strings and value types; null is also allowed.
			if( value is string || value is ValueType ) {
			}
			else {
				if( value != null ) {
					throw new ArgumentException( "Value must be of type String or ValueType." );
				}
			}

			if( ContainsKey( key ) ) {

				object oldValue = base[ key ];

				// The comparison is by reference, and the event carries the old value, not the new
				// one.
				if( oldValue != value ) {
					base[ key ] = value;
					RaiseSettingChanged( key, oldValue );
				}
			}
			else {
				base.Add( key, value );
				RaiseSettingAdded( key, value );
			}
		}

		public override void Remove( object key ) {

			// Removing a missing key is a no-op; the removed value is passed with the event.
			if( ContainsKey( key ) ) {
				object oldValue = base[ key ];
				base.Remove( key );
				RaiseSettingRemoved( key, oldValue );
			}
		}

		protected void RaiseSettingAdded( object key, object value ) {

			if( SettingAdded != null ) {
				SettingCollectionEventArgs e = new SettingCollectionEventArgs( key, value );
				SettingAdded( this, e );
			}
		}

		protected void RaiseSettingChanged( object key, object value ) {

			if( SettingChanged != null ) {
				SettingCollectionEventArgs e = new SettingCollectionEventArgs( key, value );
				SettingChanged( this, e );
			}
		}

		protected void RaiseSettingRemoved( object key, object value ) {

			if( SettingRemoved != null ) {
				SettingCollectionEventArgs e = new SettingCollectionEventArgs( key, value );
				SettingRemoved( this, e );
			}
		}
	}
}
