/*
 * Maps three persistent classes onto an indexed data object: an article text per language, a
 * partner language, and a tree of price lines. Each instance keeps every value in its _data field
 * under a string key, and each property casts what that key holds or writes the value back.
 * Attributes declare the tables, the columns, the mandatory fields and the paired relationships,
 * and both ends of each link carry the same relation name. An ArticleDetailArticleText points to
 * one PartnerLanguage, which lists its texts in return, and a Preislinien points to an optional
 * parent and lists its children. The only computed value is a price line's Level, which is written
 * as a side effect of assigning ParentPreislinie.
 */
using System;

using ixneVio.Api;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Goma.Attributes;
namespace ixneVio.Data
{
    /// <summary>
    /// One text record for an ArticleDetail in one PartnerLanguage, holding the product group, the
    /// color description, and the long and short article texts.
    /// </summary>
    [Table("ArticleDetailArticleText", typeof(ArticleDetailArticleText))]
    [PersistentClass("ArticleDetailArticleText", typeof(Quavito.Goma.InstanceTable))]
    [ManagedClass(Application = typeof(Application))]
    public class ArticleDetailArticleText : ixneVio.Api.IMapObjectItem
    {
        /// <summary>
        /// Holds all field values of this instance, and every property below reads and writes it by
        /// key. Each key in Fields matches the PersistentField name of the property that uses it.
        /// </summary>
        [DataField]
        private Quavito.Eva.Core.IData _data;
        /// <summary>
        /// Keys into _data. Oid is internal while the others are public, so only code in this
        /// assembly can name the identifier key.
        /// </summary>
        public class Fields
        {
            internal const string Oid = "Oid";
            public const string PartnerLanguage = "PartnerLanguage";
            public const string ArticleDetail = "ArticleDetail";
            public const string ArticleText = "ArticleText";
            public const string ArticleShortText = "ArticleShortText";
            public const string ColorDescription = "ColorDescription";
            public const string ProductGroup = "ProductGroup";
        }
        /// <summary>
        /// This property is private, so the identifier is not on the class's public surface,
        /// although its column is mandatory and flagged as the Oid. The getter unboxes to Guid, so
        /// the stored value must be a Guid.
        /// </summary>
        [Column("Oid", Mandatory = true, Oid = true)]
        [ManagedField(Mandatory = true)]
        [PersistentField("Oid")]
        private System.Guid Oid
        {
            get { return (System.Guid)_data[Fields.Oid]; }
            set { _data[Fields.Oid] = value; }
        }
        [MapIgnore]
        [PersistentField("ArticleDetail")]
        [Column("ArticleDetail_oid", Mandatory = true)]
        [Relationship(typeof(ixneVio.Data.ArticleDetail), Part = true, Reference = true, PairField = "ArticleDetailArticleText")]
        [ManagedField(Mandatory = true)]
        [Reference("ArticleDetailArticleTextArticleDetailArticleTextArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleDetail), Part = true)]
        public ixneVio.Data.ArticleDetail ArticleDetail
        {
            get { return (ArticleDetail)_data[Fields.ArticleDetail]; }
            set
            {
                _data[Fields.ArticleDetail] = value;
            }
        }
        /// <summary>
        /// Read through the linked PartnerLanguage on every call, so it follows any reassignment of
        /// PartnerLanguage. The empty setter discards whatever is assigned.
        /// </summary>
        public string Sprache
        {
            get { return PartnerLanguage.Sprache; }
            set { }
        }
        /// <summary>
        /// Mandatory link to the language. Its relation name equals the one on
        /// PartnerLanguage.ArticleDetailArticleText, which makes these two properties the two ends
        /// of one relation.
        /// </summary>
        [Relationship(typeof(ixneVio.Data.PartnerLanguage), Part = true, Reference = true, PairField = "PartnerLanguage")]
        [ManagedField(Mandatory = true)]
        [Reference("PartnerLanguagePartnerLanguageArticleDetailArticleTextArticleDetailArticleText", typeof(ixneVio.Data.PartnerLanguage), Part = true)]
        [MapIgnore]
        [Column("PartnerLanguage_oid", Mandatory = true)]
        [PersistentField("PartnerLanguage")]
        public ixneVio.Data.PartnerLanguage PartnerLanguage
        {
            get { return (PartnerLanguage)_data[Fields.PartnerLanguage]; }
            set { _data[Fields.PartnerLanguage] = value; }
        }
        /// <summary>
        /// The four text properties share one pattern: they are optional columns, visible in the
        /// Default and Detailed contexts, and stored under keys equal to their column names.
        /// </summary>
        [PersistentField("ProductGroup")]
        [VisibilityContext("Detailed", 1)]
        [VisibilityContext("Default", 1)]
        [ManagedField()]
        [Column("ProductGroup")]
        public string ProductGroup
        {
            get { return (string)_data[Fields.ProductGroup]; }
            set { _data[Fields.ProductGroup] = value; }
        }
        [PersistentField("ColorDescription")]
        [VisibilityContext("Detailed", 1)]
        [VisibilityContext("Default", 1)]
        [ManagedField()]
        [Column("ColorDescription")]
        public string ColorDescription
        {
            get { return (string)_data[Fields.ColorDescription]; }
            set { _data[Fields.ColorDescription] = value; }
        }
        [PersistentField("ArticleText")]
        [VisibilityContext("Detailed", 1)]
        [VisibilityContext("Default", 1)]
        [ManagedField()]
        [Column("ArticleText")]
        public string ArticleText
        {
            get { return (string)_data[Fields.ArticleText]; }
            set { _data[Fields.ArticleText] = value; }
        }
        [PersistentField("ArticleShortText")]
        [VisibilityContext("Detailed", 1)]
        [VisibilityContext("Default", 1)]
        [ManagedField()]
        [Column("ArticleShortText")]
        public string ArticleShortText
        {
            get { return (string)_data[Fields.ArticleShortText]; }
            set { _data[Fields.ArticleShortText] = value; }
        }
        /// <summary>
        /// Removes this record by delegating to the data object; the attribute registers the method
        /// as the class's delete operation.
        /// </summary>
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            _data.Delete();
        }
    }
    /// <summary>
    /// A language entry owned by a Node. Sprache is both its describing field and its lookup field,
    /// and the entry collects the ArticleDetailArticleText records that reference it.
    /// </summary>
    [Table("PartnerLanguage", typeof(Preislinien))]
    [PersistentClass("PartnerLanguage", typeof(Quavito.Goma.InstanceTable))]
    [Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=Sprache")]
    [ManagedClass(Application = typeof(Application))]
    public class PartnerLanguage
    {
        [DataField]
        private Quavito.Eva.Core.IData _data;
        public class Fields
        {
            public const string Oid = "Oid";
            public const string Sprache = "Sprache";
            public const string Node = "Node";
        }
        [Column("Oid", Mandatory = true, Oid = true)]
        [ManagedField(Mandatory = true)]
        [PersistentField("Oid")]
        public System.Guid Oid
        {
            get { return (System.Guid)_data[Fields.Oid]; }
            set { _data[Fields.Oid] = value; }
        }
        /// <summary>
        /// Read-only, because the getter returns whatever set _data holds under this literal key
        /// and there is no setter. Aggregation and the ClientCascade constraint are declared on
        /// this container end of the relation.
        /// </summary>
        [Relationship(typeof(ixneVio.Data.ArticleDetailArticleText), Container = true, Relation = true, PairField = "ArticleDetailArticleText")]
        [ManagedField()]
        [Relation("PartnerLanguagePartnerLanguageArticleDetailArticleTextArticleDetailArticleText", typeof(ixneVio.Data.ArticleDetailArticleText), Aggregation = true, Constraint = RelationConstraint.ClientCascade)]
        [PersistentField("ArticleDetailArticleText")]
        public Quavito.Collections.IReadSet ArticleDetailArticleText
        {
            get { return (Quavito.Collections.IReadSet)_data["ArticleDetailArticleText"]; }
        }
        /// <summary>
        /// Mandatory name of the language. The class formatter describes instances by this field,
        /// and ArticleDetailArticleText.Sprache reads it through its PartnerLanguage link.
        /// </summary>
        [Column("Sprache", Mandatory = true)]
        [VisibilityContext("Lookup", 1)]
        [VisibilityContext("Default", 2)]
        [ManagedField(Mandatory = true, LookupField = true)]
        [PersistentField("Sprache")]
        public string Sprache
        {
            get { return (string)_data[Fields.Sprache]; }
            set { _data[Fields.Sprache] = value; }
        }
        /// <summary>
        /// Mandatory owning Node; PairField names Node's end of this pair PartnerLanguage.
        /// </summary>
        [Column("Node_oid", Mandatory = true)]
        [VisibilityContext("Lookup", 20)]
        [Relationship(typeof(ixneVio.Data.Node), Part = true, Reference = true, PairField = "PartnerLanguage")]
        [ManagedField(Mandatory = true)]
        [Reference("PartnerLanguagePartnerLanguageNodeNode", typeof(ixneVio.Data.Node), Part = true)]
        [PersistentField("Node")]
        public ixneVio.Data.Node Node
        {
            get { return (Node)_data[Fields.Node]; }
            set { _data[Fields.Node] = value; }
        }
    }
    /// <summary>
    /// A price line that can nest under another price line, forming a tree whose depth is stored in
    /// Level. Each line belongs to a Node and carries two currency fields.
    /// </summary>
    [Table("Preislinien", typeof(Preislinien))]
    [PersistentClass("Preislinien", typeof(Quavito.Goma.InstanceTable))]
    [ManagedClass(Application = typeof(Application))]
    [Formatter(typeof(Quavito.Eva.Core.Formatters.DefaultClassFormatter), "DescribingField=Bezeichnung")]
    public class Preislinien
    {
        [DataField]
        private Quavito.Eva.Core.IData _data;
        /// <summary>
        /// Fields.ParentPreislinie holds "Parent". The ParentPreislinie property instead reads and
        /// writes the literal key "ParentPreislinie", which equals its PersistentField name.
        /// </summary>
        public class Fields
        {
            public const string Oid = "Oid";
            public const string Bezeichnung = "Bezeichnung";
            public const string Node = "Node";
            public const string PurchasePriceCurrency = "PurchasePriceCurrency";
            public const string RetailPriceCurrency = "RetailPriceCurrency";
            public const string ParentPreislinie = "Parent";
            public const string Level = "Level";
        }
        [PersistentField("Oid")]
        [ManagedField(Mandatory = true)]
        [Column("Oid", Mandatory = true, Oid = true)]
        public System.Guid Oid
        {
            get { return (System.Guid)_data[Fields.Oid]; }
            set { _data[Fields.Oid] = value; }
        }
        /// <summary>
        /// Read-only set of article-detail links under this line, declared with a client cascade on
        /// the container end.
        /// </summary>
        [PersistentField("ArticleDetailPreislinien")]
        [VisibilityContext("Default.TreeNode", 1)]
        [VisibilityContext("Detailed.TreeNode", 1)]
        [Relationship(typeof(ixneVio.Data.ArticleDetailPreislinien), Container = true, Relation = true, PairField = "ArticleDetailPreislinien")]
        [ManagedField()]
        [Relation("ArticleDetailPreislinienArticleDetailPreislinienPreislinienPreislinien", typeof(ixneVio.Data.ArticleDetailPreislinien), Aggregation = true, Constraint = RelationConstraint.ClientCascade)]
        public Quavito.Collections.IReadSet ArticleDetailPreislinien
        {
            get { return (Quavito.Collections.IReadSet)_data["ArticleDetailPreislinien"]; }
        }
        /// <summary>
        /// Children of this line. The relation name matches the one on ParentPreislinie, so a
        /// child's ParentPreislinie and its parent's SubPreislinien are the two ends of one link.
        /// Unlike ArticleDetailPreislinien, this relation declares no delete constraint.
        /// </summary>
        [PersistentField("SubPreislinien")]
        [VisibilityContext("Default.TreeNode", 2)]
        [Relationship(typeof(ixneVio.Data.Preislinien), Container = true, Relation = true, PairField = "ParentPreislinie")]
        [ManagedField()]
        [Relation("PreislinienSubPreislinienPreislinienParentPreislinie", typeof(ixneVio.Data.Preislinien), Aggregation = true)]
        public Quavito.Collections.IReadSet SubPreislinien
        {
            get { return (Quavito.Collections.IReadSet)_data["SubPreislinien"]; }
        }
        /// <summary>
        /// Optional parent, since the column has no Mandatory flag. Its setter is the only place in
        /// this class that writes Level.
        /// </summary>
        [VisibilityContext("Default", 2)]
        [ManagedField()]
        [Relationship(typeof(ixneVio.Data.Preislinien), Part = true, Reference = true, PairField = "SubPreislinien")]
        [Reference("PreislinienSubPreislinienPreislinienParentPreislinie", typeof(ixneVio.Data.Preislinien), Part = true)]
        [PersistentField("ParentPreislinie")]
        [Column("ParentPreislinie_oid")]
        public ixneVio.Data.Preislinien ParentPreislinie
        {
            get { return (Preislinien)_data["ParentPreislinie"]; }
            set
            {
                _data["ParentPreislinie"] = value;
                // Level is reset before the null check, so clearing the parent leaves 0 rather
                // than a stale depth. For example, a line at level 3 whose parent is set to null
                // then reads 0.
                _data[Fields.Level] = 0;
                if (value != null)
                {
                    // Depth is one more than the parent's level at the moment of assignment, e.g.
                    // a parent at level 2 gives 3; a top-level parent whose own parent was never
                    // set (-1) counts as 0. Children already under this line keep their stored
                    // level, because nothing here walks SubPreislinien to update them.
                    _data[Fields.Level] = Math.Max(value.Level, 0) + 1;
                }
            }
        }
        /// <summary>
        /// Mandatory name of the price line, used by the class formatter as the describing field.
        /// </summary>
        [Column("Bezeichnung", Mandatory = true)]
        [VisibilityContext("Lookup", 1)]
        [VisibilityContext("Default", 2)]
        [ManagedField(Mandatory = true, LookupField = true)]
        [PersistentField("Bezeichnung")]
        public string Bezeichnung
        {
            get { return (string)_data[Fields.Bezeichnung]; }
            set { _data[Fields.Bezeichnung] = value; }
        }
        /// <summary>
        /// Mandatory owning Node; PairField names Node's end of this pair Preislinien.
        /// </summary>
        [Column("Node_oid", Mandatory = true)]
        [VisibilityContext("Lookup", 20)]
        [Relationship(typeof(ixneVio.Data.Node), Part = true, Reference = true, PairField = "Preislinien")]
        [ManagedField(Mandatory = true)]
        [Reference("PreislinienPreislinienNodeNode", typeof(ixneVio.Data.Node), Part = true)]
        [PersistentField("Node")]
        public ixneVio.Data.Node Node
        {
            get { return (Node)_data[Fields.Node]; }
            set { _data[Fields.Node] = value; }
        }
        /// <summary>
        /// Mandatory lookup field stored in a column declared with DimensionOne = 3. The property
        /// itself does no length check.
        /// </summary>
        [Column("PurchasePriceCurrency", DimensionOne = 3)]
        [VisibilityContext("Default", 3)]
        [VisibilityContext("Lookup", 1)]
        [ManagedField(Mandatory = true, LookupField = true)]
        [PersistentField("PurchasePriceCurrency")]
        public string PurchasePriceCurrency
        {
            get { return (string)_data[Fields.PurchasePriceCurrency]; }
            set { _data[Fields.PurchasePriceCurrency] = value; }
        }
        /// <summary>
        /// Same declarations as PurchasePriceCurrency, apart from its position in the Default
        /// context.
        /// </summary>
        [VisibilityContext("Lookup", 1)]
        [VisibilityContext("Default", 4)]
        [ManagedField(Mandatory = true, LookupField = true)]
        [Column("RetailPriceCurrency", DimensionOne = 3)]
        [PersistentField("RetailPriceCurrency")]
        public string RetailPriceCurrency
        {
            get { return (string)_data[Fields.RetailPriceCurrency]; }
            set { _data[Fields.RetailPriceCurrency] = value; }
        }
        /// <summary>
        /// Read-only here, because only the ParentPreislinie setter writes it. A line whose parent
        /// was never assigned keeps the declared default of -1, while one whose parent was assigned
        /// and later cleared has 0, so both values mark a top-level line. The getter unboxes to
        /// int, so it expects an int under the key.
        /// </summary>
        [VisibilityContext("Default", 10)]
        [Column("Level")]
        [ManagedField()]
        [PersistentField("Level", DefaultValue = -1)]
        public int Level
        {
            get { return (int)_data[Fields.Level]; }
        }
    }
}
