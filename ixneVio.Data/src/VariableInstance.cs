/*
 * Holds one variable's value for one location, stored as a single string whatever the definition's
 * type. The definition and the location are read-only here, and the location is written only
 * through Initialize. ValueDisplay, VariableName and VariableDescription are derived from the
 * definition and from Value rather than stored as their own values.
 */
using System ;
using System.ComponentModel ;
using Quavito.Eva ;
using Quavito.Eva.Attributes ;
using Quavito.Eva.Core ;
using Quavito.Goma.Attributes ;
using Quavito.Collections ;

namespace ixneVio.Data
{
	[ Table( "VariableInstance", typeof( ixneVio.Data.VariableInstance ) ) ]
	[ ManagedClass( Application = typeof( Application ) ) ]
	[ PersistentClass( "VariableInstance", typeof( Quavito.Goma.InstanceTable ) ) ]
	public class VariableInstance
	{
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string VariableDefinition = "VariableDefinition";
			public const string Value = "Value" ;
			public const string Location = "Location" ;
			public const string VariableName = "VariableName" ;
			public const string VariableDescription = "VariableDescription" ;
			public const string ValueDisplay = "ValueDisplay" ;
		}


		[ Quavito.Goma.Attributes.DataField ]
		IData _data ;

		[ Column( "Oid", Mandatory=true, Oid = true ) ]
		[ PersistentField( "Oid" ) ]
		[ ManagedField( Mandatory=true ) ]
		Guid Oid {
			get { return (Guid)_data[ "Oid" ] ; }
			set { _data[ "Oid" ] = value ; }
		}




		public Application Application
		{
			get { return (Application)_data.Application ; }
		}

		[ Column( "VariableDefinition_oid", Mandatory = true ) ]
		[ Reference( "VariableInstanceInstancesVariableDefinitionVariableDefinition", typeof( VariableDefinition ), Part=true ) ]
		[ PersistentField( "VariableDefinition" ) ]
		[ ManagedField( Mandatory=true ) ]
		[ Relationship( typeof( ixneVio.Data.VariableDefinition ), Part=true, Reference=true, PairField="Instances" )  ]
		public ixneVio.Data.VariableDefinition VariableDefinition
		{
			get { return (ixneVio.Data.VariableDefinition)_data[ "VariableDefinition" ] ; }
		}

		/// <summary>
		/// Writing Value also marks ValueDisplay as changed, because ValueDisplay is computed from
		/// Value and would otherwise show stale text.
		/// </summary>
		[ Column( "Value", DimensionOne=256 ) ]
		[ PersistentField( "Value" ) ]
		[ ManagedField() ]
		public string Value
		{
			get { return (string)_data[ "Value" ] ; }
			set {
				_data[ "Value" ] = value ;
				_data.RaiseFieldChanged( "ValueDisplay" ) ;
			}
		}

		[ ManagedMethod( MethodType.Delete ) ]
		public void Delete()
		{
			_data.Delete() ;
		}
		[ Column( "Location_oid" ) ]
		[ Reference( "LocationLocationVariableInstanceVariableInstances", typeof( Location ), Second=true, Association=true ) ]
		[ PersistentField( "Location" ) ]
		[ ManagedField() ]
		[ Relationship( typeof( ixneVio.Data.Location ), Reference=true, PairField="VariableInstances" ) ]
		public Location Location
		{
			get { return (Location)_data[ "Location" ] ; }
		}


		/// <summary>
		/// Viewed through the VariableDefinition reference, so it mirrors that definition's Name
		/// instead of holding its own copy.
		/// </summary>
		[ ManagedField( ViewedField="Name", ReferenceField="VariableDefinition" ) ]
		[ VisibilityContext( "Default", 10 ) ]
		public string VariableName
		{
			get { return (string)_data[ "VariableName" ] ; }
		}

		[ ManagedField( ViewedField="Description", ReferenceField="VariableDefinition" ) ]
		public string VariableDescription
		{
			get { return (string)_data[ "VariableDescription" ] ; }
		}

		/// <summary>
		/// Called by the framework when the instance is created; it is the only place in this class
		/// that writes Location, since the property has no setter.
		/// </summary>
		[ ManagedMethod( MethodType.Initialize ) ]
		public void Initialize( Location loc )
		{
			_data[ "Location" ] = loc ;
		}

		/// <summary>
		/// Text and BoundValue show Value unchanged, and Flag shows the parsed boolean, so a stored
		/// "TRUE" is displayed as a Boolean. Any other type yields null.
		/// </summary>
		[ ManagedField( ProxyField=true ) ]
		[ VisibilityContext( "Default", 20 ) ]
		public string ValueDisplay
		{
			get
			{
				switch( this.VariableDefinition.Type )
				{
					case VariableDefinition.VarType.Text :
						return this.Value ;
					case VariableDefinition.VarType.Flag :
						return this.GetBoolValue().ToString(System.Globalization.CultureInfo.CurrentUICulture) ;
					case VariableDefinition.VarType.BoundValue :
						return this.Value ;
				}
				return null ;
			}
		}

		/// <summary>
		/// Stores bool.ToString(), which is "True" or "False", and GetBoolValue reads it back.
		/// </summary>
		public void SetValue( bool b )
		{
			this.Value = b.ToString() ;
		}
		public void SetValue( string s )
		{
		}
		/// <summary>
		/// A case-insensitive match against "true"; anything else, including a null or empty Value,
		/// reads as false.
		/// </summary>
		public bool GetBoolValue()
		{
			if ( String.Compare( this.Value, "true", true ) == 0 ) return true ;
			return false ;
		}

    }
}
