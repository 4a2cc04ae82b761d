/*
 * Links a key of a location's lookup table to a value provider entry holding a given value. It
 * creates the key when it is missing and the location lookup allows new keys, and creates the
 * provider entry when none has the value. Invoke resolves the lookup table type by name, then the
 * location's lookup for that type and its table, throwing on any missing piece or missing cached
 * location. A disabled location lookup returns false without changes; otherwise the value and
 * description are written and true is returned. Types, location lookups and per-table key maps are
 * cached for the instance's lifetime.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	public class LookupLocationAutoAddLookupValue : IXsltContextFunction
	{
		private ixneVio.Api.PartnerType _partnerType;

		/// <summary>
		/// Set again on every Invoke. The Find helpers read it, so they only work after Invoke has
		/// set it.
		/// </summary>
		MappingContext _context;
		/// <summary>
		/// Maps each lookup table to a Hashtable of its entries by key. Invoke also adds newly
		/// created keys here.
		/// </summary>
		Hashtable _lookupTables = new Hashtable();
		Hashtable _lookupTableTypes = new Hashtable();
		/// <summary>
		/// Keyed by the location's Oid text joined with the type name.
		/// </summary>
		Hashtable _locationLookups = new Hashtable();

		public LookupLocationAutoAddLookupValue(ixneVio.Api.PartnerType pt)
		{
			_partnerType = pt;
		}
		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get
			{			 
				return new XPathResultType[] { 
												 XPathResultType.String,
												 XPathResultType.String,
												 XPathResultType.String,
												 XPathResultType.String
											 };
			}
		}

		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.String;
			}
		}

		public int Minargs
		{
			get
			{
				return 3;
			}
		}

		public int Maxargs
		{
			get
			{
				return 4;
			}
		}

		public object Invoke(XsltContext xsltContext, object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			string lookupTableType = MappingContext.GetStringOf(args[0]);
			string lookupKey = MappingContext.GetStringOf(args[1]);
			string lookupVal = MappingContext.GetStringOf(args[2]);
			string lookupValDesc = string.Empty;

			_context = xsltContext  as MappingContext;
			
			ixneVio.Data.Location l = _context.GetCachedLocation(_partnerType);
			if (l == null)
			{
				throw new Exception("Location was not set yet");
			}

			if (args.Length > 3)
			{
				lookupValDesc = MappingContext.GetStringOf(args[3]);
			}
			
			if (lookupTableType == null 
				|| lookupTableType.Length == 0)
			{
				throw new Exception("No LookupTableType specified");
			}

			if (lookupKey == null || lookupKey.Length == 0)
			{
				throw new Exception("No LookupKey was specified");
			}

			//disclose the arccortype
			ixneVio.Data.LookupTableType ltt = FindLookupTableTypeByName(lookupTableType);
			if (ltt == null)
			{
				throw new Exception("Unknown LookupTableType " + lookupTableType);
			}

			//disclose the locatinLookup
			ixneVio.Data.LocationLookup ll = FindLocationLookupByType(l, ltt);
			if (ll == null)
			{
				throw new Exception("No type " + lookupTableType + " in location " + l.DisplayName);
			}

			// A disabled lookup stops here, before any key is created.
			if (!ll.Enabled)
			{
				return false;
			}

			//disclose the lookupTable
			ixneVio.Data.LookupTable lt = ll.Table;
			if (lt == null)
			{
				throw new Exception("No table " + lookupTableType + " in location " + l.DisplayName);
			}

			//disclose the lookupTableEntry
			ixneVio.Data.LookupTableEntry te = FindEntry(lt, lookupKey);
			// A new key is only created when the location lookup has AddNewKeys set. The value
			// description also becomes the key description.
			if (te == null && ll.AddNewKeys)
			{
				te = lt.CreateEntry();
				te.Key = lookupKey;
				te.Description = lookupValDesc;
				// Besides stamping the request time, the new entry is put into the hash FindEntry
				// filled for lt. A repeat of this key within this instance therefore finds it
				// instead of creating a second entry.
				te.LastRequested = DateTime.Now;
				(_lookupTables[lt] as Hashtable)[te.Key] = te;
				_context.AddIssue(IssueLevel.Info, "New lookup key created " + lookupKey + " [" + lookupValDesc + "] in Lookuptable: " + lt.Name, lt);
			}
			// Without AddNewKeys, an unknown key is an error.
			if (te == null)
			{
				throw new Exception("Unknown key " + lookupKey + " in table " + lt.Name);
			}
			
			//disclose the lookupTableValueProvider as last ressort
			ixneVio.Data.LookupTableValueProviderEntry vpe = ltt.ValueProvider.FindLookupEntry(lookupVal);
			// A value with no provider entry gets a new one, which is filled in below like an
			// existing entry.
			if (vpe == null)
			{
				vpe = ltt.ValueProvider.CreateEntry();
				_context.AddIssue(IssueLevel.Info, "Lookup Value for key " + lookupKey + " Val " + lookupVal + " " + lookupValDesc + " created", lt); 
			}
			else
			{
				// An existing value is only reported when it differs from the entry the key
				// already points to.
				if (vpe != te.ValueEntry)
				{
					_context.AddIssue(IssueLevel.Info, "Lookup Value for key " + lookupKey + " changed to Val " + lookupVal + " " + lookupValDesc, lt); 
				}
			}


			//Set Values
			vpe.Val = lookupVal;
			// With only three arguments, the description is overwritten with an empty string.
			vpe.Description =	lookupValDesc;
			te.ValueEntry = vpe;

			return true;
		}

		#endregion

		private ixneVio.Data.LookupTableEntry FindEntry(ixneVio.Data.LookupTable lt, string key)
		{
			Hashtable entryHash = _lookupTables[lt] as Hashtable;
			if (entryHash == null)
			{
				entryHash = new Hashtable();
				// fill the hashtable
				foreach (ixneVio.Data.LookupTableEntry lte in lt.Entries)
				{
					// If keys repeat in the table, the later entry wins.
					entryHash[lte.Key] = lte;
				}

				_lookupTables[lt] = entryHash;
			}

			ixneVio.Data.LookupTableEntry e = entryHash[key] as ixneVio.Data.LookupTableEntry;

			return e;
		}


		private ixneVio.Data.LookupTableType FindLookupTableTypeByName(string lookupTableType)
		{
			ixneVio.Data.LookupTableType ltt = _lookupTableTypes[lookupTableType] as ixneVio.Data.LookupTableType;
			if (ltt != null) 
			{
				return ltt;
			}
		
			ltt = _context.App.Node.FindLookupTableTypeByName(lookupTableType);

			// cache even null
			_lookupTableTypes[lookupTableType] = ltt;

			return ltt;
		}

		private ixneVio.Data.LocationLookup FindLocationLookupByType(ixneVio.Data.Location loc, ixneVio.Data.LookupTableType ltt)
		{
			// For example, an Oid printing as 42 and type name Unit give the key 42Unit.
			string key = loc.Oid.ToString() + ltt.Name; 
			ixneVio.Data.LocationLookup lll = _locationLookups[key] as ixneVio.Data.LocationLookup;
			if (lll != null)
			{
				return lll;
			}

			lll = loc.FindLocationLookupByType(ltt);

			key = loc.Oid.ToString() + ltt.Name; 
			// cache even null
			_locationLookups[key] = lll;

			return lll;
		}
	} // LookupLocationAutoAddLookupValue
}
