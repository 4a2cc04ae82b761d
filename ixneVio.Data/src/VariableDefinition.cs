/*
 * Describes one named variable attached to a Node and creates its per-location VariableInstance
 * values. Every persistent property reads and writes the shared IData store under a string key
 * that matches a constant in Fields. The attributes declare the columns, the relationships and
 * which managed methods the framework calls. CreateVariableInstance seeds a new instance from
 * DefaultValue and Type. Type also decides, through CanEditLookupTableValueProvider, whether a
 * LookupTableValueProvider may be set, and GetValueProviders supplies the choices for it.
 */
using System ;
using System.ComponentModel ;
using Quavito.Eva ;
using Quavito.Eva.Attributes ;
using Quavito.Eva.Core ;
using Quavito.Eva.Core.Formatters ;
using Quavito.Goma.Attributes ;
using Quavito.Collections ;

namespace ixneVio.Data
{
	[ Table( "VariableDefinition", typeof( VariableDefinition ) ) ]
	[ Resource( "SingleIcon", ResourceType.Icon, "VariableDefinitionSingleIcon" ) ]
	[ Formatter( typeof( DefaultClassFormatter ), "DescribingField=Name" ) ]
	[ ManagedClass( Application = typeof( Application ) ) ]
	[ PersistentClass( "VariableDefinition", typeof( Quavito.Goma.InstanceTable ) ) ]
	public class VariableDefinition
	{
		/// <summary>
		/// Field-name keys for this class; each must equal the string used with _data in the
		/// matching property, so renaming only one side breaks lookups.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string Node = "Node";
			public const string Name = "Name";
			public const string Type = "Type";
			public const string Description = "Description";
			public const string DefaultValue = "DefaultValue" ;
			public const string IsSystemLocationBindable = "IsSystemLocationBindable" ;
			public const string IsTradingPartnerLocationBindable = "IsTradingPartnerLocationBindable" ;
			public const string Instances = "Instances";
			public const string LookupTableValueProvider = "LookupTableValueProvider" ;
		}


		/// <summary>
		/// The only state of the class; every property is a typed cast over this store.
		/// </summary>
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

		/// <summary>
		/// Mandatory owning reference: Part=true together with PairField VariableDefinitions ties
		/// this definition into its Node's VariableDefinitions collection.
		/// </summary>
		[ Column( "Node_oid", Mandatory = true ) ]
		[ Reference( "VariableDefinitionVariableDefinitionsNodeNode", typeof( Node ), Part=true ) ]
		[ PersistentField( "Node" ) ]
		[ ManagedField( Mandatory=true ) ]
		[ Relationship( typeof( ixneVio.Data.Node ), Reference=true, Part=true, PairField="VariableDefinitions" ) ]
		public ixneVio.Data.Node Node
		{
			get { return (ixneVio.Data.Node)_data[ "Node" ] ; }
			set { _data[ "Node" ] = value ; }
		}


		/// <summary>
		/// Deletion is allowed only when the owning Node reports the CanEditJobs right; Node must
		/// be set, since it is dereferenced here.
		/// </summary>
		[ ManagedMethod( MethodType.CanDelete ) ]
		public bool CanDelete()
		{
			if ( Node.HasRight( "CanEditJobs" ) ) return true ;
			return false;
		}
        [ ManagedMethod( MethodType.Delete ) ]
        public void Delete()
		{
			_data.Delete() ;
		}

		[ Column( "Name", Mandatory = true ) ]
		[ PersistentField( "Name" ) ]
		[ VisibilityContext( "Lookup", 10 ) ]
		[ VisibilityContext( "Default", 10 ) ]
		[ ManagedField( Mandatory=true ) ]
		public string Name
		{
			get { return (string)_data[ "Name" ] ; }
			set { _data[ "Name" ] = value ; }
		}

		/// <summary>
		/// An instance's Value is a single string in every case: Flag holds a boolean written as
		/// text, Text holds free text, and BoundValue holds a value matched against
		/// LookupTableValueProvider entries.
		/// </summary>
		public enum VarType
		{
			Flag,
			Text,
			BoundValue,
		}
		[ Column( "Type", Mandatory = true ) ]
		[ PersistentField( "Type" ) ]
		[ VisibilityContext( "Lookup", 20 ) ]
		[ VisibilityContext( "Default", 20 ) ]
		[ ManagedField( Mandatory=true, Default=VarType.Flag ) ]
		public VarType Type
		{
			get { return (VarType)_data[ "Type" ] ; }
			set { _data[ "Type" ] = value ; }
		}

		[ Column( "Description", DimensionOne=256 ) ]
		[ PersistentField( "Description" ) ]
		[ VisibilityContext( "Default", 30 ) ]
		[ ManagedField() ]
		public string Description
		{
			get { return (string)_data[ "Description" ] ; }
			set { _data[ "Description" ] = value ; }
		}

		/// <summary>
		/// Copied into the Value of each instance made by CreateVariableInstance.
		/// </summary>
		[ Column( "DefaultValue", DimensionOne=256 ) ]
		[ PersistentField( "DefaultValue" ) ]
		[ VisibilityContext( "Default", 60 ) ]
		[ ManagedField() ]
		public string DefaultValue
		{
			get { return (string)_data[ "DefaultValue" ] ; }
			set { _data[ "DefaultValue" ] = value ; }
		}

		[ Column( "IsSystemLocationBindable" ) ]
		[ PersistentField( "IsSystemLocationBindable" ) ]
		[ VisibilityContext( "Default", 40 ) ]
		[ ManagedField() ]
		public bool IsSystemLocationBindable
		{
			get { return (bool)_data[ "IsSystemLocationBindable" ] ; }
			set { _data[ "IsSystemLocationBindable" ] = value ; }
		}

		[ Column( "IsTradingPartnerLocationBindable" ) ]
		[ PersistentField( "IsTradingPartnerLocationBindable" ) ]
		[ VisibilityContext( "Default", 50 ) ]
		[ ManagedField() ]
		public bool IsTradingPartnerLocationBindable
		{
			get { return (bool)_data[ "IsTradingPartnerLocationBindable" ] ; }
			set { _data[ "IsTradingPartnerLocationBindable" ] = value ; }
		}


		/// <summary>
		/// Read-only here; new members are added by CreateVariableInstance, and each one pairs back
		/// through VariableInstance.VariableDefinition.
		/// </summary>
		[ Relation( "VariableInstanceInstancesVariableDefinitionVariableDefinition", typeof( VariableInstance ), Aggregation=true ) ]
		[ PersistentField( "Instances" ) ]
		[ ManagedField() ]
		[ Relationship( typeof( VariableInstance ), Container=true, Relation=true, PairField="VariableDefinition" ) ]
		public IReadSet Instances
		{
			get { return (IReadSet)_data[ "Instances" ] ; }
		}

		/// <summary>
		/// Builds the instance as a part of this definition for the given location, seeds its
		/// value, then adds it to Instances, so the caller gets it already attached.
		/// </summary>
		[ ManagedMethod( MethodType.Create, Property="Instances" ) ]
		public VariableInstance CreateVariableInstance( Location loc )
		{
			VariableInstance variableinstance = (VariableInstance)Application.CreatePart( typeof( ixneVio.Data.VariableInstance ), this, loc ) ;
			// The default is copied first so that a non-empty Flag default is kept; only a null or
			// empty one is replaced. For example, a null DefaultValue on a Flag definition gives
			// Value "True" through SetValue(true), while a DefaultValue of "false" stays as it is.
			variableinstance.Value = DefaultValue ;
			if ( this.Type == VarType.Flag )
			{
				if ( variableinstance.Value == null || variableinstance.Value == string.Empty ) variableinstance.SetValue( true ) ;
			}

			_data.Relations[ "Instances" ].Add( variableinstance ) ;
			return variableinstance ;
		}

		/// <summary>
		/// ValueSet names GetValueProviders as the method that supplies the choices, and
		/// CanEditLookupTableValueProvider gates changes; VariableInstanceView reads this provider
		/// to resolve BoundValue.
		/// </summary>
		[Column("LookupTableValueProvider_oid")]
		[Reference("VariableDefinitionVariableDefinitionLookupTableValueProviderLookupTableValueProvider", typeof(Data.LookupTableValueProvider), Association=true, First=true, Bidirectional=false)]
		[PersistentField("LookupTableValueProvider")]
		[ManagedField()]
		[ValueSet( "GetValueProviders", ImplicitValidation=false )]
		[Relationship( typeof( Data.LookupTableValueProvider ), Reference=true )]
		public Data.LookupTableValueProvider LookupTableValueProvider
		{
			get
			{
				return (Data.LookupTableValueProvider)_data["LookupTableValueProvider"] ;
			}
			set
			{
				_data["LookupTableValueProvider"] = value ;
			}
		}

		/// <summary>
		/// Only BoundValue definitions may change the provider; Flag and Text definitions return
		/// false.
		/// </summary>
		[ ManagedMethod( MethodType.CanChange, Property="LookupTableValueProvider" ) ]
		public bool CanEditLookupTableValueProvider()
		{
			return Type == VarType.BoundValue ;
		}

		/// <summary>
		/// The choices come from Application.Node, not from this definition's Node property.
		/// </summary>
		public IReadSet GetValueProviders()
		{
			return Application.Node.ValueProviders ;
		}

	}
}
