/*
 * Defines a persisted partner record whose properties each read and write one entry of the IData
 * store in _data, keyed by the string constants in Fields, while the attributes carry table,
 * column, relation and display metadata. Child sets for addresses, document matches, type sets and
 * locations are exposed read-only and grown through Create methods, which ask the application for
 * a part owned by this partner and then add it to the matching relation. Initialize sets the type,
 * creates a headquarters location and makes it the main location, so the lookup-table helpers that
 * go through MainLocation depend on it having run. Search helpers walk these sets in set order,
 * and FindTypeSet falls back along the Template chain.
 */
using System;
using ixneVio.Api;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Goma;
using Quavito.Goma.Attributes;

namespace ixneVio.Data
{
    [Table("Partner", typeof(Partner))]
    [Resource("SingleIcon", ResourceType.Image, "PartnerSingleIcon")]
    [Resource("SingleName", ResourceType.String, "PartnerSingleCaption")]
    [Formatter(typeof(DefaultClassFormatter), "DescribingField=Name")]
    [ManagedClass(Application = typeof(Application))]
    [PersistentClass("Partner", typeof(InstanceTable))]
    public class Partner : IComparable
    {
        /// <summary>
        /// Keys for the _data indexer and for _data.Relations. Each constant equals the literal in
        /// its member's PersistentField attribute, so changing one without the other makes the
        /// accessor and the mapping disagree.
        /// </summary>
        public class Fields
        {
            /// <summary>
            /// Internal rather than public, so only code in this assembly can use the Oid key.
            /// </summary>
            internal const string Oid = "Oid";
            public const string Name = "Name";
            public const string TNr = "TNr";
            public const string Addresses = "Addresses";
            public const string Memo = "Memo";
            public const string DocMatches = "DocMatches";
            public const string Type = "Type";
            public const string LastSentInterchangeReference = "LastSentInterchangeReference";
            public const string LastSentDocumentReference = "LastSentDocumentReference";
            public const string LastReceivedInterchangeReference = "LastReceivedInterchangeReference";
            public const string LastReceivedDocumentReference = "LastReceivedDocumentReference";
            public const string Channel = "Channel";
            public const string Preislinien = "Preislinien";
            public const string PartnerLanguage = "PartnerLanguage";
            public const string Containerizer = "Containerizer";
            public const string TypeSets = "TypeSets";
            public const string Locations = "Locations";
            public const string MainLocation = "MainLocation";
            public const string Node = "Node";
            public const string BackendReference = "BackendReference";
            public const string GLN = "GLN";
            public const string LocationLookups = "LocationLookups";
            public const string Template = "Template";
        }

        /// <summary>
        /// Backing store for the whole record. No accessor caches a value, so every read goes back
        /// to it.
        /// </summary>
        [DataField]
        private IData _data;

        [PersistentField("Oid")]
        [ManagedField]
        [Column("Oid", Oid = true, Mandatory = true)]
        private Guid Oid
        {
            get
            {
                // Unboxing to Guid throws if the entry is null or holds another type.
                var result = (Guid) _data[Fields.Oid];
                return result;
            }
            set { _data[Fields.Oid] = value; }
        }

        public Application Application
        {
            // The cast throws if the store's application is of another type.
            get { return (Application) _data.Application; }
        }

        /// <summary>
        /// Mandatory and a lookup field. CompareTo also orders partners by it.
        /// </summary>
        [VisibilityContext("Default", 2)]
        [Column("Name", Mandatory = true)]
        [PersistentField("Name")]
        [VisibilityContext("Lookup", 1)]
        [ManagedField(Mandatory = true, LookupField = true)]
        public string Name
        {
            get
            {
                var result = (string) _data[Fields.Name];
                return result;
            }
            set { _data[Fields.Name] = value; }
        }

        /// <summary>
        /// A lookup field but not mandatory, so it may be null.
        /// </summary>
        [PersistentField("TNr")]
        [Column("TNr")]
        [VisibilityContext("Lookup", 4)]
        [VisibilityContext("Default", 1)]
        [ManagedField(LookupField = true)]
        public string TNr
        {
            get
            {
                var result = (string) _data[Fields.TNr];
                return result;
            }
            set { _data[Fields.TNr] = value; }
        }

        /// <summary>
        /// No setter. Addresses are added only through CreateAddress.
        /// </summary>
        [VisibilityContext("Detailed.TreeNode", 2)]
        [Relation("AddressBaseAddressesPartnerPartner", typeof(AddressBase), Aggregation = true,
            Constraint = RelationConstraint.ClientCascade)]
        [Relationship(typeof(AddressBase), Container = true, Relation = true, PairField = "Partner")]
        [ManagedField]
        [PersistentField("Addresses")]
        public IReadSet Addresses
        {
            get
            {
                var result = (IReadSet) _data[Fields.Addresses];
                return result;
            }
        }

        [ManagedMethod(MethodType.Initialize)]
        private void Initialize(PartnerType pt)
        {
            Type = pt;
            var loc = CreateLocation();
            loc.Type = LocationType.HeadQuater;
            SetMainLocation(loc);
            if (Type == PartnerType.BankingPartner && Node.DefaultTemplatePartner != null)
                Template = Node.DefaultTemplatePartner;
        }

        [ManagedMethod(MethodType.CanChange)]
        public bool CanChange()
        {
            // Either of the two node rights is enough. Node must be set or this throws.
            return
                Node.HasRight("CanCreateSystemPartners") ||
                Node.HasRight("CanCreateTradingPartners");
        }

        [ManagedMethod(MethodType.CanDelete)]
        public bool CanDelete()
        {
            return Node.HasRight("CanDeletePartner");
        }

        [ManagedMethod(MethodType.Delete)]
        public void Delete()
        {
            // The main-location reference is cleared before the record itself is deleted.
            SetMainLocation(null);
            _data.Delete();
        }

        /// <summary>
        /// DimensionOne caps the column at 2048.
        /// </summary>
        [Column("Memo", DimensionOne = 2048)]
        [ManagedField]
        [PersistentField("Memo")]
        public string Memo
        {
            get
            {
                var result = (string) _data[Fields.Memo];
                return result;
            }
            set { _data[Fields.Memo] = value; }
        }

        [Relationship(typeof(DocMatch), Container = true, Relation = true, PairField = "Partner")]
        [ManagedField]
        [Relation("DocMatchDocMatchesPartnerPartner", typeof(DocMatch), Aggregation = true,
            Constraint = RelationConstraint.ClientCascade)]
        [PersistentField("DocMatches")]
        public IReadSet DocMatches
        {
            get
            {
                var result = (IReadSet) _data[Fields.DocMatches];
                return result;
            }
        }

        [ManagedMethod(MethodType.Create,
                 Property = Fields.DocMatches)]
        public DocMatch CreateDocMatch()
        {
            var result =
                (DocMatch)
                _data.Application.CreatePart(typeof(DocMatch), this);
            _data.Relations[Fields.DocMatches].Add(result);
            return result;
        }

        /// <summary>
        /// Delegates to MainLocation, so it throws when no main location is set, for example before
        /// Initialize or after Delete cleared it.
        /// </summary>
        public LookupTable FindLookupTableByType(string type_name)
        {
            return MainLocation.FindLookupTableByType(type_name);
        }

        /// <summary>
        /// Same delegation as FindLookupTableByType, using the location's find-or-create variant,
        /// with the same need for a main location.
        /// </summary>
        public LookupTable FindCreateLookupTableByType(string type_name)
        {
            return MainLocation.FindCreateLookupTableByType(type_name);
        }

        [Column("Type", Mandatory = true)]
        [PersistentField("Type")]
        [ManagedField(Mandatory = true)]
        public PartnerType Type
        {
            get
            {
                var result = (PartnerType) _data[Fields.Type];
                return result;
            }
            set { _data[Fields.Type] = value; }
        }

        /// <summary>
        /// Returns FindMyDocMatch's result unchanged: null when no match scores, otherwise the best
        /// match.
        /// </summary>
        public DocMatch FindDocMatch(Document d)
        {
            DocMatch result = null;
            result = FindMyDocMatch(d);
            if (result != null)
                return result;
            return null;
        }

        /// <summary>
        /// Picks the highest-scoring match. A score of -1 means no match. Because the test is
        /// &gt;=, ties go to the later match. For example, scores 3, 5, 5 choose the third match, a
        /// single score of 0 beats the starting -1, and all -1 gives null.
        /// </summary>
        protected DocMatch FindMyDocMatch(Document d)
        {
            DocMatch result = null;
            var best_value = -1;
            foreach (DocMatch match in DocMatches)
            {
                var v = match.CalcDocMatch(d);
                if (v != -1 && v >= best_value)
                {
                    best_value = v;
                    result = match;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first address in set order whose type equals at exactly, ignoring IsDefault.
        /// FindAddress instead prefers a default.
        /// </summary>
        public AddressBase FindAddressByType(AddressType at)
        {
            foreach (AddressBase ab in Addresses)
            {
                if (ab.AddressType == at)
                    return ab;
            }
            return null;
        }

        public Partner FindPartnerByAddress(AddressType at, string adr)
        {
            return null;
        }

        /// <summary>
        /// Takes an inclusive range of AddressType values compared in enum order and returns the
        /// first address in set order within it. If at_min is greater than at_max, nothing can
        /// match and null comes back.
        /// </summary>
        public AddressBase FindAddressByTypeRecurse(AddressType at_min, AddressType at_max)
        {
            foreach (AddressBase ab in Addresses)
            {
                if (ab.AddressType >= at_min && ab.AddressType <= at_max)
                    return ab;
            }
            return null;
        }

        /// <summary>
        /// Read by unboxing, which throws on a null entry. Nothing in this class changes this
        /// counter or the three reference counters below.
        /// </summary>
        [ManagedField]
        [PersistentField("LastSentInterchangeReference")]
        [Column("LastSentInterchangeReference")]
        public int LastSentInterchangeReference
        {
            get
            {
                var result = (int) _data[Fields.LastSentInterchangeReference];
                return result;
            }
            set { _data[Fields.LastSentInterchangeReference] = value; }
        }

        [Column("LastSentDocumentReference")]
        [PersistentField("LastSentDocumentReference")]
        [ManagedField]
        public int LastSentDocumentReference
        {
            get
            {
                var result = (int) _data[Fields.LastSentDocumentReference];
                return result;
            }
            set { _data[Fields.LastSentDocumentReference] = value; }
        }

        [ManagedField]
        [PersistentField("LastReceivedInterchangeReference")]
        [Column("LastReceivedInterchangeReference")]
        public int LastReceivedInterchangeReference
        {
            get
            {
                var result =
                    (int) _data[Fields.LastReceivedInterchangeReference];
                return result;
            }
            set {
                _data[Fields.LastReceivedInterchangeReference] = value;
            }
        }

        [Column("LastReceivedDocumentReference")]
        [PersistentField("LastReceivedDocumentReference")]
        [ManagedField]
        public int LastReceivedDocumentReference
        {
            get
            {
                var result =
                    (int) _data[Fields.LastReceivedDocumentReference];
                return result;
            }
            set {
                _data[Fields.LastReceivedDocumentReference] = value;
            }
        }

        [ManagedMethod(MethodType.Create,
                 Property = Fields.Addresses)]
        public AddressBase CreateAddress(AddressType at)
        {
            var result =
                (AddressBase)
                _data.Application.CreatePart(typeof(AddressBase), this, at);
            _data.Relations[Fields.Addresses].Add(result);

            return result;
        }

        /// <summary>
        /// Choices come from GetChannels, and ValidateChange is set on that value set.
        /// </summary>
        [PersistentField("Channel")]
        [ValueSet("GetChannels", ValidateChange = true)]
        [VisibilityContext("Default", 6)]
        [Relationship(typeof(CoreChannel), Reference = true)]
        [ManagedField]
        [Reference("PartnerPartnerCoreChannelChannel", typeof(CoreChannel), Association = true, First = true,
            Bidirectional = false)]
        [Column("Channel_oid")]
        public CoreChannel Channel
        {
            get
            {
                var result = (CoreChannel) _data[Fields.Channel];
                return result;
            }
            set { _data[Fields.Channel] = value; }
        }

        /// <summary>
        /// The offered channels are those the node makes accessible, so Node must be set.
        /// </summary>
        public IReadSet GetChannels()
        {
            return Node.GetAccessibleChannels();
        }

        [Reference("PartnerPartnerEntityPreislinienPreislinien", typeof(Preislinien), Association = true,
            First = true, Bidirectional = false)]
        [Column("Preislinien_oid")]
        [PersistentField("Preislinien")]
        [ManagedField]
        [Relationship(typeof(Preislinien), Reference = true)]
        public Preislinien Preislinien
        {
            get
            {
                var result = (Preislinien) _data[Fields.Preislinien];
                return result;
            }
            set { _data[Fields.Preislinien] = value; }
        }

        [PersistentField("PartnerLanguage")]
        [Column("PartnerLanguage_oid")]
        [ManagedField]
        [Reference("PartnerPartnerEntityPartnerLanguagePartnerLanguage", typeof(PartnerLanguage),
            Association = true, First = true, Bidirectional = false)]
        [Relationship(typeof(PartnerLanguage), Reference = true)]
        public PartnerLanguage PartnerLanguage
        {
            get
            {
                var result =
                    (PartnerLanguage) _data[Fields.PartnerLanguage];
                return result;
            }
            set { _data[Fields.PartnerLanguage] = value; }
        }

        [PersistentField("Containerizer")]
        [ManagedField]
        [Relationship(typeof(EntityContainerizer), Reference = true)]
        [Reference("PartnerPartnerEntityContainerizerContainerizer", typeof(EntityContainerizer),
            Association = true, First = true, Bidirectional = false)]
        [Column("Containerizer_oid")]
        public EntityContainerizer Containerizer
        {
            get
            {
                var result = (EntityContainerizer) _data[Fields.Containerizer];
                return result;
            }
            set { _data[Fields.Containerizer] = value; }
        }

        /// <summary>
        /// Matches on MainType, not AddressType, and only an address flagged IsDefault qualifies.
        /// With no such address the result is null.
        /// </summary>
        public AddressBase GetDefaultAddress(AddressType t)
        {
            foreach (AddressBase ab in Addresses)
            {
                if (ab.MainType == t && ab.IsDefault)
                    return ab;
            }
            return null;
        }

        /// <summary>
        /// Makes abDefault the default and clears IsDefault on every other address with the same
        /// MainType, so at most one default per main type remains among these addresses. Addresses
        /// of other main types are not touched, and flags are written only when they change. If
        /// abDefault is not in the set, its peers are still cleared but it is not flagged. A null
        /// argument throws on the first address.
        /// </summary>
        public void SetDefaultAddress(AddressBase abDefault)
        {
            foreach (AddressBase ab in Addresses)
            {
                if (ab == abDefault)
                {
                    if (!ab.IsDefault)
                        ab.IsDefault = true;
                }
                else if (ab.MainType == abDefault.MainType && ab.IsDefault)
                    ab.IsDefault = false;
            }
        }

        /// <summary>
        /// Unlike the other owned sets, this relation carries no ClientCascade constraint.
        /// </summary>
        [PersistentField("TypeSets")]
        [Relationship(typeof(TypeSet), Container = true, Relation = true, PairField = "Partner")]
        [ManagedField]
        [Relation("TypeSetTypeSetsPartnerPartner", typeof(TypeSet), Aggregation = true)]
        public IReadSet TypeSets
        {
            get
            {
                var result = (IReadSet) _data[Fields.TypeSets];
                return result;
            }
            set {  }
        }

        [ManagedMethod(MethodType.Create,
                 Property = Fields.TypeSets)]
        public TypeSet CreateTypeSet()
        {
            var result =
                (TypeSet) _data.Application.CreatePart(typeof(TypeSet), this);
            _data.Relations[Fields.TypeSets].Add(result);
            return result;
        }

        [VisibilityContext("Default.TreeNode", 1)]
        [PersistentField("Locations")]
        [Relationship(typeof(Location), Container = true, Relation = true, PairField = "Partner")]
        [ManagedField]
        [Relation("LocationLocationsPartnerPartner", typeof(Location), Aggregation = true,
            Constraint = RelationConstraint.ClientCascade)]
        public IReadSet Locations
        {
            get
            {
                var result = (IReadSet) _data[Fields.Locations];
                return result;
            }
        }

        /// <summary>
        /// No setter. The value is written through SetMainLocation, and its value set offers only
        /// members of Locations.
        /// </summary>
        [ValueSet("GetPossibleMainLocations")]
        [PersistentField("MainLocation")]
        [Relationship(typeof(Location), Reference = true)]
        [ManagedField]
        [Reference("PartnerPartnerLocationMainLocation", typeof(Location), Association = true, First = true,
            Bidirectional = false)]
        [Column("MainLocation_oid")]
        public Location MainLocation
        {
            get
            {
                var result = (Location) _data[Fields.MainLocation];
                return result;
            }
        }

        public IReadSet GetPossibleMainLocations()
        {
            return Locations;
        }

        /// <summary>
        /// Removes the location only from the relation. It does not clear MainLocation even when
        /// that refers to l.
        /// </summary>
        public void RemoveLocationRelation(Location l)
        {
            _data.Relations[Fields.Locations].Remove(l);
        }

        [ManagedMethod(MethodType.Create,
                 Property = Fields.Locations)]
        public Location CreateLocation()
        {
            var result =
                (Location) _data.Application.CreatePart(typeof(Location),
                                                 this);
            _data.Relations[Fields.Locations].Add(result);
            return result;
        }

        /// <summary>
        /// Mandatory. CanChange, CanDelete, GetChannels, GetTemplates and Initialize all
        /// dereference it.
        /// </summary>
        [PersistentField("Node")]
        [ManagedField(Mandatory = true)]
        [Reference("PartnerAllPartnersNodeNode", typeof(Node), Part = true)]
        [VisibilityContext("Default", 7)]
        [Column("Node_oid", Mandatory = true)]
        [VisibilityContext("Lookup", 5)]
        [Relationship(typeof(Node), Part = true, Reference = true, PairField = "AllPartners")]
        public Node Node
        {
            get
            {
                var result = (Node) _data[Fields.Node];
                return result;
            }
            set { _data[Fields.Node] = value; }
        }

        /// <summary>
        /// Writes the reference directly, with no check that loc belongs to Locations. Delete
        /// passes null here.
        /// </summary>
        public void SetMainLocation(Location loc)
        {
            _data[Fields.MainLocation] = loc;
        }

        /// <summary>
        /// Carries no PersistentField or Column attribute. Its ManagedField names MainLocation as
        /// the ReferenceField and BackendReference as the ViewedField. It is still read and written
        /// through the same indexer.
        /// </summary>
        [ManagedField(LookupField = true, ViewedField = "BackendReference", ReferenceField = "MainLocation")]
        [VisibilityContext("Default", 3)]
        [Relationship(typeof(LookupTableValueProviderEntry), Reference = true)]
        public LookupTableValueProviderEntry BackendReference
        {
            get
            {
                var result =
                    (LookupTableValueProviderEntry) _data[Fields.BackendReference];
                return result;
            }
            set { _data[Fields.BackendReference] = value; }
        }

        /// <summary>
        /// Same pattern as BackendReference: no column of its own, with MainLocation as the
        /// ReferenceField and GLN as the viewed field.
        /// </summary>
        [VisibilityContext("Default", 5)]
        [ManagedField(LookupField = true, ViewedField = "GLN", ReferenceField = "MainLocation")]
        public string GLN
        {
            get
            {
                var result = (string) _data[Fields.GLN];
                return result;
            }
            set { _data[Fields.GLN] = value; }
        }

        /// <summary>
        /// Read-only and viewed through MainLocation's Lookups field.
        /// </summary>
        [ManagedField(ViewedField = "Lookups", ReferenceField = "MainLocation")]
        [Relationship(typeof(LocationLookup), Relation = true)]
        public IReadSet LocationLookups
        {
            get
            {
                var result = (IReadSet) _data[Fields.LocationLookups];
                return result;
            }
        }

        public Location FindCreateLocationByGLN(string gln)
        {
            // A location whose GLN equals the argument is returned first. Otherwise the locations
            // are walked in set order and the first one with a null or empty GLN is claimed by
            // writing the argument into it. So the location made by Initialize is filled before
            // any new one is created.
            Location found = FindLocationByGLN(gln);
            if (found != null)
                return found;
            foreach (Location l in Locations)
            {
                if (l.GLN == gln)
                    return l;
                if (l.GLN == null || l.GLN == string.Empty)
                {
                    l.GLN = gln;
                    return l;
                }
            }
            // Example: with locations A (GLN "x") and B (GLN empty), a call with "y" claims B.
            // With only A present, a new location is created, added to Locations by
            // CreateLocation, and given "y".
            Location result = CreateLocation();
            result.GLN = gln;
            return result;
        }

        /// <summary>
        /// Uses string ==, so the match is exact and case-sensitive. A null argument matches a
        /// location whose GLN is null but not one whose GLN is empty.
        /// </summary>
        public Location FindLocationByGLN(string gln)
        {
            foreach (Location l in Locations)
            {
                if (l.GLN == gln)
                    return l;
            }
            return null;
        }

        /// <summary>
        /// Refers to another Partner. The offered values come from GetTemplates.
        /// </summary>
        [VisibilityContext("Default", 4)]
        [ManagedField]
        [Reference("PartnerPartnerPartnerTemplate", typeof(Partner), Association = true, First = true,
            Bidirectional = false)]
        [Column("Template_oid")]
        [PersistentField("Template")]
        [Relationship(typeof(Partner), Reference = true)]
        [ValueSet("GetTemplates", ValidateChange = true)]
        public Partner Template
        {
            get
            {
                var result = (Partner) _data[Fields.Template];
                return result;
            }
            set { _data[Fields.Template] = value; }
        }

        /// <summary>
        /// Only banking partners get a template list. Every other type gets null, which also means
        /// Node is not read for them.
        /// </summary>
        public IReadSet GetTemplates()
        {
            if (Type != PartnerType.BankingPartner)
                return null;
            return Node.TemplatePartners;
        }

        /// <summary>
        /// A type set matches when both direction and source type are equal. A null target accepts
        /// the first such set; otherwise its mapping must target the given type. Only when no local
        /// set matches is the template asked, recursively, and a partner without a template ends
        /// the chain with null.
        /// </summary>
        public TypeSet FindTypeSet(MessageDirection direction, EntityType source, EntityType target)
        {
            foreach (TypeSet ts in TypeSets)
            {
                if (ts.Direction == direction && ts.Type == source)
                {
                    if (target == null)
                        return ts;
                    if (ts.Mapping != null && ts.Mapping.TargetEntityType == target)
                        return ts;
                }
            }
            if (Template != null)
                return Template.FindTypeSet(direction, source, target);
            return null;
        }

        #region IComparable Members

        /// <summary>
        /// A null or non-Partner argument returns 1, so this partner sorts after it. A null own
        /// Name returns -1 even when the other Name is null too. Otherwise string comparison
        /// decides, and a null p.Name gives 1. For example, "Alpha" against "Beta" is negative.
        /// </summary>
        public int CompareTo(object obj)
        {
            var p = obj as Partner;
            if (p == null)
                return 1;
            if (Name == null)
                return -1;
            return Name.CompareTo(p.Name);
        }

        #endregion

        /// <summary>
        /// Prefers a default address of the exact type and otherwise falls back to the first of
        /// that type. For example, A (not default) then B (default) gives B. A and C, both not
        /// default, gives A. No address of the type gives null.
        /// </summary>
        public AddressBase FindAddress(AddressType at)
        {
            AddressBase r = null;
            foreach (AddressBase ab in Addresses)
                if (ab.AddressType == at)
                {
                    if (ab.IsDefault)
                        return ab;
                    if (r == null)
                        r = ab;
                }
            return r;
        }

        public TypeSet FindCreateTypeSet(MessageDirection direction, EntityType source)
        {
            // A null source returns null without creating anything.
            if (source == null)
                return null;
            TypeSet result = null;
            foreach (TypeSet ts in TypeSets)
            {
                // Only direction and source are compared. Mapping and target are ignored here,
                // unlike FindTypeSet, and the first match in set order is used.
                if (ts.Direction == direction && ts.Type == source)
                {
                    result = ts;
                    break;
                }
            }
            if (result == null)
            {
              // If nothing matches, a new type set is created and added to TypeSets, then stamped
              // with direction and source so that a later call finds it.
              result = CreateTypeSet();
              result.Direction = direction;
              result.Type = source;
            }
            return result;
        }

        /// <summary>
        /// Returns the first address in set order whose type matches and whose name is exactly
        /// equal by string ==. A null name matches only an address with a null Name.
        /// </summary>
        public AddressBase FindAddressByTypeAndName(AddressType at, string name)
        {
            foreach (AddressBase ab in Addresses)
            {
                if (ab.AddressType == at && ab.Name == name)
                    return ab;
            }
            return null;
        }
    }
}
