/*
 * Wraps a Location so that it can be shown together with its partner, its lookup tables and two
 * message lists. Initialize stores the location in ViewLocation, and the lookup-table and message
 * properties read ViewLocation again on every access. So each read rebuilds its result instead of
 * reusing a stored one. GetMessageListView builds both message lists from one query over Message.
 * The query filters on direction and then, depending on the location's PartnerType, on the
 * message's Partner or OwnLocation field, compared against this view's Partner.
 */
using Quavito.Collections;
using Set = Quavito.Collections.Set;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Application=ixneVio.Data.Application;
using IData=Quavito.Eva.Core.IData;
using LookupTable=ixneVio.Data.LookupTable;
using MessageDirection=ixneVio.Api.MessageDirection;
using Partner=ixneVio.Data.Partner;
using PartnerType=ixneVio.Api.PartnerType;

namespace ixneVio.Data
{
    [ManagedClass(Application = typeof(Application))]
    public class LocationView
    {
        #region Data

        /// <summary>
        /// Backing store for every field. Each accessor reads and writes it by a string key that
        /// matches the constant of the same name in Fields.
        /// </summary>
        [Quavito.Goma.Attributes.DataField]
        IData _data;

        public Application Application
        {
            get { return (Application) _data.Application; }
        }

        #endregion

        /// <summary>
        /// String names of the managed fields, each equal to the property name and the _data key it
        /// uses.
        /// </summary>
        public class Fields
        {
            #region Field Constants

            public const string Partner = "Partner";
            public const string ViewLocation = "ViewLocation";
            public const string LookupTables = "LookupTables";
            public const string Self = "Self";
            public const string OutboundMessages = "OutboundMessages";
            public const string InboundMessages = "InboundMessages";

            #endregion
        }

        #region Methods

        /// <summary>
        /// Runs when a view is created for a Location. ViewLocation is the mandatory field that
        /// LookupTables and GetMessageListView dereference, so they throw if it was never set.
        /// </summary>
        [ManagedMethod(MethodType.Initialize)]
        public void Initialize(Location l)
        {
            ViewLocation = l;
        }

        #endregion

        #region View Fields

        #region [p] Partner

        /// <summary>
        /// Not set by Initialize. GetMessageListView compares each message's Partner or OwnLocation
        /// field against this value.
        /// </summary>
        [Relationship(typeof (Partner), Reference = true)]
        [VisibilityContext("Default.TreeNode", 50)]
        [ManagedField(
            ViewedField = "Partner",
            ReferenceField = "ViewLocation")]
        public Partner Partner
        {
            get { return (Partner) _data["Partner"]; }
            set { _data["Partner"] = value; }
        }

        #endregion

        #region [p] ViewLocation

        [ManagedField(Mandatory = true)]
        [VisibilityContext("Default.TreeNode", 10)]
        [Relationship(typeof (Location), Reference = true)]
        public Location ViewLocation
        {
            get { return (Location) _data["ViewLocation"]; }
            set { _data["ViewLocation"] = value; }
        }

        #endregion

        #region [p] LookupTables

        [ManagedField(ProxyField = true)]
        [VisibilityContext("Default.TreeNode", 20)]
        [Relationship(typeof (LookupTable), Relation = true)]
        public IReadSet LookupTables
        {
            get
            {
                // A fresh set is built on every read from the lookups of ViewLocation, holding the
                // Table of each LocationLookup. Changes to the location's lookups therefore show
                // up on the next read.
                var set = new Set();

                foreach (LocationLookup l in ViewLocation.Lookups)
                {
                    set.Insert(l.Table);
                }

                return set;
            }
        }

        #endregion

        //[p] Self
        [ManagedField(Mandatory = true, ProxyField = true)]
        [Relationship(typeof (LocationView), Reference = true)]
        public LocationView Self
        {
            // Exposes the view itself as a reference field. Every read returns this same instance.
            get { return this; }
        }

        //[p] OutboundMessages
        [ManagedField(Mandatory = true, ProxyField = true)]
        [VisibilityContext("Default.TreeNode", 40)]
        [Relationship(typeof (CoreListView), Reference = true)]
        public CoreListView OutboundMessages
        {
            get
            {
                // A new list view is created on every read, and the display name is set on it
                // after construction.
                CoreListView lv = GetMessageListView(MessageDirection.Outbound);

                lv.Name = "Outbound Messages";

                return lv;
            }
        }

        //[p] InboundMessages
        [ManagedField(Mandatory = true, ProxyField = true)]
        [VisibilityContext("Default.TreeNode", 30)]
        [Relationship(typeof (CoreListView), Reference = true)]
        public CoreListView InboundMessages
        {
            get
            {
                CoreListView lv = GetMessageListView(MessageDirection.Inbound);

                lv.Name = "Inbound Messages";

                return lv;
            }
        }

        #endregion

        /// <summary>
        /// Builds a Message query that always matches on Direction, then narrows it by the kind of
        /// partner the location has. For example, a TradingPartner location with Partner P gives
        /// Direction == dir and Partner == P. A SystemPartner location gives Direction == dir and
        /// OwnLocation == P. Any other PartnerType filters on direction alone. The "as" cast yields
        /// null if CreateInstance returns something other than a CoreListView.
        /// </summary>
        public CoreListView GetMessageListView(MessageDirection dir)
        {
            Query q = Application.CreateQuery(typeof (Message));

            //	Always filter on Direction
            q.Criterion = (q.Field("Direction") == dir);

            //	Filter location by type
            if (ViewLocation.PartnerType == PartnerType.TradingPartner)
                q.Criterion &= q.Field("Partner") == Partner;
            else if (ViewLocation.PartnerType == PartnerType.SystemPartner)
                q.Criterion &= q.Field("OwnLocation") == Partner;

            //	Construct and return the list view
            return Application.CreateInstance(typeof (CoreListView), q) as CoreListView;
        }
    }
}
