/*
 * Resolves a key to a value in a lookup table, as an XSLT extension function taking a table, a key
 * and an optional key description. The table is found either by type on the trading partner's
 * location or by name on the application node. Constructor flags select partner-specific tables,
 * auto-adding of missing tables and keys, and returning the value's description instead of the
 * value. Invoke validates the arguments and delegates to GetLookupValue, which uses GetLookupTable
 * and the key index kept by FindEntryByKey and FindCreateEntryByKey. When a key was added, a
 * NewLookupValuesAdded task is queued.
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
	/// Summary description for LookupValue.
	/// </summary>
	public class LookupValue : IXsltContextFunction
    {
        private LookupValueOptions _lookupOptions;
        /// <summary>
        /// Key index for the table in _lt only; FindEntryByKey rebuilds it whenever a different
        /// table is passed, so alternating tables rebuild it each time.
        /// </summary>
        private Hashtable _entries;
        private LookupTable _lt;
        private MappingContext _context;

        
        public LookupValue(LookupValueOptions mvo)
        {
            _lookupOptions = mvo;
        }

        //---------------
        public XPathResultType[] ArgTypes 
        {
            get {return new XPathResultType[]{XPathResultType.String, XPathResultType.String, XPathResultType.String};}
        }

        public XPathResultType ReturnType 
        {
            get {return XPathResultType.String;}
        }

        public int Minargs 
        {
            get {return 2;}
        }

        public int Maxargs 
        {
            get {return 3;}
        }


        //---------------
        public Object Invoke(XsltContext xsltContext, Object[] args, 
            System.Xml.XPath.XPathNavigator docContext) 
        {
            string lookup_table = MappingContext.GetStringOf(args[0]);
            string lookup_key = MappingContext.GetStringOf(args[1]);
            string lookup_keydesc = string.Empty;

            bool auto_add = ((_lookupOptions & LookupValueOptions.AutoAdd) != 0);
            bool tp_spec = ((_lookupOptions & LookupValueOptions.TradingPartnerSpecific) != 0);
            bool get_VPdecr = ((_lookupOptions & LookupValueOptions.GetVPDescription) != 0);
            _context = xsltContext as MappingContext;

		    //  to know which partner we are working with
            Location l = _context.GetCachedLocation(PartnerType.TradingPartner);

            bool lookupValuesAdded = false;

            if(args.Length > 2)
            {
                lookup_keydesc = MappingContext.GetStringOf(args[2]);
            }

            if (lookup_table == null || lookup_table.Length == 0)
            {
                throw new Exception("No lookup table specified");
            }
            if (lookup_key == null || lookup_key.Length == 0)
            {
                return string.Empty;
            }
            
            // Partner-specific tables need a location, so a null one throws here, but only after
            // the empty-key check.
            if ((_lookupOptions & LookupValueOptions.TradingPartnerSpecific) != 0 && l == null)
            {
                throw new Exception("Partner has to be set");
            }

            // call internal function to reduce complexity
            string result = GetLookupValue(l, lookup_table, lookup_key, auto_add, tp_spec,
                                        lookup_keydesc, ref lookupValuesAdded, get_VPdecr);
			
			if(lookupValuesAdded)
			{
                // The task text joins table, key and description, e.g. "Units  [PCE - piece]" with
                // two spaces before the bracket.
                _context.AddTask(TaskMessage.NewLookupValuesAdded, lookup_table + "  [" + lookup_key + " - " + lookup_keydesc + "]", l);
			}

			// Null covers a missing table, a missing key without auto-add and an entry without a
			// value.
			if (result == null)
			{
				result = string.Empty;
			}

            return result;

        }

        #region . . . private functions  . . .

        protected string GetLookupValue(Location l, string lookup_table, string lookup_key, bool auto_add, bool tp_spec,
                                        string lookup_keydesc, ref bool lookupValuesAdded, bool get_VPdecr)
        {
            // Reset first so the flag is true only when this call created an entry.
            lookupValuesAdded = false;
            LookupTable lt = GetLookupTable(l, lookup_table, auto_add, tp_spec);
            if (lt == null) { return null; }

            LookupTableEntry lte = FindEntryByKey(lookup_key, lt);
            if (lte == null)
            {
                if (auto_add)
                {
                    lte = FindCreateEntryByKey(lookup_key, lt);
                    lte.Description = lookup_keydesc;
                    lookupValuesAdded = true;
                }
            }
            if (lte != null)
            {
                // Every found or created entry is stamped with the request time before its value
                // or description is returned.
                lte.LastRequested = System.DateTime.Now;
                return (get_VPdecr ? lte.ValDescription : lte.Val);
            }

            return null;
        }
        protected LookupTable GetLookupTable(Location l, string lookup_table, bool auto_add, bool tp_spec)
        {
            LookupTable lt = null;
            // Partner-specific tables are found by type on the location and, with auto-add,
            // created and named e.g. "AutoLookup [ Units ]"; node tables are found by name on the
            // node or through FindParentAccesibleLookupTableByName, and auto-add does not apply to
            // them.
            if (tp_spec)
            {
                lt = l.FindLookupTableByType(lookup_table);
                if (lt == null)
                {
                    if (auto_add)
                    {
                        lt = l.FindCreateLookupTableByType(lookup_table);
                        lt.Name = "AutoLookup [ " + lookup_table + " ]";
                    }
                }
            }
            else
            {
                Node node = _context.App.Node;
                // No node means no table, so GetLookupValue yields null and Invoke returns empty.
                if (node == null) { return null; }
                lt = node.FindLookupTableByName(lookup_table);
                if (lt == null)
                {
                    lt = node.FindParentAccesibleLookupTableByName(lookup_table);
                }
            }
            return lt;
        }


        //--------Find------
        public LookupTableEntry FindEntryByKey(string key, LookupTable lt)
        {

            if (_lt == null || _lt != lt)
            {
                _lt = lt;
                _entries = _context.App.GetHashtable(_lt.Entries, "Key");
            }

            if (_entries.ContainsKey(key))
            {
                return _entries[key] as LookupTableEntry;
            }

            return null;

        }
        //--------Find or Create------
        public LookupTableEntry FindCreateEntryByKey(string key, LookupTable lt)
        {
            // This call also makes _entries belong to lt, so the Add below targets the right
            // index, and the key is known to be absent there, so Add meets no duplicate.
            LookupTableEntry lte =  FindEntryByKey(key, lt);
            if(lte != null)
            {
                return lte;
            }
         
            lte = lt.CreateEntry();
            lte.Key = key;
            _entries.Add(key, lte);
            return lte;
        }
        #endregion
    }
}
