/*
 * Stores one subscription filter for a Location: a field name and a value, with the Location's
 * Node stored when the record is initialized. GetFieldNames supplies the fixed choices for
 * FieldName. GetValueList builds the choices for Value from a lookup table found on the Location
 * according to FieldName, always including the wildcard "*". Both lists are wired to their
 * properties by method name in the ValueSet attributes. Node has no setter, so the direct write to
 * _data in Initialize is the only place in this class that sets it.
 */
using System;
using System.Drawing;
using Quavito.Collections;
using Set = Quavito.Collections.Set;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Services;
using Quavito.Eva.Core.Persistence;
using IData = Quavito.Eva.Core.IData;
using Quavito.Goma.Attributes;
using Quavito.Goma;
using ixneVio;
using ixneVio.Api;
namespace ixneVio.Data
{
	[PersistentClass(
		"ArticleSubscription",
		typeof(Quavito.Goma.InstanceTable))]
	[Table(
		"ArticleSubscription",
		typeof(ArticleSubscription))]
	[ManagedClass(Application = typeof(Application))]
	public class ArticleSubscription
	{
		[DataField]
		private IData _data;
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string FieldName = "FieldName";
			public const string Value = "Value";
			public const string Node = "Node";
			public const string Location = "Location";
		}

		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField( )]
		[PersistentField("Oid")]
		private System.Guid Oid
		{
			get {
				return ((Guid)_data["Oid"]);
			}
			set {
				_data["Oid"] = value;
			}
		}
		
		public Application Application
		{
			get {
				return ((ixneVio.Data.Application)(_data.Application));
			}
		}
		
		/// <summary>
		/// The provider methods are named as strings in the ValueSet attributes, so renaming
		/// GetFieldNames or GetValueList breaks the link without a compiler error.
		/// </summary>
		[ManagedField()]
		[VisibilityContext("Default", 1)]
		[PersistentField("FieldName")]
		[Column("FieldName")]
		[VisibilityContext("Detailed", 3)]
		[ValueSet("GetFieldNames")]
		public string FieldName
		{
			get {
				return ((string)_data["FieldName"]);
			}
			set {
				_data["FieldName"] = value;
			}
		}
		
		/// <summary>
		/// ImplicitValidation is false on this value set, unlike the default used for FieldName.
		/// </summary>
		[ManagedField()]
		[VisibilityContext("Default", 2)]
		[PersistentField("Value")]
		[Column("Value")]
		[VisibilityContext("Detailed", 4)]
		[ValueSet("GetValueList", ImplicitValidation=false)]
		public string Value
		{
			get {
				return ((string)_data["Value"]);
			}
			set {
				_data["Value"] = value;
			}
		}

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

		/// <summary>
		/// Returns a new set of six fixed names on every call. Only three of them, ProductGroup,
		/// Color and Size, have a case in GetValueList.
		/// </summary>
		public IReadSet GetFieldNames()
		{
		Set valueList = new Set();
		valueList.Insert("ArticleNumber");
		valueList.Insert("DTBProductGroup");
		valueList.Insert("BTEProductGroup");
		valueList.Insert("ProductGroup");
		valueList.Insert("Color");
		valueList.Insert("Size");
		return valueList;
		}
		
		public IReadSet GetValueList()
		{
        // With no field chosen there is no list at all: the result is null, not an empty set.
        if (FieldName == null || FieldName.Length == 0)
        {
            return null;
        }
        LookupTable lookup = null;
        // A field without a case (ArticleNumber, DTBProductGroup, BTEProductGroup or any other
        // text) leaves lookup null, so the result is just {"*"}. For "Color", the result is "*"
        // plus the Key of every entry in the Location's table of type ixneVio.Retail.Color. A null
        // Location throws NullReferenceException here.
        switch (FieldName)
        {
            case "ProductGroup":
                lookup = this.Location.FindLookupTableByType("ixneVio.Retail.ProductGroup");
                break;
            case "Color":
                lookup = this.Location.FindLookupTableByType("ixneVio.Retail.Color");
                break;
            case "Size":
                lookup = this.Location.FindLookupTableByType("ixneVio.Retail.Size");
                break;
        }
        Set valueList = new Set();
        // The wildcard is inserted first and stays in the result even when no lookup table is
        // found.
        valueList.Insert("*");
        if (lookup != null)
        {
            foreach (LookupTableEntry entry in lookup.Entries)
            {
                valueList.Insert(entry.Key);
            }
        }
        return valueList;
		}
		
		[ManagedField( Mandatory = true)]
		[PersistentField("Node")]
		[VisibilityContext("Detailed", 1)]
		[Column("Node_oid", Mandatory = true)]
		[Relationship(
			typeof(ixneVio.Data.Node),
			Reference=true)]
		[Reference(
		"NodeNodeArticleSubscriptionArticleSubscription", typeof(ixneVio.Data.Node),
		Association = true, Second = true, Bidirectional = false)]
		public Node Node
		{
			get {
				return ((Node)_data["Node"]);
			}
		}
		
		/// <summary>
		/// Reads Location, so Location must already be set when this runs, or .Node throws
		/// NullReferenceException. The Node is stored once, and nothing in this class updates it if
		/// Location changes later.
		/// </summary>
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize()
		{
			_data["Node"] = this.Location.Node;
		}
		
		[Column("Location_oid", Mandatory = true)]
		[ManagedField(  Mandatory = true)]
		[Relationship(
			typeof(ixneVio.Data.Location),
			Part=true,
			Reference=true,
		 PairField="ArticleSubscriptions")]
		[Reference(
		"ArticleSubscriptionArticleSubscriptionsLocationLocation", typeof(ixneVio.Data.Location),
		Part = true)]
		[PersistentField("Location")]
		public Location Location
		{
			get {
				return ((Location)_data["Location"]);
			}
			set {
				_data["Location"] = value;
			}
		}
	}
}
