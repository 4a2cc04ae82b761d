/*
 * Resolves a key through the lookup table attached to the cached location of one partner type, as
 * an XSLT extension function taking a table type name, a key and an optional key description.
 * Invoke gets the location from the MappingContext, then resolves the table type, the location's
 * lookup for that type and that lookup's table. It creates the lookup and the table when the type
 * allows auto-add, and then finds or creates the entry. Three Hashtables on the instance cache
 * table types, location lookups and per-table key indexes across calls on the same instance.
 * Misses and auto-creations are reported through AddIssue, and unresolved lookups return an empty
 * string.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;
using ixneVio.Data;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Summary description for LookupLocationValue.
	/// </summary>
    public class LookupLocationValue : IXsltContextFunction
    {
        /// <summary>
        /// Option flags from the second constructor; Invoke tests only GetVPDescription, which
        /// switches the result from Val to ValDescription.
        /// </summary>
        private LookupValueOptions _lookupOptions;
        private PartnerType _partnerType;
        /// <summary>
        /// Set from the XSLT context at the start of each Invoke; the Find helpers read it, so they
        /// must only run after that assignment.
        /// </summary>
        private MappingContext _context;
        /// <summary>
        /// Maps each LookupTable to a Hashtable of its entries by key, built once by FindEntry and
        /// also fed the new keys created in Invoke.
        /// </summary>
        private Hashtable _lookupTables = new Hashtable();
        /// <summary>
        /// Table types by name as returned by the node; a cached null reads back as a miss, so that
        /// name is queried again.
        /// </summary>
        private Hashtable _lookupTableTypes = new Hashtable();
        /// <summary>
        /// Location lookups keyed by the location's Oid text followed by the table type name, e.g.
        /// Oid 12 and type Units give "12Units".
        /// </summary>
        private Hashtable _locationLookups = new Hashtable();

        /// <summary>
        /// Uses no options, so Invoke returns the entry value rather than its description.
        /// </summary>
        public LookupLocationValue(PartnerType pt)
        {
            _partnerType = pt;
            _lookupOptions = LookupValueOptions.None;
        }

        public LookupLocationValue(PartnerType pt ,LookupValueOptions mvo)
        {
            _partnerType = pt;
            _lookupOptions = mvo;
        }


        //---------------
        public XPathResultType[] ArgTypes
        {
            get { return new XPathResultType[] { XPathResultType.String ,XPathResultType.String ,XPathResultType.String }; }
        }

        public XPathResultType ReturnType
        {
            get { return XPathResultType.String; }
        }

        public int Minargs
        {
            get { return 2; }
        }

        public int Maxargs
        {
            get { return 3; }
        }


        //---------------
        public Object Invoke(XsltContext xsltContext, Object[] args,
                             System.Xml.XPath.XPathNavigator docContext)
        {
            string lookup_table_type = MappingContext.GetStringOf(args[0]);
            string lkey = MappingContext.GetStringOf(args[1]);
            string lkey_desc = string.Empty;
            bool get_VPdescr = false;
            if (_lookupOptions != LookupValueOptions.None)
            {
                get_VPdescr = ((_lookupOptions & LookupValueOptions.GetVPDescription) != 0);
            }
            _context = xsltContext as MappingContext;

            //  to know which partner we are working with
            Location l = _context.GetCachedLocation(_partnerType);
            // The location check comes before argument validation, so a missing location throws
            // even when the key is empty.
            if (l == null)
            {
                throw new Exception("Location was not set yet");
            }

            if(args.Length > 2)
            {
                lkey_desc = MappingContext.GetStringOf(args[2]);
            }

            if (lookup_table_type == null || lookup_table_type.Length == 0)
            {
                throw new Exception("No LookupTableType specified");
            }
            // An empty key is not an error: it returns empty before any table is touched and adds
            // no issue.
            if (lkey == null || lkey.Length == 0)
            {
                return string.Empty;
            }

            // get  all nescessary objects (e.g.: Node, LookupTableType, ...)
            LookupTableType ltt = FindLookupTableTypeByName(lookup_table_type);
            if (ltt == null)
            {
                throw new Exception("Unknown LookupTableType " + lookup_table_type);
            }

            // A missing location lookup is created only when the table type allows auto-add;
            // otherwise, as with a disabled lookup, the call returns empty without an issue.
            LocationLookup ll = FindLocationLookupByType(l, ltt);
            if (ll == null)
            {
                if (ltt.AutoAddNewTables)
                {
                    // New lookups start enabled and take their AddNewKeys setting from the type's
                    // AutoAddKeysDefault.
                    ll = l.CreateLocationLookup();
                    ll.TableType = ltt;
                    ll.Enabled = true;
                    ll.AddNewKeys = ltt.AutoAddKeysDefault;
                    _context.AddIssue(IssueLevel.Info, "Added AutoLocationLookupTable type "
                        + lookup_table_type + " for Location " + l.DisplayName, l);
                }
                else
                {
                    return string.Empty;
                }

            }
            else if(!ll.Enabled)
            {
                return string.Empty;
            }

            LookupTable lt = ll.Table;
            // The lookup exists but points to no table; with auto-add a table is created from the
            // type and named by CreateName, otherwise an Error issue is logged.
            if (lt == null)
            {
                if (ltt.AutoAddNewTables)
                {
                    lt = ltt.CreateLookupTable(); 
                    lt.Name = CreateName(lookup_table_type, l.Name, l.Partner.Name);
                    ll.Table = lt;
                    _context.AddIssue(IssueLevel.Info, "Added LookupTable type "
                        + lookup_table_type + " for Location " + l.DisplayName, l);
                }
                else
                {
                    _context.AddIssue(IssueLevel.Error,
                        "The given location has an empty table reference entry for TableType "
                        + lookup_table_type, l);
                    return string.Empty;
                }
            }
            // Stored before the key lookup, so the context holds this table even when the key
            // turns out to be missing or new.
            _context.RefVariables["&LastRequestedLookupTable"] = lt;

            LookupTableEntry lte = FindEntry(lt, lkey);
            // When the lookup may add keys, a missing key becomes a new entry with the description
            // and request time, goes into the key index, and yields empty because it has no value
            // yet.
            if (lte == null && ll.AddNewKeys)
            {
                lte = lt.CreateEntry();
                lte.Key = lkey;
                lte.Description = lkey_desc;
                lte.LastRequested = DateTime.Now;
                (_lookupTables[lt] as Hashtable)[lte.Key] = lte;
                _context.AddIssue(IssueLevel.Warning, 
                    "New lookup key created " + lkey + " [" + lkey_desc + "] in Lookuptable: " + lt.Name, lt); 
                return string.Empty;
            }
            // If no entry was found OR the lkp table contains no related value
            if (lte == null || lte.Val == null || lte.Val == string.Empty)
            {
                if (ll.ValueRequired)
                {
                    _context.AddIssue(IssueLevel.Error, "No corresponding value found for key " + 
                                        lkey + " [" + lkey_desc + "] in LookupTable: " + lt.Name, lt);
                }
                else
                {
                    _context.AddIssue(IssueLevel.Warning, "Lookup for key " + lkey + " [" + lkey_desc + 
                                        "] has no assigned ValueEntry in LookupTable: " + lt.Name, lt);
                }
                return string.Empty;
            }
            else
            {
                // Only Val is checked for emptiness; with GetVPDescription the description is
                // returned as stored.
                if (get_VPdescr)
                {
                    return lte.ValDescription;
                }
                else
                {
                    return lte.Val;
                }
            }

        }
        /*************************************************/

        private LookupTableEntry FindEntry(LookupTable lt, string key)
        {
            // Builds the key index for a table on first use and reuses it afterwards; if Entries
            // holds a key twice, the later entry wins.
            Hashtable h = _lookupTables[lt] as Hashtable;
            if (h == null)
            {
                h = new Hashtable();
                foreach (LookupTableEntry lte in lt.Entries)
                {
                    h[lte.Key] = lte;
                }
                _lookupTables[lt] = h;
            }

            return h[key] as LookupTableEntry;
        }

        //--------Find------
        private LookupTableType FindLookupTableTypeByName(string lookupTableType)
        {
            // Checks the name cache first and falls back to the application node; the node's
            // result, even null, is written back.
            LookupTableType ltt = _lookupTableTypes[lookupTableType] as LookupTableType;
            if (ltt != null)
            {
                return ltt;
            }
            ltt = _context.App.Node.FindLookupTableTypeByName(lookupTableType);
            _lookupTableTypes[lookupTableType] = ltt;
            return ltt;
        }

        //! Find the LocationLookup of a location for a table type, cached per location and type
        private LocationLookup FindLocationLookupByType(Location loc, LookupTableType ltt)
        {
            // Oid text plus type name, so the same location and type share one cached lookup
            // across calls.
            string key = loc.Oid.ToString() + ltt.Name;
            LocationLookup ll = _locationLookups[key] as LocationLookup;
            if (ll != null)
            {
                return ll;
            }
            ll = loc.FindLocationLookupByType(ltt);
            key = loc.Oid.ToString() + ltt.Name;
            _locationLookups[key] = ll;
            return ll;
        }



        //! Create a name for new browseobject 
        private string CreateName(string type, string locName, string partName)
        {
            // Used when type is null: "AutoTable " followed by today's short date in the current
            // culture.
            string aName = "AutoTable " + DateTime.Today.ToShortDateString();
            if(type == null)
            {
                return aName;
            }

            // Takes the last separator-delimited part of the type, e.g. "Ord.Unit-Codes" gives
            // "Codes"; a trailing separator yields an empty part.
            string[] nameParts = type.Split(new char[]{','	, ' ', '.', '-'}); 
            string lttName = string.Empty;
            if(nameParts != null && nameParts.Length > 0)
            {
                lttName = nameParts[nameParts.Length-1].Trim();
            }

            string locPart = string.Empty;
            nameParts = null;
            // The first part of the location name is preferred, else that of the partner name;
            // e.g. location "Main Store" with type "Ord.Unit-Codes" gives "Codes Main".
            if(locName != null && locName != string.Empty)
            {
                nameParts = locName.Split(new char[]{','	, ' ', '.', '-'});
            }
            else if(partName != null && partName != string.Empty)
            {
                nameParts = partName.Split(new char[]{','	, ' ', '.', '-'});
            }
            if(nameParts != null && nameParts.Length > 0)
            {
                locPart = nameParts[0].Trim();
            }
            return lttName + " " + locPart;
        }

    }
}
