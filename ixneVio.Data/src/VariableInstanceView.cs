/*
 * Edits one VariableInstance through three typed proxies, TextValue, FlagValue and BoundValue, all
 * backed by that instance's single Value string. Each setter writes through to the instance and
 * then raises its own change notice.
 */
using Quavito.Eva ;
using Quavito.Eva.Attributes ;
using Quavito.Eva.Core ;
using Quavito.Collections ;

namespace ixneVio.Data
{
	[ ManagedClass( Application = typeof( Application ) ) ]
	public class VariableInstanceView
	{
		[ Quavito.Goma.Attributes.DataField ]
		IData _data ;

		public Application Application
		{
			get { return (Application)_data.Application ; }
		}
		/// <summary>
		/// Binds the view to its instance; every proxy dereferences Instance, so this must run
		/// before any of them is read.
		/// </summary>
		[ ManagedMethod( MethodType.Initialize ) ]
		public void Initialize( VariableInstance instance )
		{
			_data[ "Instance" ] = instance ;
		}

		[ ManagedField( Mandatory=true ) ]
		[ Relationship( typeof( VariableInstance ), Reference=true ) ]
		public VariableInstance Instance
		{
			get { return (VariableInstance) _data[ "Instance" ] ; }
		}

		public class Fields
		{
			public const string Instance = "Instance" ;
			public const string TextValue = "TextValue" ;
			public const string FlagValue = "FlagValue" ;
			public const string BoundValue = "BoundValue" ;
		}

		[ ManagedField( ProxyField = true ) ]
		public string TextValue
		{
			get { return Instance.Value ; }
			set
			{
				Instance.Value = value ;
				_data.RaiseFieldChanged( "TextValue" ) ;
			}
		}

		[ ManagedField( ProxyField = true ) ]
		public bool FlagValue
		{
			get { return Instance.GetBoolValue() ; }
			set
			{
				Instance.SetValue( value ) ;
				_data.RaiseFieldChanged( "FlagValue" ) ;
			}
		}
		/// <summary>
		/// Maps the stored string to a lookup entry through FindLookupEntry, and back through the
		/// entry's Val; both directions need the definition's LookupTableValueProvider to be set.
		/// </summary>
		[ManagedField( ProxyField = true )]
		[ValueSet( "GetBoundValues" )]
		[Relationship(typeof(LookupTableValueProviderEntry), Reference = true)]
		public Data.LookupTableValueProviderEntry BoundValue
		{
			get
			{
				return Instance.VariableDefinition.LookupTableValueProvider.FindLookupEntry(Instance.Value) ;
			}
			set
			{
				Instance.Value = value.Val ;
				_data.RaiseFieldChanged("BoundValue") ;
			}
		}


		/// <summary>
		/// Supplies the choices for BoundValue, as named by its ValueSet attribute: every entry of
		/// the definition's provider.
		/// </summary>
		public IReadSet GetBoundValues()
		{
			return Instance.VariableDefinition.LookupTableValueProvider.Entries ;
		}


	}

}
