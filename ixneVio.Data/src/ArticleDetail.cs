namespace ixneVio.Data
{
	using ixneVio.Api;
	using Quavito.Goma;
	using Quavito.Goma.Attributes;
	using Quavito.Collections;
	using Quavito.Eva;
	using Quavito.Eva.Attributes;
	using Quavito.Eva.Core;
	using Quavito.Eva.Core.Persistence;
	using System;
	
	/// <summary>
	/// Represents the ArticleDetail class.
	/// </summary>
	[PersistentClass("ArticleDetail", typeof(Quavito.Goma.InstanceTable))]
	[Table("ArticleDetail", typeof(ixneVio.Data.ArticleDetail))]
	[ManagedClass(Application=typeof(Application))]
	public class ArticleDetail : IMapObjectItem
	{
		/// <summary>
		/// Holds the value of the _data field.
		/// </summary>
		[DataField()]
		private Quavito.Eva.Core.IData _data;
		/// <summary>
		/// Specifies the names of the fields of the ArticleDetail class.
		/// </summary>
		/// <remarks>This information is useful using generic methods with field names.</remarks>
		public class Fields
		{
			/// <summary>
			/// Provides member name for the Oid persistent field.
			/// </summary>
			public const string Oid = "Oid";
			/// <summary>
			/// Provides member name for the Article persistent field.
			/// </summary>
			public const string Article = "Article";
			/// <summary>
			/// Provides member name for the Color persistent field.
			/// </summary>
			public const string Color = "Color";
			/// <summary>
			/// Provides member name for the FashionTheme persistent field.
			/// </summary>
			public const string FashionTheme = "FashionTheme";
			/// <summary>
			/// Provides member name for the Size persistent field.
			/// </summary>
			public const string Size = "Size";
			/// <summary>
			/// Provides member name for the Size2 persistent field.
			/// </summary>
			public const string Size2 = "Size2";
			/// <summary>
			/// Provides member name for the ProductGroup persistent field.
			/// </summary>
			public const string ProductGroup = "ProductGroup";
			/// <summary>
			/// Provides member name for the ArticleDescription persistent field.
			/// </summary>
			public const string ArticleDescription = "ArticleDescription";
			/// <summary>
			/// Provides member name for the ArticleNumber persistent field.
			/// </summary>
			public const string ArticleNumber = "ArticleNumber";
			/// <summary>
			/// Provides member name for the BrandName persistent field.
			/// </summary>
			public const string BrandName = "BrandName";
			/// <summary>
			/// Provides member name for the SubBrandName persistent field.
			/// </summary>
			public const string SubBrandName = "SubBrandName";
			/// <summary>
			/// Provides member name for the CustomsItemNumber persistent field.
			/// </summary>
			public const string CustomsItemNumber = "CustomsItemNumber";
			/// <summary>
			/// Provides member name for the OriginCountry persistent field.
			/// </summary>
			public const string OriginCountry = "OriginCountry";
			/// <summary>
			/// Provides member name for the Season persistent field.
			/// </summary>
			public const string Season = "Season";
			/// <summary>
			/// Provides member name for the ArticleClass persistent field.
			/// </summary>
			public const string ArticleClass = "ArticleClass";
			/// <summary>
			/// Provides member name for the MinimumOrderQuantity persistent field.
			/// </summary>
			public const string MinimumOrderQuantity = "MinimumOrderQuantity";
			/// <summary>
			/// Provides member name for the PackagingQuantity persistent field.
			/// </summary>
			public const string PackagingQuantity = "PackagingQuantity";
			/// <summary>
			/// Provides member name for the ArticleDetailPreislinien persistent field.
			/// </summary>
			public const string ArticleDetailPreislinien = "ArticleDetailPreislinien";
			/// <summary>
			/// Provides member name for the EffectivePurchasePrice persistent field.
			/// </summary>
			public const string EffectivePurchasePrice = "EffectivePurchasePrice";
			/// <summary>
			/// Provides member name for the ListPurchasePrice persistent field.
			/// </summary>
			public const string ListPurchasePrice = "ListPurchasePrice";
			/// <summary>
			/// Provides member name for the PurchasePriceCurrency persistent field.
			/// </summary>
			public const string PurchasePriceCurrency = "PurchasePriceCurrency";
			/// <summary>
			/// Provides member name for the SuggestedRetailPrice persistent field.
			/// </summary>
			public const string SuggestedRetailPrice = "SuggestedRetailPrice";
			/// <summary>
			/// Provides member name for the RetailPriceCurrency persistent field.
			/// </summary>
			public const string RetailPriceCurrency = "RetailPriceCurrency";
			/// <summary>
			/// Provides member name for the ValidFrom persistent field.
			/// </summary>
			public const string ValidFrom = "ValidFrom";
			/// <summary>
			/// Provides member name for the ValidTo persistent field.
			/// </summary>
			public const string ValidTo = "ValidTo";
			/// <summary>
			/// Provides member name for the CreationTime persistent field.
			/// </summary>
			public const string CreationTime = "CreationTime";
			/// <summary>
			/// Provides member name for the ModificationTime persistent field.
			/// </summary>
			public const string ModificationTime = "ModificationTime";
			/// <summary>
			/// Provides member name for the LastTouched persistent field.
			/// </summary>
			public const string LastTouched = "LastTouched";
			/// <summary>
			/// Provides member name for the BackendReference persistent field.
			/// </summary>
			public const string BackendReference = "BackendReference";
			/// <summary>
			/// Provides member name for the BackendAccepted persistent field.
			/// </summary>
			public const string BackendAccepted = "BackendAccepted";
			/// <summary>
			/// Provides member name for the BackendAcceptedTime persistent field.
			/// </summary>
			public const string BackendAcceptedTime = "BackendAcceptedTime";
			/// <summary>
			/// Provides member name for the Ean persistent field.
			/// </summary>
			public const string Ean = "Ean";
			/// <summary>
			/// Provides member name for the DTBProductGroup persistent field.
			/// </summary>
			public const string DTBProductGroup = "DTBProductGroup";
			/// <summary>
			/// Provides member name for the BTEProductGroup persistent field.
			/// </summary>
			public const string BTEProductGroup = "BTEProductGroup";
			/// <summary>
			/// Provides member name for the PosAction persistent field.
			/// </summary>
			public const string PosAction = "PosAction";
			/// <summary>
			/// Provides member name for the Node persistent field.
			/// </summary>
			public const string Node = "Node";
			/// <summary>
			/// Provides member name for the ColorAttribute persistent field.
			/// </summary>
			public const string ColorAttribute = "ColorAttribute";
			/// <summary>
			/// Provides member name for the SizeAttribute persistent field.
			/// </summary>
			public const string SizeAttribute = "SizeAttribute";
			/// <summary>
			/// Provides member name for the ProductGroupAttribute persistent field.
			/// </summary>
			public const string ProductGroupAttribute = "ProductGroupAttribute";
			/// <summary>
			/// Provides member name for the StandardProductGroup persistent field.
			/// </summary>
			public const string StandardProductGroup = "StandardProductGroup";
			/// <summary>
			/// Provides member name for the StandardColor persistent field.
			/// </summary>
			public const string StandardColor = "StandardColor";
			/// <summary>
			/// Provides member name for the StandardSize persistent field.
			/// </summary>
			public const string StandardSize = "StandardSize";
			/// <summary>
			/// Provides member name for the AdditionalScanCode persistent field.
			/// </summary>
			public const string AdditionalScanCode = "AdditionalScanCode";
			/// <summary>
			/// Provides member name for the ExtensionField1 persistent field.
			/// </summary>
			public const string ExtensionField1 = "ExtensionField1";
			/// <summary>
			/// Provides member name for the ExtensionField2 persistent field.
			/// </summary>
			public const string ExtensionField2 = "ExtensionField2";
			/// <summary>
			/// Provides member name for the ArticleEAN property.
			/// </summary>
			public const string ArticleEAN = "ArticleEAN";
			/// <summary>
			/// Provides member name for the ArticlePool property.
			/// </summary>
			public const string ArticlePool = "ArticlePool";
			/// <summary>
			/// Provides member name for the ArticleDetailCustomItems property.
			/// </summary>
			public const string ArticleDetailCustomItems = "ArticleDetailCustomItems";
			/// <summary>
			/// Provides member name for the ArticleDetailArticleText property.
			/// </summary>
			public const string ArticleDetailArticleText = "ArticleDetailArticleText";
		}
		/// <summary>
		/// The UID field getter and setter implementation.
		/// </summary>
		[PersistentField("Oid")]
		[ManagedField()]
		[Column("Oid", Oid = true, Mandatory = true)]
		public System.Guid Oid
		{
			get
			{
				// The unboxing cast throws if the stored value is null or not a Guid, since Guid
				// is a value type.
				var result = (System.Guid)_data["Oid"];
				return result;
			}
			set
			{
				_data["Oid"] = value;
			}
		}
		/// <summary>
		/// The Application field getter implementation.
		/// </summary>
		[MapIgnore]
		public ixneVio.Data.Application Application
		{
			get
			{
				// This returns the application that owns the underlying data. The factory methods
				// create their parts through it as well.
				return (ixneVio.Data.Application)_data.Application;
			}
		}
		/// <summary>
		/// The Article field getter and setter implementation.
		/// </summary>
		[PersistentField("Article")]
		[MapIgnore]
		[ManagedField(Mandatory = true)]
		[Column("Article_oid", Mandatory = true)]
		[Relationship(typeof(ixneVio.Data.Article), Part=true, Reference=true, PairField="Details")]
		[VisibilityContext("Default", 1)]
		[Reference("ArticleDetailDetailsArticleArticle", typeof(ixneVio.Data.Article), Part=true)]
		public ixneVio.Data.Article Article
		{
			get
			{
				// The Article is a mandatory part owner paired with the Article's Details
				// collection. Changing it moves this detail to another product but leaves
				// ArticleNumber and Node as they were copied at creation.
				var result = (ixneVio.Data.Article)_data["Article"];
				return result;
			}
			set
			{
				_data["Article"] = value;
			}
		}
		/// <summary>
		/// The FashionTheme field getter and setter implementation.
		/// </summary>
		[PersistentField("FashionTheme")]
		[ManagedField()]
		[Column("FashionTheme", DimensionOne = 40)]
		public string FashionTheme
		{
			get
			{
				var result = (string)_data["FashionTheme"];
				return result;
			}
			set
			{
				_data["FashionTheme"] = value;
			}
		}
		/// <summary>
		/// The Color field getter and setter implementation.
		/// </summary>
		[PersistentField("Color")]
		[ManagedField()]
		[Column("Color", DimensionOne = 40)]
		public string Color
		{
			get
			{
				var result = (string)_data["Color"];
				return result;
			}
			set
			{
				_data["Color"] = value;
			}
		}
		/// <summary>
		/// The Size field getter and setter implementation.
		/// </summary>
		[PersistentField("Size")]
		[ManagedField()]
		[Column("Size")]
		public string Size
		{
			get
			{
				var result = (string)_data["Size"];
				return result;
			}
			set
			{
				_data["Size"] = value;
			}
		}
		/// <summary>
		/// The Size2 field getter and setter implementation.
		/// </summary>
		[PersistentField("Size2")]
		[ManagedField()]
		[Column("Size2", DimensionOne = 40)]
		public string Size2
		{
			get
			{
				var result = (string)_data["Size2"];
				return result;
			}
			set
			{
				_data["Size2"] = value;
			}
		}
		/// <summary>
		/// The ProductGroup field getter and setter implementation.
		/// </summary>
		[PersistentField("ProductGroup")]
		[ManagedField()]
		[Column("ProductGroup", DimensionOne = 40)]
		public string ProductGroup
		{
			get
			{
				var result = (string)_data["ProductGroup"];
				return result;
			}
			set
			{
				_data["ProductGroup"] = value;
			}
		}
		/// <summary>
		/// The ArticleDescription field getter and setter implementation.
		/// </summary>
		[PersistentField("ArticleDescription")]
		[ManagedField(LookupField=true)]
		[Column("ArticleDescription")]
		public string ArticleDescription
		{
			get
			{
				var result = (string)_data["ArticleDescription"];
				return result;
			}
			set
			{
				_data["ArticleDescription"] = value;
			}
		}
		/// <summary>
		/// The ArticleNumber field getter and setter implementation.
		/// </summary>
		[PersistentField("ArticleNumber")]
		[ManagedField(LookupField=true)]
		[Column("ArticleNumber", DimensionOne = 40)]
		public string ArticleNumber
		{
			get
			{
				var result = (string)_data["ArticleNumber"];
				return result;
			}
			set
			{
				_data["ArticleNumber"] = value;
			}
		}
		/// <summary>
		/// The BrandName field getter and setter implementation.
		/// </summary>
		[PersistentField("BrandName")]
		[ManagedField()]
		[Column("BrandName", DimensionOne = 40)]
		public string BrandName
		{
			get
			{
				var result = (string)_data["BrandName"];
				return result;
			}
			set
			{
				_data["BrandName"] = value;
			}
		}
		/// <summary>
		/// The SubBrandName field getter and setter implementation.
		/// </summary>
		[PersistentField("SubBrandName")]
		[ManagedField()]
		[Column("SubBrandName", DimensionOne = 40)]
		public string SubBrandName
		{
			get
			{
				var result = (string)_data["SubBrandName"];
				return result;
			}
			set
			{
				_data["SubBrandName"] = value;
			}
		}
		/// <summary>
		/// The CustomsItemNumber field getter and setter implementation.
		/// </summary>
		[PersistentField("CustomsItemNumber")]
		[ManagedField()]
		[Column("CustomsItemNumber", DimensionOne = 20)]
		public string CustomsItemNumber
		{
			get
			{
				var result = (string)_data["CustomsItemNumber"];
				return result;
			}
			set
			{
				_data["CustomsItemNumber"] = value;
			}
		}
		/// <summary>
		/// The OriginCountry field getter and setter implementation.
		/// </summary>
		[PersistentField("OriginCountry")]
		[ManagedField()]
		[Column("OriginCountry", DimensionOne = 3)]
		public string OriginCountry
		{
			// The column allows 3 characters, and the same width is used for ArticleClass and both
			// currency fields. Longer values may be cut or rejected on save, depending on the
			// persistence layer.
			get
			{
				var result = (string)_data["OriginCountry"];
				return result;
			}
			set
			{
				_data["OriginCountry"] = value;
			}
		}
		/// <summary>
		/// The Season field getter and setter implementation.
		/// </summary>
		[PersistentField("Season")]
		[ManagedField()]
		[Column("Season", DimensionOne = 40)]
		public string Season
		{
			get
			{
				var result = (string)_data["Season"];
				return result;
			}
			set
			{
				_data["Season"] = value;
			}
		}
		/// <summary>
		/// The ArticleClass field getter and setter implementation.
		/// </summary>
		[PersistentField("ArticleClass")]
		[ManagedField()]
		[Column("ArticleClass", DimensionOne = 3)]
		public string ArticleClass
		{
			get
			{
				var result = (string)_data["ArticleClass"];
				return result;
			}
			set
			{
				_data["ArticleClass"] = value;
			}
		}
		/// <summary>
		/// The MinimumOrderQuantity field getter and setter implementation.
		/// </summary>
		[PersistentField("MinimumOrderQuantity")]
		[ManagedField()]
		[Column("MinimumOrderQuantity")]
		public System.Int32 MinimumOrderQuantity
		{
			get
			{
				// The cast to Int32 throws on a null store value rather than yielding 0. The same
				// applies to the other value-type getters in this class.
				var result = (System.Int32)_data["MinimumOrderQuantity"];
				return result;
			}
			set
			{
				_data["MinimumOrderQuantity"] = value;
			}
		}
		/// <summary>
		/// The PackagingQuantity field getter and setter implementation.
		/// </summary>
		[PersistentField("PackagingQuantity")]
		[ManagedField()]
		[Column("PackagingQuantity")]
		public System.Int32 PackagingQuantity
		{
			get
			{
				var result = (System.Int32)_data["PackagingQuantity"];
				return result;
			}
			set
			{
				_data["PackagingQuantity"] = value;
			}
		}
		/// <summary>
		/// The EffectivePurchasePrice field getter and setter implementation.
		/// </summary>
		[PersistentField("EffectivePurchasePrice")]
		[ManagedField()]
		[VisibilityContext("Default", 6)]
		[Column("EffectivePurchasePrice", DimensionOne = 10, DimensionTwo = 3)]
		public decimal EffectivePurchasePrice
		{
			get
			{
				// Stored with DimensionOne 10 and DimensionTwo 3, read as precision and scale, so
				// at most 7 integer digits and 3 decimals, e.g. 1234567.891.
				var result = (decimal)_data["EffectivePurchasePrice"];
				return result;
			}
			set
			{
				_data["EffectivePurchasePrice"] = value;
			}
		}
		/// <summary>
		/// The ListPurchasePrice field getter and setter implementation.
		/// </summary>
		[PersistentField("ListPurchasePrice")]
		[ManagedField()]
		[Column("ListPurchasePrice", DimensionOne = 10, DimensionTwo = 3)]
		public decimal ListPurchasePrice
		{
			get
			{
				var result = (decimal)_data["ListPurchasePrice"];
				return result;
			}
			set
			{
				_data["ListPurchasePrice"] = value;
			}
		}
		/// <summary>
		/// The PurchasePriceCurrency field getter and setter implementation.
		/// </summary>
		[PersistentField("PurchasePriceCurrency")]
		[ManagedField()]
		[Column("PurchasePriceCurrency", DimensionOne = 3)]
		public string PurchasePriceCurrency
		{
			get
			{
				var result = (string)_data["PurchasePriceCurrency"];
				return result;
			}
			set
			{
				_data["PurchasePriceCurrency"] = value;
			}
		}
		/// <summary>
		/// The SuggestedRetailPrice field getter and setter implementation.
		/// </summary>
		[PersistentField("SuggestedRetailPrice")]
		[ManagedField()]
		[VisibilityContext("Default", 7)]
		[Column("SuggestedRetailPrice", DimensionOne = 10, DimensionTwo = 3)]
		public decimal SuggestedRetailPrice
		{
			get
			{
				var result = (decimal)_data["SuggestedRetailPrice"];
				return result;
			}
			set
			{
				_data["SuggestedRetailPrice"] = value;
			}
		}
		/// <summary>
		/// The RetailPriceCurrency field getter and setter implementation.
		/// </summary>
		[PersistentField("RetailPriceCurrency")]
		[ManagedField()]
		[Column("RetailPriceCurrency", DimensionOne = 3)]
		public string RetailPriceCurrency
		{
			get
			{
				var result = (string)_data["RetailPriceCurrency"];
				return result;
			}
			set
			{
				_data["RetailPriceCurrency"] = value;
			}
		}
		/// <summary>
		/// The ValidFrom field getter and setter implementation.
		/// </summary>
		[PersistentField("ValidFrom")]
		[ManagedField()]
		[Column("ValidFrom")]
		public System.DateTime ValidFrom
		{
			get
			{
				// ValidFrom and ValidTo are stored independently. Nothing here keeps ValidFrom at
				// or before ValidTo.
				var result = (System.DateTime)_data["ValidFrom"];
				return result;
			}
			set
			{
				_data["ValidFrom"] = value;
			}
		}
		/// <summary>
		/// The ValidTo field getter and setter implementation.
		/// </summary>
		[PersistentField("ValidTo")]
		[ManagedField()]
		[Column("ValidTo")]
		public System.DateTime ValidTo
		{
			get
			{
				var result = (System.DateTime)_data["ValidTo"];
				return result;
			}
			set
			{
				_data["ValidTo"] = value;
			}
		}
		/// <summary>
		/// The CreationTime field getter and setter implementation.
		/// </summary>
		[PersistentField("CreationTime")]
		[ManagedField()]
		[Column("CreationTime")]
		public System.DateTime CreationTime
		{
			get
			{
				var result = (System.DateTime)_data["CreationTime"];
				return result;
			}
			set
			{
				_data["CreationTime"] = value;
			}
		}
		/// <summary>
		/// The ModificationTime field getter and setter implementation.
		/// </summary>
		[PersistentField("ModificationTime")]
		[ManagedField()]
		[Column("ModificationTime")]
		public System.DateTime ModificationTime
		{
			get
			{
				var result = (System.DateTime)_data["ModificationTime"];
				return result;
			}
			set
			{
				_data["ModificationTime"] = value;
				// Any change stamped later than the last backend acceptance clears
				// BackendAccepted, so a record must be accepted again after each edit. Setting
				// BackendAcceptedTime alone never sets the flag back to true.
				if (value > BackendAcceptedTime)
				{
					// Only the flag is cleared here. BackendAcceptedTime keeps its old value, so a
					// later ModificationTime that is still newer leaves the flag false again.
					BackendAccepted = false;
				}
			}
		}
		/// <summary>
		/// The LastTouched field getter and setter implementation.
		/// </summary>
		[PersistentField("LastTouched")]
		[ManagedField()]
		[Column("LastTouched")]
		public System.DateTime LastTouched
		{
			get
			{
				var result = (System.DateTime)_data["LastTouched"];
				return result;
			}
			set
			{
				_data["LastTouched"] = value;
			}
		}
		/// <summary>
		/// The BackendReference field getter and setter implementation.
		/// </summary>
		[PersistentField("BackendReference")]
		[ManagedField()]
		[Column("BackendReference", DimensionOne = 40)]
		public string BackendReference
		{
			get
			{
				var result = (string)_data["BackendReference"];
				return result;
			}
			set
			{
				_data["BackendReference"] = value;
			}
		}
		/// <summary>
		/// The BackendAccepted field getter and setter implementation.
		/// </summary>
		[PersistentField("BackendAccepted")]
		[ManagedField()]
		[Column("BackendAccepted")]
		public System.Boolean BackendAccepted
		{
			get
			{
				var result = (System.Boolean)_data["BackendAccepted"];
				return result;
			}
			set
			{
				_data["BackendAccepted"] = value;
			}
		}
		/// <summary>
		/// The BackendAcceptedTime field getter and setter implementation.
		/// </summary>
		[PersistentField("BackendAcceptedTime")]
		[ManagedField()]
		[Column("BackendAcceptedTime")]
		public System.DateTime BackendAcceptedTime
		{
			get
			{
				// This is the reference point for the ModificationTime setter. Setting it later
				// than ModificationTime does not by itself change BackendAccepted.
				var result = (System.DateTime)_data["BackendAcceptedTime"];
				return result;
			}
			set
			{
				_data["BackendAcceptedTime"] = value;
			}
		}
		/// <summary>
		/// The Delete instance method implementation.
		/// </summary>
		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			// This removes the persistent record through the data layer. What happens to owned
			// EAN, custom item, price line and text parts depends on the Aggregation relations
			// declared above.
			_data.Delete();
		}
		/// <summary>
		/// The Ean field getter and setter implementation.
		/// </summary>
		[PersistentField("Ean")]
		[ManagedField()]
		[VisibilityContext("Default", 5)]
		[Column("Ean", DimensionOne = 20)]
		public string Ean
		{
			get
			{
				var result = (string)_data["Ean"];
				return result;
			}
			set
			{
				_data["Ean"] = value;
			}
		}
		/// <summary>
		/// The DTBProductGroup field getter and setter implementation.
		/// </summary>
		[PersistentField("DTBProductGroup")]
		[ManagedField()]
		[Column("DTBProductGroup")]
		public System.Int32 DTBProductGroup
		{
			get
			{
				var result = (System.Int32)_data["DTBProductGroup"];
				return result;
			}
			set
			{
				_data["DTBProductGroup"] = value;
			}
		}
		/// <summary>
		/// The BTEProductGroup field getter and setter implementation.
		/// </summary>
		[PersistentField("BTEProductGroup")]
		[ManagedField()]
		[Column("BTEProductGroup")]
		public System.Int32 BTEProductGroup
		{
			get
			{
				var result = (System.Int32)_data["BTEProductGroup"];
				return result;
			}
			set
			{
				_data["BTEProductGroup"] = value;
			}
		}
		/// <summary>
		/// The PosAction field getter and setter implementation.
		/// </summary>
		[PersistentField("PosAction")]
		[ManagedField(Default=PositionAction.DeliverBackend)]
		[Column("PosAction")]
		public ixneVio.Api.PositionAction PosAction
		{
			get
			{
				// New records default to PositionAction.DeliverBackend through the ManagedField
				// default, not through this getter.
				var result = (ixneVio.Api.PositionAction)_data["PosAction"];
				return result;
			}
			set
			{
				_data["PosAction"] = value;
			}
		}
		/// <summary>
		/// The OnCommit instance method implementation.
		/// </summary>
		[ManagedMethod(MethodType.OnCommit)]
		private void OnCommit()
		{
			// The commit hook stamps the local clock through the ModificationTime setter, so a
			// commit normally also runs the BackendAccepted reset above. When the acceptance is
			// newer than the previous ModificationTime, the stamp is written to _data directly,
			// so that acceptance is kept by the save.
			var previous = _data["ModificationTime"] as System.DateTime?;
			if (Equals(_data["BackendAccepted"], true) && (previous == null || BackendAcceptedTime > previous.Value))
			{
				_data["ModificationTime"] = DateTime.Now;
			}
			else
			{
				ModificationTime = DateTime.Now;
			}
			// The parent Article's LastChange is set to the same instant as this detail, so
			// editing one variant counts as a change of the whole product. Article is mandatory,
			// so it is expected to be set here; a detail committed without one would fail on this
			// line.
			Article.LastChange = ModificationTime;
		}
		/// <summary>
		/// The Node field getter implementation.
		/// </summary>
		[PersistentField("Node")]
		[Reference("NodeNodeArticleDetailArticleDetail", typeof(ixneVio.Data.Node), Association=true, Second=true, Bidirectional=false)]
		[ManagedField(Mandatory=true)]
		[Column("Node_oid", Mandatory = true)]
		[Relationship(typeof(Node), Reference = true)]
		public ixneVio.Data.Node Node
		{
			get
			{
				// Read-only here; it is set once in Initialize from the parent Article's Node.
				var result = (ixneVio.Data.Node)_data["Node"];
				return result;
			}
		}
		/// <summary>
		/// The Initialize instance method implementation.
		/// </summary>
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize()
		{
			// Initialize copies ArticleNumber and Node from the parent Article once, at creation.
			// Later changes to the Article's number or node do not flow into existing details, so
			// Article must already be assigned when this hook runs.
			_data["ArticleNumber"] = Article.ArticleNumber;
			// Node has no setter on this class, so this copy from Article.Node is the only place
			// the shown code assigns it. It writes _data directly for that reason, and the column
			// is mandatory.
			_data["Node"] = Article.Node;
			// CreationTime uses DateTime.Now, local time, the same clock OnCommit uses for
			// ModificationTime. Comparisons between these stamps and BackendAcceptedTime only hold
			// if that value is also local.
			_data["CreationTime"] = DateTime.Now;
		}
		/// <summary>
		/// The ColorAttribute field getter and setter implementation.
		/// </summary>
		[PersistentField("ColorAttribute")]
		[Reference("ArticleDetailArticleDetailArticleAttributeColorAttribute", typeof(ixneVio.Data.ArticleAttribute), Association=true, First=true, Bidirectional=false)]
		[ManagedField()]
		[Column("ColorAttribute_oid")]
		[Relationship(typeof(ixneVio.Data.ArticleAttribute), Reference=true)]
		[VisibilityContext("Default", 2)]
		public ixneVio.Data.ArticleAttribute ColorAttribute
		{
			get
			{
				// ColorAttribute is a one-way reference that sits alongside the free-text Color.
				// Nothing here keeps the two in step, and the same holds for SizeAttribute and
				// ProductGroupAttribute.
				var result = (ixneVio.Data.ArticleAttribute)_data["ColorAttribute"];
				return result;
			}
			set
			{
				_data["ColorAttribute"] = value;
			}
		}
		/// <summary>
		/// The SizeAttribute field getter and setter implementation.
		/// </summary>
		[PersistentField("SizeAttribute")]
		[Reference("ArticleDetailArticleDetailArticleAttributeSizeAttribute", typeof(ixneVio.Data.ArticleAttribute), Association=true, First=true, Bidirectional=false)]
		[ManagedField()]
		[Column("SizeAttribute_oid")]
		[Relationship(typeof(ixneVio.Data.ArticleAttribute), Reference=true)]
		[VisibilityContext("Default", 3)]
		public ixneVio.Data.ArticleAttribute SizeAttribute
		{
			get
			{
				var result = (ixneVio.Data.ArticleAttribute)_data["SizeAttribute"];
				return result;
			}
			set
			{
				_data["SizeAttribute"] = value;
			}
		}
		/// <summary>
		/// The ProductGroupAttribute field getter and setter implementation.
		/// </summary>
		[PersistentField("ProductGroupAttribute")]
		[Reference("ArticleDetailArticleDetailArticleAttributeProductGroupAttribute", typeof(ixneVio.Data.ArticleAttribute), Association=true, First=true, Bidirectional=false)]
		[ManagedField()]
		[Column("ProductGroupAttribute_oid")]
		[Relationship(typeof(ixneVio.Data.ArticleAttribute), Reference=true)]
		[VisibilityContext("Default", 4)]
		public ixneVio.Data.ArticleAttribute ProductGroupAttribute
		{
			get
			{
				var result = (ixneVio.Data.ArticleAttribute)_data["ProductGroupAttribute"];
				return result;
			}
			set
			{
				_data["ProductGroupAttribute"] = value;
			}
		}
		/// <summary>
		/// The StandardProductGroup field getter and setter implementation.
		/// </summary>
		[PersistentField("StandardProductGroup")]
		[ManagedField()]
		[Column("StandardProductGroup")]
		public string StandardProductGroup
		{
			get
			{
				var result = (string)_data["StandardProductGroup"];
				return result;
			}
			set
			{
				_data["StandardProductGroup"] = value;
			}
		}
		/// <summary>
		/// The StandardColor field getter and setter implementation.
		/// </summary>
		[PersistentField("StandardColor")]
		[ManagedField()]
		[Column("StandardColor")]
		public string StandardColor
		{
			get
			{
				var result = (string)_data["StandardColor"];
				return result;
			}
			set
			{
				_data["StandardColor"] = value;
			}
		}
		/// <summary>
		/// The StandardSize field getter and setter implementation.
		/// </summary>
		[PersistentField("StandardSize")]
		[ManagedField()]
		[Column("StandardSize")]
		public string StandardSize
		{
			get
			{
				var result = (string)_data["StandardSize"];
				return result;
			}
			set
			{
				_data["StandardSize"] = value;
			}
		}
		/// <summary>
		/// The AdditionalScanCode field getter and setter implementation.
		/// </summary>
		[PersistentField("AdditionalScanCode")]
		[ManagedField()]
		[Column("AdditionalScanCode", DimensionOne = 25)]
		public string AdditionalScanCode
		{
			get
			{
				var result = (string)_data["AdditionalScanCode"];
				return result;
			}
			set
			{
				_data["AdditionalScanCode"] = value;
			}
		}
		/// <summary>
		/// The ExtensionField1 field getter and setter implementation.
		/// </summary>
		[PersistentField("ExtensionField1")]
		[ManagedField()]
		[Column("ExtensionField1")]
		public string ExtensionField1
		{
			get
			{
				var result = (string)_data["ExtensionField1"];
				return result;
			}
			set
			{
				_data["ExtensionField1"] = value;
			}
		}
		/// <summary>
		/// The ExtensionField2 field getter and setter implementation.
		/// </summary>
		[PersistentField("ExtensionField2")]
		[ManagedField()]
		[Column("ExtensionField2")]
		public string ExtensionField2
		{
			get
			{
				var result = (string)_data["ExtensionField2"];
				return result;
			}
			set
			{
				_data["ExtensionField2"] = value;
			}
		}
		/// <summary>
		/// The ArticleEAN property getter implementation.
		/// </summary>
		[PersistentField("ArticleEAN")]
		[Relation("ArticleEANArticleEANArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleEAN), Aggregation=true)]
		[ManagedField()]
		[Relationship(typeof(ixneVio.Data.ArticleEAN), Container = true, Relation=true, PairField="ArticleDetail")]
		[MapListType(typeof(ixneVio.Data.ArticleEAN))]
		public Quavito.Collections.IReadSet ArticleEAN
		{
			get
			{
				var result = (Quavito.Collections.IReadSet)_data["ArticleEAN"];
				return result;
			}
			// The empty setter leaves the collection unchanged on assignment. Entries are added
			// only through CreateArticleEAN.
			set
			{
				
			}
		}
		/// <summary>
		/// The CreateArticleEAN method implementation.
		/// </summary>
		[ManagedMethod(MethodType.Create, Property="ArticleEAN")]
		public ixneVio.Data.ArticleEAN CreateArticleEAN()
		{
			// The new part is created with this detail as its owner and then added to the
			// relation. Both steps are needed for the item to show in ArticleEAN; creating the
			// part alone would leave it outside the set.
			var result = (ixneVio.Data.ArticleEAN)_data.Application.CreatePart(typeof(ArticleEAN), this);
			_data.Relations["ArticleEAN"].Add(result);
			return result;
		}
		/// <summary>
		/// The ArticleDetailCustomItems property getter implementation.
		/// </summary>
		[PersistentField("ArticleDetailCustomItems")]
		[Relation("ArticleDetailCustomItemsArticleDetailCustomItemsArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleDetailCustomItems), Aggregation=true)]
		[ManagedField()]
		[Relationship(typeof(ixneVio.Data.ArticleDetailCustomItems), Container = true, Relation=true, PairField="ArticleDetail")]
		[MapListType(typeof(ixneVio.Data.ArticleDetailCustomItems))]
		public Quavito.Collections.IReadSet ArticleDetailCustomItems
		{
			get
			{
				var result = (Quavito.Collections.IReadSet)_data["ArticleDetailCustomItems"];
				return result;
			}
			// Assignment is ignored here too. Use CreateArticleDetailCustomItems to add entries.
			set
			{
				
			}
		}
		/// <summary>
		/// The CreateArticleDetailCustomItems method implementation.
		/// </summary>
		[ManagedMethod(MethodType.Create, Property="ArticleDetailCustomItems")]
		public ixneVio.Data.ArticleDetailCustomItems CreateArticleDetailCustomItems()
		{
			// Created as a part owned by this detail and added to the relation before being
			// returned.
			var result = (ixneVio.Data.ArticleDetailCustomItems)_data.Application.CreatePart(typeof(ArticleDetailCustomItems), this);
			_data.Relations["ArticleDetailCustomItems"].Add(result);
			return result;
		}
		/// <summary>
		/// The ArticleDetailPreislinien property getter implementation.
		/// </summary>
		[PersistentField("ArticleDetailPreislinien")]
		[Relation("ArticleDetailPreislinienArticleDetailPreislinienArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleDetailPreislinien), Aggregation=true)]
		[ManagedField()]
		[Relationship(typeof(ixneVio.Data.ArticleDetailPreislinien), Container = true, Relation=true, PairField="ArticleDetailPreislinien")]
		[MapListType(typeof(ixneVio.Data.ArticleDetailPreislinien))]
		public Quavito.Collections.IReadSet ArticleDetailPreislinien
		{
			// Unlike the other collections this one has no setter, and its PairField names the
			// collection itself rather than "ArticleDetail".
			get
			{
				var result = (Quavito.Collections.IReadSet)_data["ArticleDetailPreislinien"];
				return result;
			}
		}
		/// <summary>
		/// The CreateArticleDetailPreislinien method implementation.
		/// </summary>
		[ManagedMethod(MethodType.Create, Property="ArticleDetailPreislinien")]
		public ixneVio.Data.ArticleDetailPreislinien CreateArticleDetailPreislinien()
		{
			// Owner and relation membership are both set here, as for the other factory methods.
			// The returned line is already in ArticleDetailPreislinien.
			var result = (ixneVio.Data.ArticleDetailPreislinien)_data.Application.CreatePart(typeof(ArticleDetailPreislinien), this);
			_data.Relations["ArticleDetailPreislinien"].Add(result);
			return result;
		}
		/// <summary>
		/// The ArticleDetailArticleText property getter implementation.
		/// </summary>
		[PersistentField("ArticleDetailArticleText")]
		[Relation("ArticleDetailArticleTextArticleDetailArticleTextArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleDetailArticleText), Aggregation=true)]
		[ManagedField()]
		[Relationship(typeof(ixneVio.Data.ArticleDetailArticleText), Container = true, Relation=true, PairField="ArticleDetail")]
		[MapListType(typeof(ixneVio.Data.ArticleDetailArticleText))]
		public Quavito.Collections.IReadSet ArticleDetailArticleText
		{
			get
			{
				var result = (Quavito.Collections.IReadSet)_data["ArticleDetailArticleText"];
				return result;
			}
			// Assignment is ignored. Entries come from CreateArticleDetailArticleText.
			set
			{
				
			}
		}
		/// <summary>
		/// The CreateArticleDetailArticleText method implementation.
		/// </summary>
		[ManagedMethod(MethodType.Create, Property="ArticleDetailArticleText")]
		public ixneVio.Data.ArticleDetailArticleText CreateArticleDetailArticleText()
		{
			// Created as a part owned by this detail and added to the relation before being
			// returned.
			var result = (ixneVio.Data.ArticleDetailArticleText)_data.Application.CreatePart(typeof(ArticleDetailArticleText), this);
			_data.Relations["ArticleDetailArticleText"].Add(result);
			return result;
		}
	}
}
