/*
 * Location is a persisted, framework-managed address record that belongs to one Partner. Every
 * property reads and writes through the shared _data store, keyed by the Fields constants, while
 * the attributes map each property to a column, relation, display order or value set. The record
 * owns child collections such as lookups, articles, subscriptions, attributes, article pools and
 * variable instances. Each Create method builds the part through the Application and then adds it
 * to the matching relation. Initialize copies Node and PartnerType from Partner, so Partner must
 * be set before it runs.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Eva.Core.Persistence;
using Quavito.Collections;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using ixneVio.Api;
using System.Collections;

namespace ixneVio.Data
{
    [Formatter(typeof(DefaultClassFormatter), "DescribingField=DisplayName")]
    [ManagedClass(Application = typeof(Application))]
    [Table("Location", typeof(Location))]
    [PersistentClass("Location", typeof(Quavito.Goma.InstanceTable))]
    [Resource("SingleIcon", ResourceType.Image, "LocationSingleIcon")]
    public class Location : IComparable
    {
        /// <summary>
        /// Key names used to index _data, and also passed as Property names to ManagedMethod
        /// attributes and to RaiseFieldChanged, so each constant must stay equal to the key it
        /// addresses.
        /// </summary>
        public class Fields
        {
            public const string Oid = "Oid";
            public const string Partner = "Partner";
            public const string Type = "Type";
            public const string BackendReference = "BackendReference";
            public const string GLN = "GLN";
            public const string Name = "Name";
            public const string Name2 = "Name2";
            public const string Street = "Street";
            public const string Street2 = "Street2";
            public const string ZipCode = "ZipCode";
            public const string City = "City";
            public const string Country = "Country";
            public const string DisplayName = "DisplayName";
            public const string Notes = "Notes";
            public const string Lookups = "Lookups";
            public const string Articles = "Articles";
            public const string Node = "Node";
            public const string PartnerType = "PartnerType";
            public const string ArticleSubscriptions = "ArticleSubscriptions";
            public const string ArticleAttributes = "ArticleAttributes";
            public const string AvailableVariableDefinitions = "AvailableVariableDefinitions";
            public const string VariableInstances = "VariableInstances";
            public const string ArticlePool = "ArticlePool";
        }

        /// <summary>
        /// Backing store for every field value. Getters cast or unbox the stored object, so a value
        /// of another type, or a null read as a value type, fails on read.
        /// </summary>
        [DataField]
        private Quavito.Eva.Core.IData _data;

        #region Fields

        /// <summary>
        /// Primary key column. The getter unboxes to Guid, so a null stored value would throw
        /// instead of giving an empty Guid.
        /// </summary>
        [PersistentField("Oid")]
        [Column("Oid", Oid = true, Mandatory = true)]
        [ManagedField(Mandatory = true)]
        public Guid Oid
        {
            get
            {
                return (Guid)this._data[Fields.Oid];
            }
            set
            {
                this._data[Fields.Oid] = value;
            }
        }

        public Application Application
        {
            get
            {
                return (Application)this._data.Application;
            }
        }

        /// <summary>
        /// Mandatory owning partner. Part and PairField "Locations" tie this object to the
        /// partner's Locations collection. Initialize, CanDelete, DisplayName and the backend
        /// lookups all read it.
        /// </summary>
        [PersistentField("Partner")]
        [Column("Partner_oid", Mandatory=true)]
        [Reference("LocationLocationsPartnerPartner", typeof(Partner), Part = true)]
        [Relationship(typeof(Partner), Part = true, Reference = true, PairField = "Locations")]
        [ManagedField(Mandatory = true)]
        public Partner Partner
        {
            get
            {
                return (Partner)this._data[Fields.Partner];
            }
            set
            {
                this._data[Fields.Partner] = value;
            }
        }

        /// <summary>
        /// Defaults to OtherLocation. DisplayName starts with its text and CompareTo sorts on it
        /// first.
        /// </summary>
        [PersistentField("Type")]
        [Column("Type", Mandatory=true)]
        [ManagedField(Mandatory = true, Default = LocationType.OtherLocation)]
        public LocationType Type
        {
            get
            {
                return (LocationType)this._data[Fields.Type];
            }
            set
            {
                this._data[Fields.Type] = value;
            }
        }

        /// <summary>
        /// Optional entry whose choices come from GetPartnerBackendRefefence through the ValueSet
        /// attribute, with implicit validation switched off.
        /// </summary>
        [PersistentField("BackendReference")]
        [Column("BackendReference_oid")]
        [Reference("LocationLocationLookupTableValueProviderEntryBackendReference", typeof(LookupTableValueProviderEntry), Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(LookupTableValueProviderEntry), Reference=true)]
        [VisibilityContext("Default", 3)]
        [ValueSet("GetPartnerBackendRefefence", ImplicitValidation = false)]
        [ManagedField]
        public LookupTableValueProviderEntry BackendReference
        {
            get
            {
                return (LookupTableValueProviderEntry)this._data[Fields.BackendReference];
            }
            set
            {
                this._data[Fields.BackendReference] = value;
            }
        }
        
        /// <summary>
        /// Walks the value providers of this location's own Node and returns the entries of the
        /// first provider whose name equals, ignoring case, the backend-id name for the partner
        /// kind. Only TradingPartner and SystemPartner can match, so other kinds and the no-match
        /// case return null. Because both sides are lowercased, a provider named
        /// "IXNEVIO.TRADINGPARTNERS.BACKENDID" matches for a trading partner.
        /// </summary>
        IReadSet GetPartnerBackendRefefence()
        {
            IReadSet set=null;
            foreach (LookupTableValueProvider ltvp in Node.ValueProviders)
            {
                // Null or empty names are skipped before ToLower, which would throw on null.
                if (ltvp.Name != null && ltvp.Name != string.Empty)
                {
                    if ((Partner.Type == PartnerType.TradingPartner && ltvp.Name.ToLower() == "ixneVio.TradingPartners.BackendId".ToLower()) ||
                        (Partner.Type == PartnerType.SystemPartner && ltvp.Name.ToLower() == "ixneVio.SystemPartners.BackendId".ToLower()))
                    {
                        set = ltvp.Entries;
                        // Stops at the first match, so a later provider with the same name is
                        // never used.
                        break;
                    }
                }
            }
            return set;
        }
        
        /// <summary>
        /// Shown second in both the Default and Lookup contexts, right after DisplayName.
        /// </summary>
        [PersistentField("GLN")]
        [Column("GLN")]
        [VisibilityContext("Default", 2)]
        [VisibilityContext("Lookup", 2)]
        [ManagedField]
        public string GLN
        {
            get
            {
                return (string)this._data[Fields.GLN];
            }
            set
            {
                this._data[Fields.GLN] = value;
            }
        }

        [PersistentField("Name")]
        [Column("Name")]
        [VisibilityContext("Default", 4)]
        [ManagedField]
        public string Name
        {
            get
            {
                return (string)this._data[Fields.Name];
            }
            set
            {
                this._data[Fields.Name] = value;
            }
        }

        /// <summary>
        /// Resolves the provider through GetBackendValueProvider, which looks in Partner.Node, and
        /// passes on null when that gives no provider.
        /// </summary>
        public IReadSet GetBackendReferenceEntries()
        {
            LookupTableValueProvider ltvp=GetBackendValueProvider();
            
            if (ltvp == null)
            {
                return null;
            }
            return ltvp.Entries;

        }

        [PersistentField("Name2")]
        [Column("Name2")]
        [VisibilityContext("Default", 5)]
        [ManagedField]
        public string Name2
        {
            get
            {
                return (string)this._data[Fields.Name2];
            }
            set
            {
                this._data[Fields.Name2] = value;
            }
        }

        [PersistentField("Street")]
        [Column("Street")]
        [VisibilityContext("Default", 6)]
        [ManagedField]
        public string Street
        {
            get
            {
                return (string)this._data[Fields.Street];
            }
            set
            {
                this._data[Fields.Street] = value;
            }
        }

        [PersistentField("Street2")]
        [Column("Street2")]
        [VisibilityContext("Default", 7)]
        [ManagedField]
        public string Street2
        {
            get
            {
                return (string)this._data[Fields.Street2];
            }
            set
            {
                this._data[Fields.Street2] = value;
            }
        }

        /// <summary>
        /// The column carries DimensionOne = 12, unlike the other address columns.
        /// </summary>
        [PersistentField("ZipCode")]
        [Column("ZipCode", DimensionOne = 12)]
        [VisibilityContext("Default", 8)]
        [ManagedField]
        public string ZipCode
        {
            get
            {
                return (string)this._data[Fields.ZipCode];
            }
            set
            {
                this._data[Fields.ZipCode] = value;
            }
        }

        [PersistentField("City")]
        [Column("City")]
        [VisibilityContext("Default", 9)]
        [ManagedField]
        public string City
        {
            get
            {
                return (string)this._data[Fields.City];
            }
            set
            {
                this._data[Fields.City] = value;
            }
        }

        [PersistentField("Country")]
        [Column("Country")]
        [VisibilityContext("Default", 10)]
        [ManagedField]
        public string Country
        {
            get
            {
                return (string)this._data[Fields.Country];
            }
            set
            {
                this._data[Fields.Country] = value;
            }
        }

        /// <summary>
        /// Computed on each read and never stored. It is built from Type and a space, then Name
        /// plus ", City" when both are non-empty, or "- " plus the partner name when Name is empty.
        /// A trailing "*" marks the partner's main location. For example, Name "Depot", City "Bern"
        /// and main location give "OtherLocation Depot, Bern*", while an empty Name with partner
        /// "P1" gives "OtherLocation - P1".
        /// </summary>
        [ManagedField(ProxyField = true)]
        [VisibilityContext("Default", 1)]
        [VisibilityContext("Lookup", 1)]
        public string DisplayName
        {
            get
            {
                string res = Type.ToString() + " ";
                if (Name != null && Name != string.Empty)
                {
                    res += Name;
                    if (City != null && City != string.Empty)
                    {
                        res = res + ", " + City;
                    }
                }
                else if (Partner != null)
                {
                    res = res + "- " + Partner.Name;
                }
                if (Partner != null)
                {
                    // Reference comparison with the partner's MainLocation object.
                    if (Partner.MainLocation == this)
                    {
                        res += "*";
                    }
                }
                return res;
            }
        }

        [PersistentField("Notes")]
        [Column("Notes", DimensionOne = 2048)]
        [ManagedField]
        public string Notes
        {
            get
            {
                return (string)this._data[Fields.Notes];
            }
            set
            {
                this._data[Fields.Notes] = value;
            }
        }
        /// <summary>
        /// Deletion is handed entirely to the data store. CanDelete carries the separate
        /// main-location check.
        /// </summary>
        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            this._data.Delete();
        }

        /// <summary>
        /// Aggregated child links, one per lookup table type in use. The property is read-only and
        /// grows through CreateLocationLookup.
        /// </summary>
        [PersistentField("Lookups")]
        [Relation("LocationLookupLookupsLocationLocation", typeof(LocationLookup), Aggregation = true, Constraint = RelationConstraint.ClientCascade)]
        [Relationship(typeof(LocationLookup), Container = true, Relation = true, PairField = "Location")]
        [ManagedField]
        [VisibilityContext("Default.TreeNode", 1)]
        public IReadSet Lookups
        {
            get
            {
                return (IReadSet)this._data[Fields.Lookups];
            }
        }
     
        /// <summary>
        /// Refuses deletion only while this object is the partner's MainLocation. Partner must be
        /// non-null, because it is dereferenced directly.
        /// </summary>
        [ManagedMethod(MethodType.CanDelete)]
        public bool CanDelete()
        {
            if (Partner.MainLocation != this)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Linear search over Lookups by exact, case-sensitive type name. Returns the Table of the
        /// first match, which may itself be null because Table is optional, or null when no link
        /// has that type.
        /// </summary>
        public LookupTable FindLookupTableByType(string typeName)
        {
            foreach (LocationLookup local in Lookups)
            {
                if (local.TableType.Name == typeName)
                {
                    return local.Table;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Find-or-create. If no link of this type exists, it takes the LookupTableType with that
        /// Name from Partner.Node, or creates one together with a value provider of the same name.
        /// It then always creates a new non-public table and a LocationLookup linking the type and
        /// table to this location. For example, typeName "Prices" and Name "Depot" give a table
        /// named "Prices [ Depot ]".
        /// </summary>
        public LookupTable FindCreateLookupTableByType(string typeName)
        {
            LookupTable result=FindLookupTableByType(typeName);
            if (result != null)
                return result;
        
            // Types are searched in the partner's Node, not in this location's Node.
            LookupTableType ltt = Application.FindObject(Partner.Node.LookupTableTypes, "Name", typeName) as LookupTableType;
            if (ltt == null)
            {
                ltt = Partner.Node.CreateLookupTableType();
                ltt.Name = typeName;
                ltt.ValueProvider = Partner.Node.CreateLookupTableValueProvider();
                ltt.ValueProvider.Name = typeName;
            }
            
            // Reached only when this location had no link for the type, so a new table is made
            // even when the type already existed.
            result = ltt.CreateLookupTable();
            result.Name = typeName+" [ "+Name+" ]";
            result.Public = false;
            
            // The new link is what lets the next FindLookupTableByType call with this name find
            // the table.
            LocationLookup locLook=CreateLocationLookup();
            locLook.TableType=ltt;
            locLook.Table=result;
            
            return result;
        }

        /// <summary>
        /// Aggregated articles, added through CreateArticle.
        /// </summary>
        [PersistentField("Articles")]
        [Relation("ArticleArticlesLocationLocation", typeof(Article), Aggregation=true)]
        [Relationship(typeof(Article), Container = true, Relation = true, PairField = "Location")]
        [ManagedField]
        public IReadSet Articles
        {
            get
            {
                return (IReadSet)this._data[Fields.Articles];
            }
        }

        /// <summary>
        /// Creates the article as a part owned by this location, then adds it to the Articles
        /// relation. The other Create methods follow the same two-step pattern.
        /// </summary>
        [ManagedMethod(MethodType.Create, Property = Fields.Articles)]
        public Article CreateArticle()
        {
            Article article=(Article)_data.Application.CreatePart(typeof(Article), this);
            _data.Relations[Fields.Articles].Add(article);
            return article;
        }
        /// <summary>
        /// One-way reference, filled from Partner.Node by Initialize. GetPartnerBackendRefefence
        /// and the variable-definition query use this Node.
        /// </summary>
        [PersistentField("Node")]
        [Column("Node_oid")]
        [Reference("LocationLocationNodeNode", typeof(Node), Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(Node), Reference = true)]
        [ManagedField]
        public Node Node
        {
            get
            {
                return (Node)this._data[Fields.Node];
            }
            set
            {
                this._data[Fields.Node] = value;
            }
        }
        /// <summary>
        /// Copies the partner's Node and Type. PartnerType has no setter, so it is written straight
        /// into _data. Both are snapshots: the shown Partner setter does not refresh them.
        /// </summary>
        [ManagedMethod(MethodType.Initialize)]
        void Initialize()
        {
            Node=Partner.Node;
            _data[Fields.PartnerType]=Partner.Type;
        }
        /// <summary>
        /// Read-only. It holds TradingPartner by default until Initialize copies the partner's
        /// actual kind.
        /// </summary>
        [PersistentField("PartnerType")]
        [Column("PartnerType")]
        [ManagedField(Default=PartnerType.TradingPartner)]
        public PartnerType PartnerType
        {
            get
            {
                return (PartnerType)this._data[Fields.PartnerType];
            }
        }

        /// <summary>
        /// Aggregated subscriptions, added through CreateSubscription.
        /// </summary>
        [PersistentField("ArticleSubscriptions")]
        [Relation("ArticleSubscriptionArticleSubscriptionsLocationLocation", typeof(ArticleSubscription), Aggregation = true)]
        [Relationship(typeof(ArticleSubscription), Container = true, Relation = true, PairField = "Location")]
        [ManagedField]
        public IReadSet ArticleSubscriptions
        {
            get
            {
                return (IReadSet)this._data[Fields.ArticleSubscriptions];
            }
        }

        /// <summary>
        /// Creates the subscription as a part of this location and adds it to the
        /// ArticleSubscriptions relation.
        /// </summary>
        [ManagedMethod(MethodType.Create, Property = Fields.ArticleSubscriptions)]
        public ArticleSubscription CreateSubscription()
        {
            ArticleSubscription subscription = (ArticleSubscription)_data.Application.CreatePart(typeof(ArticleSubscription), this);
            _data.Relations[Fields.ArticleSubscriptions].Add(subscription);
            return subscription;
        }

        /// <summary>
        /// Builds the provider name from the partner kind, for example TradingPartner gives
        /// "ixneVio.TradingPartners.BackendId". The lookup is on Partner.Node, whereas
        /// GetPartnerBackendRefefence searches this address's own Node.
        /// </summary>
        public LookupTableValueProvider GetBackendValueProvider()
        {
            LookupTableValueProvider result=null;
            string ltvp = "ixneVio." + Partner.Type.ToString() + "s.BackendId";
            result = Partner.Node.FindValueProvider(ltvp);
            return result;
        }

        /// <summary>
        /// Aggregated article attributes, added through CreateAttribute.
        /// </summary>
        [PersistentField("ArticleAttributes")]
        [Relation("ArticleAttributeArticleAttributesLocationLocation", typeof(ArticleAttribute), Aggregation = true)]
        [Relationship(typeof(ArticleAttribute), Container = true, Relation = true, PairField = "Location")]
        [ManagedField]
        public IReadSet ArticleAttributes
        {
            get
            {
                return (IReadSet)this._data[Fields.ArticleAttributes];
            }
        }

        /// <summary>
        /// Creates the attribute as a part of this location and adds it to the ArticleAttributes
        /// relation.
        /// </summary>
        [ManagedMethod(MethodType.Create, Property = Fields.ArticleAttributes)]
        public ArticleAttribute CreateAttribute()
        {
            ArticleAttribute articleAttribute = (ArticleAttribute)_data.Application.CreatePart(typeof(ArticleAttribute), this);
            _data.Relations[Fields.ArticleAttributes].Add(articleAttribute);
            return articleAttribute;
        }

        /// <summary>
        /// Adds an empty link. TableType is mandatory, so the caller must set it, as
        /// FindCreateLookupTableByType does.
        /// </summary>
        [ManagedMethod(MethodType.Create, Property = Fields.Lookups)]
        public LocationLookup CreateLocationLookup()
        {
            LocationLookup locationLookup = (LocationLookup)_data.Application.CreatePart(typeof(LocationLookup), this);
            _data.Relations[Fields.Lookups].Add(locationLookup);
            return locationLookup;
        }
        /// <summary>
        /// Same search as FindLookupTableByType but returns the link itself, which gives access to
        /// its flags and its table.
        /// </summary>
        public LocationLookup FindLocationLookupByType(string typeName)
        {
            foreach (LocationLookup local in Lookups)
            {
                if (local.TableType.Name == typeName)
                {
                    return local;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches by reference to the type object, not by name, so two distinct types with equal
        /// names do not match.
        /// </summary>
        public LocationLookup FindLocationLookupByType(LookupTableType ltt)
        {
            foreach (LocationLookup local in Lookups)
            {
                if (local.TableType == ltt)
                {
                    return local;
                }
            }
            return null;
            
        }
        /// <summary>
        /// Orders by Type first and then by Name. A non-Location or null argument sorts before this
        /// one. When the types are equal, a null Name sorts first, and two null Names compare
        /// equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            Location loc2 = obj as Location;
            if (loc2 == null)
                return 1;
            
            // Enum comparison uses the underlying numeric values, so the sort follows the declared
            // order of LocationType.
            int iRes=Type.CompareTo(loc2.Type);
            if (iRes == 0)
            {
                if (Name == null)
                    return loc2.Name == null ? 0 : -1;
                // String.CompareTo treats a null argument as smaller and compares with the current
                // culture, so a named location sorts after an unnamed one.
                iRes=Name.CompareTo(loc2.Name);
            }
            return iRes;
         }
        
        
        /// <summary>
        /// Proxy field with no stored value. Each read runs GetAvailableVariableDefinitions again.
        /// </summary>
        [Relationship(typeof(VariableDefinition), Relation=true)]
        [ManagedField(ProxyField=true)]
        public IReadSet AvailableVariableDefinitions
        {
            get
            {
                return GetAvailableVariableDefinitions();
            }
        }
        
        /// <summary>
        /// Variable instances bound to this location, with PairField "Location" on the instance
        /// side.
        /// </summary>
        [PersistentField("VariableInstances")]
        [Relation("LocationLocationVariableInstanceVariableInstances", typeof(VariableInstance), Association = true, First = true)]
        [Relationship(typeof(VariableInstance), Relation=true, PairField="Location")]
        [ManagedField]
        public IReadSet VariableInstances
        {
            get
            {
                return (IReadSet)this._data[Fields.VariableInstances];
            }
        }

        /// <summary>
        /// Rejects a null definition, lets the definition build an instance bound to this location,
        /// and adds the instance to the relation. Both field changes are raised because
        /// AvailableVariableDefinitions is computed from VariableInstances and has no stored value
        /// of its own to signal a change.
        /// </summary>
        [ManagedMethod(MethodType.Create, Property = Fields.VariableInstances)]
        public VariableInstance CreateVariableInstance(VariableDefinition def)
        {
            if (def == null)
            {
                throw new ArgumentNullException("def");
            }
                
            VariableInstance vi=def.CreateVariableInstance(this);
            _data.Relations[Fields.VariableInstances].Add(vi);
            _data.RaiseFieldChanged(Fields.VariableInstances);
            _data.RaiseFieldChanged(Fields.AvailableVariableDefinitions);
            return vi;
        }

        /// <summary>
        /// Collects the definitions already used by this location's instances, then queries
        /// definitions on the same Node. For trading partners and user instances it adds the
        /// IsTradingPartnerLocationBindable filter, and for system partners the
        /// IsSystemLocationBindable filter. Other kinds get only the Node filter. For example, if
        /// A, B and C match and B already has an instance, the result is A and C.
        /// </summary>
        public IReadSet GetAvailableVariableDefinitions()
        {
            System.Collections.ArrayList list=new System.Collections.ArrayList();
            foreach (VariableInstance vi in this.VariableInstances)
            {
                list.Add(vi.VariableDefinition);
            }
            Quavito.Eva.Core.Persistence.Query q=Application.CreateQuery(typeof(VariableDefinition));
            q.Criterion = q.Field("Node") == Node;
            // UserInstance is filtered like TradingPartner.
            if (Partner.Type == PartnerType.TradingPartner || Partner.Type == PartnerType.UserInstance)
            {
                q.Criterion &=  q.Field("IsTradingPartnerLocationBindable")==true;
            }
            else if (Partner.Type == PartnerType.SystemPartner)
            {
                q.Criterion &=  q.Field("IsSystemLocationBindable")==true;
            }
            IReadSet IRS=q.Execute();
            // Subtracting the used definitions keeps an already-bound definition from being
            // offered again.
            IRS=IRS.Minus(list);
            return IRS;
        }
        
        /// <summary>
        /// The Add action goes through CreateVariableInstance, so a null argument throws
        /// ArgumentNullException.
        /// </summary>
        [ManagedMethod(MethodType.Add, Property = Fields.VariableInstances)]
        public void AddVariableDefinition(VariableDefinition param)
        {
            CreateVariableInstance(param);
        }
        
        /// <summary>
        /// Aggregated article pools, added through CreateArticlePool.
        /// </summary>
        [PersistentField("ArticlePool")]
        [Relation("ArticlePoolArticlePoolLocationLocation", typeof(ArticlePool), Aggregation=true)]
        [Relationship(typeof(ArticlePool), Container = true, Relation = true, PairField = "Location")]
        [ManagedField]
        public IReadSet ArticlePool
        {
            get
            {
                return (IReadSet)this._data[Fields.ArticlePool];
            }
            set
            {
            }
        }

        /// <summary>
        /// Creates the pool as a part of this location and adds it to the ArticlePool relation.
        /// </summary>
        [ManagedMethod(MethodType.Create, Property = Fields.ArticlePool)]
        public ArticlePool CreateArticlePool()
        {
            ArticlePool articlePool = (ArticlePool)_data.Application.CreatePart(typeof(ArticlePool), this);
            _data.Relations[Fields.ArticlePool].Add(articlePool);
            return articlePool;
        }

        #endregion
    }
}
