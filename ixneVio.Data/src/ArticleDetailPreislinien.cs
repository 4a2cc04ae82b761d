/*
 * Holds one price line of an ArticleDetail: purchase, list and retail prices with their currency
 * codes, tied both to the owning ArticleDetail and to a Preislinien record. All data sits in the
 * IData store in _data and is read and written by string key. The only derived value is
 * Preislinie, taken from the linked Preislinien's Bezeichnung. OnCommit stamps ModificationTime,
 * while CreateTime is only assigned from outside this class. Delete hands removal to the store.
 */
using System;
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
		"ArticleDetailPreislinien",
		typeof(Quavito.Goma.InstanceTable))]
	[Table(
		"ArticleDetailPreislinien",
		typeof(ArticleDetailPreislinien))]
	[ManagedClass(Application = typeof(Application))]
	public class ArticleDetailPreislinien : IMapObjectItem
	{
		[DataField]
		private IData _data;
		/// <summary>
		/// Public key names, one per persisted field. Each must match the literal in the matching
		/// property's indexer, which repeats the text instead of using the constant.
		/// </summary>
		public class Fields
		{
            public const string Oid = "Oid";
            public const string EffectivePurchasePrice = "EffectivePurchasePrice";
            public const string ListPurchasePrice = "ListPurchasePrice";
            public const string ListPriceCurrency = "ListPriceCurrency";
            public const string PurchasePriceCurrency = "PurchasePriceCurrency";
            public const string SuggestedRetailPrice = "SuggestedRetailPrice";
            public const string RetailPriceCurrency = "RetailPriceCurrency";
            public const string ArticleDetail = "ArticleDetail";
            public const string Preislinien = "Preislinien";
            public const string ModificationTime = "ModificationTime";
            public const string CreateTime = "CreateTime";
		}

		/// <summary>
		/// Public and writable here, so callers can set the record key directly. A missing key
		/// throws when it is unboxed to Guid.
		/// </summary>
		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField( )]
		[PersistentField("Oid")]
		[MapIgnore]
		public System.Guid Oid
		{
			get {
				return ((Guid)_data["Oid"]);
			}
			set {
				_data["Oid"] = value;
			}
		}
		
		/// <summary>
		/// Casts the store's application object to the concrete ixneVio.Data.Application, so the
		/// cast throws InvalidCastException if the store holds some other type.
		/// </summary>
		[MapIgnore]
		public ixneVio.Data.Application Application
		{
			get {
				return ((ixneVio.Data.Application)(_data.Application));
			}
		}
		
		[Column("ArticleDetail_oid", Mandatory = true)]
		[ManagedField(  Mandatory = true)]
		[PersistentField("ArticleDetail")]
		[MapIgnore]
		[Relationship(
			typeof(ixneVio.Data.ArticleDetail),
			Part=true,
			Reference=true,
		 PairField="ArticleDetailPreislinien")]
		[Reference(
		"ArticleDetailPreislinienArticleDetailPreislinienArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleDetail),
		Part = true)]
		public ArticleDetail ArticleDetail
		{
			get {
				return ((ArticleDetail)_data["ArticleDetail"]);
			}
			set {
				_data["ArticleDetail"] = value;
			}
		}

		/// <summary>
		/// Computed from the linked Preislinien instead of stored, since it carries no persistence
		/// attributes. The getter throws NullReferenceException while no Preislinien is linked.
		/// </summary>
		public string Preislinie
		{
			get
			{
				return this.Preislinien.Bezeichnung;
			}
			set
			{
			}
		}

		/// <summary>
		/// A second mandatory reference besides ArticleDetail. Its PairField is Preislinien,
		/// whereas the ArticleDetail link pairs with ArticleDetailPreislinien.
		/// </summary>
		[Column("Preislinien_oid", Mandatory = true)]
		[ManagedField(  Mandatory = true)]
		[VisibilityContext("Default", 1)]
		[PersistentField("Preislinien")]
		[Relationship(
			typeof(ixneVio.Data.Preislinien),
			Part=true,
			Reference=true,
		 PairField="Preislinien")]
		[Reference(
		"ArticleDetailPreislinienArticleDetailPreislinienPreislinienPreislinien", typeof(ixneVio.Data.Preislinien),
		Part = true)]
		[MapIgnore]
		public Preislinien Preislinien
		{
			get {
				return ((Preislinien)_data["Preislinien"]);
			}
			set {
				_data["Preislinien"] = value;
			}
		}
		
		/// <summary>
		/// The decimal properties unbox directly, so a read throws instead of yielding zero if the
		/// store holds null for a price.
		/// </summary>
		[Column("EffectivePurchasePrice", DimensionOne = 10, DimensionTwo = 3)]
		[ManagedField()]
		[VisibilityContext("Default", 2)]
		[PersistentField("EffectivePurchasePrice")]
		public decimal EffectivePurchasePrice
		{
			get {
				return ((decimal)_data["EffectivePurchasePrice"]);
			}
			set {
				_data["EffectivePurchasePrice"] = value;
			}
		}
		
		[Column("ListPurchasePrice", DimensionOne = 10, DimensionTwo = 3)]
		[ManagedField()]
		[VisibilityContext("Default", 4)]
		[PersistentField("ListPurchasePrice")]
		public decimal ListPurchasePrice
		{
			get {
				return ((decimal)_data["ListPurchasePrice"]);
			}
			set {
				_data["ListPurchasePrice"] = value;
			}
		}
		
		[Column("ListPriceCurrency", DimensionOne = 3)]
		[ManagedField()]
		[VisibilityContext("Default", 4)]
		[PersistentField("ListPriceCurrency")]
		public string ListPriceCurrency
		{
			get {
				return ((string)_data["ListPriceCurrency"]);
			}
			set {
				_data["ListPriceCurrency"] = value;
			}
		}
		
		[Column("PurchasePriceCurrency", DimensionOne = 3)]
		[ManagedField()]
		[VisibilityContext("Default", 3)]
		[PersistentField("PurchasePriceCurrency")]
		public string PurchasePriceCurrency
		{
			get {
				return ((string)_data["PurchasePriceCurrency"]);
			}
			set {
				_data["PurchasePriceCurrency"] = value;
			}
		}
		
		[Column("SuggestedRetailPrice", DimensionOne = 10, DimensionTwo = 3)]
		[ManagedField()]
		[VisibilityContext("Default", 5)]
		[PersistentField("SuggestedRetailPrice")]
		public decimal SuggestedRetailPrice
		{
			get {
				return ((decimal)_data["SuggestedRetailPrice"]);
			}
			set {
				_data["SuggestedRetailPrice"] = value;
			}
		}
		
		[Column("ModificationTime")]
		[ManagedField(  )]
		[PersistentField("ModificationTime")]
		public System.DateTime ModificationTime
		{
			get {
				return ((DateTime)_data["ModificationTime"]);
			}
			set {
				_data["ModificationTime"] = value;
			}
		}
		
		[Column("CreateTime")]
		[ManagedField(  )]
		[PersistentField("CreateTime")]
		public System.DateTime CreateTime
		{
			get {
				return ((DateTime)_data["CreateTime"]);
			}
			set {
				_data["CreateTime"] = value;
			}
		}

		/// <summary>
		/// Sets ModificationTime to local time (DateTime.Now, not UTC) each time this OnCommit hook
		/// runs. It writes through the property, so the stamp lands in the same store as the other
		/// fields.
		/// </summary>
		[ManagedMethod(MethodType.OnCommit)]
		void OnCommit()
		{
			ModificationTime = DateTime.Now;
		}
		

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}		
		
		/// <summary>
		/// Stored independently of the price fields. Nothing in this class checks or converts
		/// between the three currency codes.
		/// </summary>
		[Column("RetailPriceCurrency", DimensionOne = 3)]
		[ManagedField()]
		[VisibilityContext("Default", 6)]
		[PersistentField("RetailPriceCurrency")]
		public string RetailPriceCurrency
		{
			get {
				return ((string)_data["RetailPriceCurrency"]);
			}
			set {
				_data["RetailPriceCurrency"] = value;
			}
		}
	}
}
