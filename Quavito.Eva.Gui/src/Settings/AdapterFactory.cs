/*
 * Decides which adapter types serve a given control and instantiates them. Registrations made
 * through AddAdapter live in one static table, shared by every factory instance and keyed by
 * control type. Lookups walk the control's class hierarchy and gather registrations from each
 * level. Only when nothing is registered along that chain does GetAdapterTypes fall back to
 * built-in defaults chosen by control kind. GetAdapters then constructs each type, passing the
 * control to its constructor.
 */
namespace Quavito.Eva.Gui.Settings {

	using System;
	using System.Collections;
	using System.Windows.Forms;

	public class AdapterFactory {

		private static Hashtable _controlTypeToAdapterTypes;

		public AdapterFactory() {
		}

		public static void AddAdapter( Type controlType, Type adapterType ) {

			if( controlType == null ) {
				throw new ArgumentNullException( "controlType" );
			}

			if( adapterType == null ) {
				throw new ArgumentNullException( "adapterType" );
			}

			if( _controlTypeToAdapterTypes == null ) {
				_controlTypeToAdapterTypes = new Hashtable();
			}

			ArrayList types = (ArrayList)_controlTypeToAdapterTypes[controlType];

			if( types == null ) {
				types = new ArrayList();
			}

			// Registering the same adapter twice for one control type is ignored.
			if( !types.Contains( adapterType ) ) {

				types.Add( adapterType );

				_controlTypeToAdapterTypes[controlType] = types;
			}
		}

		protected static Type[] GetConfiguredAdapterTypes( Type controlType ) {

			ArrayList types = new ArrayList();

			if( _controlTypeToAdapterTypes != null ) {

				// Types registered for the exact control type come first, then those of each base
				// class up to Object; an adapter registered at two levels appears twice.
				while( controlType != null ) {

					if( _controlTypeToAdapterTypes.Contains( controlType ) ) {
						types.AddRange( (ArrayList)_controlTypeToAdapterTypes[controlType] );
					}

					controlType = controlType.BaseType;
				}
			}

			return (Type[])types.ToArray( typeof( Type ) );
		}

		public IAdapter[] GetAdapters( Control control ) {

			if( control == null ) {
				throw new ArgumentNullException( "control" );
			}

			ArrayList adapters = new ArrayList();

			Type[] types = GetAdapterTypes( control );

			foreach( Type t in types ) {

				object[] args = new object[] {control};

				// Each adapter type needs a public constructor taking the control.
				IAdapter adapter = (IAdapter)System.Activator.CreateInstance( t, args );

				if( adapter != null ) {
					adapters.Add( adapter );
				}
			}

			return (IAdapter[])adapters.ToArray( typeof( IAdapter ) );
		}

		protected virtual Type[] GetAdapterTypes( Control control ) {

			if( control == null ) {
				throw new ArgumentNullException( "control" );
			}

			Type controlType = control.GetType();

			ArrayList adapterTypes = new ArrayList( GetConfiguredAdapterTypes( controlType ) );

			// Add default adapters if none were already added by configuration.

			if( adapterTypes.Count == 0 ) {

				if( typeof( Splitter ).IsAssignableFrom( controlType ) ) {
					adapterTypes.Add( typeof( SplitterAdapter ) );
				}

				if( typeof( TabControl ).IsAssignableFrom( controlType ) ) {
					adapterTypes.Add( typeof( TabControlAdapter ) );
				}

				if( typeof( GroupBox ).IsAssignableFrom( controlType ) ||
					typeof( Panel).IsAssignableFrom( controlType ) ) {
					adapterTypes.Add( typeof( ControlAdapter ) );
				}

				// Form is itself a ContainerControl, so the else keeps a form from also getting
				// ControlAdapter.
				if( typeof( Form ).IsAssignableFrom( controlType ) ) {
					adapterTypes.Add( typeof( FormAdapter ) );
				}
				else {
					if( typeof( ContainerControl ).IsAssignableFrom( controlType ) ) {
						adapterTypes.Add( typeof( ControlAdapter ) );
					}
				}
			}

			return (Type[])adapterTypes.ToArray( typeof( Type ) );
		}
	}
}
