using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Collections;
using Quavito.Goma;
using Quavito.Goma.Attributes;

using ixneVio.Api;

namespace ixneVio.Data
{
	/// <summary>
	/// Artikel: gehört genau zu Location und Node. Hat Id = ArticleNumber. Keine Artikelbestandteile, Artikelpool
	/// noch implementiert.
	/// Zugehörige Artikeldetails speichern Beschreibung und EM-Mapping Sonderheiten (Artikelstamm) bzw. Preislistenversion
	/// (Preisliste) bzw. Ladungsträgerinformationen (WM/NP) -> Ladungsträgerversion in Preisliste, Artikelstamm?
	/// </summary>
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("Article", typeof(Quavito.Goma.InstanceTable))]
	[Table("Article", typeof(Article))]
	[Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=DisplayName")]
    public class Article : ixneVio.Api.IMapObjectItem
	{
		
		public class Fields
		{
			public const string Oid = "Oid";
			public const string SupplierGLN = "SupplierGLN";
			public const string ManufacturerGLN = "ManufacturerGLN";
			public const string BuyerGLN = "BuyerGLN";
			public const string ArticleNumber = "ArticleNumber";
			public const string Details = "Details";
			public const string ArticleDescription = "ArticleDescription";
			public const string Node = "Node";
			public const string Location = "Location";
			public const string LastChange = "LastChange";
			public const string DisplayName = "DisplayName";
			public const string LastReceiveDate = "LastReceiveDate";
		}

        /// <summary>
        /// Record through which every persistent property below reads and writes.
        /// </summary>
        [Quavito.Goma.Attributes.DataField]
		IData _data;
		
		//diese ist hier in Kopie vorhanden um nicht lazy loading zu verwenden.
		private string _articleDescription;

		#region Properties

		[Column("Oid", Oid=true, Mandatory = true)]
		[PersistentField("Oid")]
		[ManagedField]
		public Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			get { return (Application)_data.Application; }
		}
		
		/// <summary>
		/// A GLN location number stored in up to 14 characters.
		/// </summary>
		[Column("SupplierGLN", DimensionOne = 14)]
		[PersistentField("SupplierGLN")]
		[ManagedField]
		[VisibilityContext("Detailed", 6)]
		public string SupplierGLN
		{
			get { return (string)_data["SupplierGLN"]; }
			set { _data["SupplierGLN"] = value; }
		}
		
		[Column("ManufacturerGLN", DimensionOne = 14)]
		[PersistentField("ManufacturerGLN")]
		[ManagedField]
		[VisibilityContext("Detailed", 5)]
		public string ManufacturerGLN
		{
			get { return (string)_data["ManufacturerGLN"]; }
			set { _data["ManufacturerGLN"] = value; }
		}

		[Column("BuyerGLN", DimensionOne = 14)]
		[PersistentField("BuyerGLN")]
		[ManagedField]
		[VisibilityContext("Detailed", 4)]
		public string BuyerGLN
		{
			get { return (string)_data["BuyerGLN"]; }
			set { _data["BuyerGLN"] = value; }
		}
		
		[Column("ArticleNumber", DimensionOne = 40)]
		[PersistentField("ArticleNumber")]
		[ManagedField]
		[VisibilityContext("Default", 1)]
		[VisibilityContext("Detailed", 1)]
		public string ArticleNumber
		{
			get { return (string)_data["ArticleNumber"]; }
			set { _data["ArticleNumber"] = value; }
		}

		// liefert alle Details aufesteigend nach GültigAb (aus DB gelesen -> immer gültige version immer im IReadSet an Index 0)
		[MapListType(typeof(ArticleDetail))]
		[Relationship(typeof(ArticleDetail), Container = true, Relation = true, PairField = "Article")]
		[Relation("ArticleDetailDetailsArticleArticle", typeof(ArticleDetail), Aggregation = true, Constraint = RelationConstraint.ClientCascade)]
		[PersistentField("Details")]
		[ManagedField]		
		[VisibilityContext("Default.TreeNode", 1)]
		[VisibilityContext("Detailed.TreeNode", 1)]
		public IReadSet Details
		{
			get { return (IReadSet)_data["Details"]; }
		}

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}

		/// <summary>
		/// nützliche Methode zum Zugriff aus View auf die Artikelbeschreibung (Mapping sAndSt usw.)
		/// die Versionshandhabung (zugreifen auf die richtige Version) wird im Artikel realisiert, 
		/// damit der Zugriff ohne LazyLoading sofort verfügbar steht.
		/// </summary>
		[ManagedField(ProxyField = true)]
		[VisibilityContext("Default", 2)]
		[VisibilityContext("Detailed", 2)]
		public string ArticleDescription
		{
			get
			{
				// Cached on first read from Details[0], so later detail changes are not reflected;
				// with no details it returns null and retries on the next read.
				if( _articleDescription == null && Details.Count > 0 )
				{
					_articleDescription = (Details[0] as ArticleDetail).ArticleDescription;
				}
				return _articleDescription;
			}
		}

		/// <summary>
		/// Initialize: results from the orication that the containing Location is contained within a Partner and a Node
		/// Initialisierung: der Artikel hängt an einen Location diese gehört immer im die Objekte Partner und Node...wenn
		/// ein Artikel angelegt wird, wird hier die komplette Beziehung geknüpft....auch wenn der Location eigentlich
		/// noch nicht geknüpft ist
		/// </summary>
		[ManagedMethod(MethodType.Initialize)]
		private void Initialize() {
			// Node has no setter; it is always taken from Location.Partner.Node, so Location and
			// its Partner must be set before initialization completes.
			_data["Node"] = this.Location.Partner.Node;
		}

		[Reference("NodeNodeArticleArticle", typeof(Node), Second = true, Bidirectional = false, Association = true)]
		[Column("Node_oid", Mandatory = true)]
		[PersistentField("Node")]
		[ManagedField(Mandatory = true)]
		[Relationship(typeof(Node), Reference = true)]
		public Node Node
		{
			get { return (Node)_data["Node"]; }
		}


		//Dazugehörige Location: Artikel macht nur insofern Sinn, als das einem bestimmten Knoten einer bestimmte 
		//Filiale (Location) als Auftraggeber zugeordnet ist.
		[Reference("ArticleArticlesLocationLocation", typeof(Location), Part = true)]
		[Column("Location_oid", Mandatory = true)]
		[PersistentField("Location")]
		[ManagedField(Mandatory = true)]
		[Relationship(typeof(Location), Part = true, Reference = true, PairField = "Articles")]
		public Location Location
		{
			get { return (Location)_data["Location"]; }
			set { _data["Location"] = value; }
		}

		/// <summary>
		/// Neues Detail zu diesem Artikel erstellen
		/// </summary>
		/// <returns>Neues Detail, noch nicht am Artikel angehängt</returns>
		[ManagedMethod(MethodType.Create, Property = "Details")]
		public ArticleDetail CreateDetail()
		{
			// Creates the detail as a part owned by this article and adds it to Details
			// immediately.
			ArticleDetail ad = (ArticleDetail)_data.Application.CreatePart(typeof(ArticleDetail), this);
			_data.Relations[Fields.Details].Add(ad);
			return ad;
		}
		
		#region Properties für TrackingFields

		/// <summary>
		/// Datum der letzte änderung in der Datenbank (nicht im Artikel!)
		/// </summary>
		[Column("LastReceiveDate")]
		[PersistentField("LastReceiveDate")]
		[ManagedField(Default="01/01/1980")]
		[VisibilityContext("Default", 10)]
		public DateTime LastReceiveDate
		{
			get { return (DateTime)_data["LastReceiveDate"]; }
			set { _data["LastReceiveDate"] = value; }
		}

		/// <summary>
		/// Datum der letzte Änderung im ixneVio-Datenmodell, zur Beachtung bei OnCommit, nur bei änderungen des 
		/// Objekts veränderung (siehe event OnCommit)
		/// </summary>
		[Column("LastChange")]
		[PersistentField("LastChange")]
		[ManagedField(Default="01/01/1980")]
		[VisibilityContext("Default", 4)]
		public DateTime LastChange
		{
			get { return (DateTime)_data["LastChange"]; }
			set { _data["LastChange"] = value; }
		}

		[ManagedMethod(MethodType.OnCommit)]
		private void OnCommit()
		{
			// Stamped on every commit of this article, overwriting any value set by hand.
			LastChange = DateTime.Now;
		}

		#endregion
		
		/// <summary>
		/// proxy property for dropdown collection
		/// </summary>
		[ManagedField(ProxyField = true)]
		public string DisplayName
		{
			get
			{
				// With no details this gives "number - " because the description is null.
				return ArticleNumber + " - " + ArticleDescription;
			}
		}

		/// <summary>
		/// ArticleDetail in den Artikelpool für den ixnevio-Inhalte-Baum des Kunden (Ladungsträgerinfos, AGB's...)
		/// </summary>
		[Relationship(typeof(ArticlePool), Container = true, Relation = true, PairField = "Article")]
		[VisibilityContext("Detailed", 7)]
		[Relation("ArticlePoolArticlePoolArticleArticle", typeof(ArticlePool), Aggregation = true )]
		[PersistentField("ArticlePool")]
		[ManagedField]
		public IReadSet ArticlePool
		{
			get { return (IReadSet)_data["ArticlePool"]; }
		}

		#endregion
		
	}
}
