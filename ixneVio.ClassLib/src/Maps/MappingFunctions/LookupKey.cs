using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// XPath function lookupKey(table, value[, valueDesc[, key[, keyDesc]]]) that returns the
	/// lookup key mapped to a value. Depending on the options it can create missing tables, value
	/// entries and keys.
	/// </summary>
	public class LookupKey : IXsltContextFunction
	{
		private LookupValueOptions _lookupOptions;
		private MappingContext _context;

		/// <summary>
		/// Constructor
		/// takes a LookupValueOptions enum as parameter
		/// </summary>
		/// <param name="mvo"></param>
		public LookupKey(LookupValueOptions mvo)
		{ 
			_lookupOptions = mvo;
		}

		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get
			{
				return new XPathResultType[] { 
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
				return 2;
			}
		}

		public int Maxargs
		{
			get
			{
				return 5;
			}
		}

		public object Invoke(XsltContext xsltContext, object[] args, System.Xml.XPath.XPathNavigator docContext)
		{
			string lookupTable = MappingContext.GetStringOf(args[0]);
			string lookupVal = MappingContext.GetStringOf(args[1]);

			string lookupValDesc = string.Empty;
			string lookupKey = string.Empty;
			string lookupKeyDesc = string.Empty;

			// The lookup location is always the cached one of partner type Unknown, whatever the
			// options.
			_context = xsltContext  as MappingContext;

			ixneVio.Data.Location l = _context.GetCachedLocation(ixneVio.Api.PartnerType.Unknown);

			bool autoAdd = (_lookupOptions & LookupValueOptions.AutoAdd) != 0;
			bool tp_Spec = (_lookupOptions & LookupValueOptions.TradingPartnerSpecific) != 0;

			bool anyValuesAdded = false;
			bool anyValuesAddedVP = false;

			if (args.Length > 2)
			{
				lookupValDesc = MappingContext.GetStringOf(args[2]);
			}

			if (args.Length > 3)
			{
				lookupKey = MappingContext.GetStringOf(args[3]);
			}

			if (args.Length > 4)
			{
				lookupKeyDesc = MappingContext.GetStringOf(args[4]);
			}

			// A missing table name is a mapping error, while an empty value just yields an empty
			// key.
			if (lookupTable == null || lookupTable.Length == 0)
			{
				throw new Exception("No lookup table specified");
			}

			if (lookupVal == null || lookupVal.Length == 0)
			{
				return string.Empty;
			}

			// Partner-specific tables belong to the location, so without a cached location there
			// is nothing to search or create in.
			if ((_lookupOptions & LookupValueOptions.TradingPartnerSpecific) != 0 
				&& l == null)
			{
				throw new Exception("Partner has to be set");
			}

			string key = GetLookupKey(l,
									lookupTable,
									lookupVal,
									autoAdd,
									tp_Spec,
									lookupValDesc,
									lookupKey,
									lookupKeyDesc, 
									ref anyValuesAdded,
									ref anyValuesAddedVP
									);

			// A task is raised only when both the value entry and the key entry were newly created
			// in this call.
			if (anyValuesAdded)
			{
				if (anyValuesAddedVP)
				{
					_context.AddTask(
						ixneVio.Api.TaskMessage.NewLookupValuesAdded
						, lookupTable + "  [" 
						+ lookupVal + " - " 
						+ lookupValDesc + ",  " 
						+ lookupKey + " - "
						+ lookupKeyDesc + "]"
						, l
						);
				}
			}
			
			// XPath callers always get a string, never null.
			if (key == null)
			{
				key = string.Empty;
			}

			return key;
		}

		#endregion

		/// <summary>
		/// GetLookupKey
		/// </summary>
		/// <param name="lookup_table"></param>
		/// <param name="lookup_val"></param>
		/// <param name="auto_add">should there be a lookup key added if the value does not exist</param>
		/// <param name="tp_spec">partner specific</param>
		/// <param name="lookup_valdesc"></param>
		/// <param name="lookup_key"></param>
		/// <param name="lookup_keydesc"></param>
		/// <param name="lookupEntryAdded"></param>
		/// <returns></returns>
		protected string GetLookupKey(ixneVio.Data.Location l, string lookup_table, string lookup_val, bool auto_add, bool tp_spec, string lookup_valdesc, string lookup_key, string lookup_keydesc, ref bool lookupValuesAdded, ref bool lookupValuesAddedVP)
		{
			// Both flags are reset first, so callers see only additions made by this call. Null is
			// returned when no table or value provider exists, or when no key is found and
			// auto_add is off.
			lookupValuesAdded = false;
			lookupValuesAddedVP = false;

			ixneVio.Data.LookupTable lt = GetLookupTable(l, lookup_table, auto_add, tp_spec);

			if (lt == null)
			{
				return null;
			}

			// then search the value
			ixneVio.Data.LookupTableValueProvider vlt = lt.LookupTableType.ValueProvider;
			
			if (vlt == null)
			{
				return null;
			}

			ixneVio.Data.LookupTableValueProviderEntry vr = vlt.FindLookupEntry(lookup_val);

			// make sure that there is a value entry added
			if (vr == null)
			{
				if (auto_add)
				{
					// The new value entry is what the key entry created below links to. Without
					// auto_add, vr stays null.
					vr = vlt.CreateEntry();
					vr.Val = lookup_val;
					vr.Description = lookup_valdesc;

					// we have added, and then searched 
					// but could not we have gotten a new value added because of this
					lookupValuesAddedVP = true;
				}
			}

			// then search the key
			ixneVio.Data.LookupTableEntry res = lt.FindEntryByVal(lookup_val);

			// create it and link to provider
			if (res == null)
			{
				if (auto_add)
				{
					// FindCreateEntry reuses an existing entry with the given key, so an existing
					// key can be relinked to this value; without a key each value gets its own
					// new entry.
					if (lookup_key == null || lookup_key.Length == 0)
					{
						res = lt.CreateEntry();
						res.Key = lookup_key;
					}
					else
					{
						res = lt.FindCreateEntry(lookup_key);
					}
					res.Description = lookup_keydesc;
					res.ValueEntry = vr;

					// we have added, and then searched 
					// but could not we have gotten a new value added because of this
					lookupValuesAdded = true;
				}
			}

			return (res != null) ? res.Key : null;
		}

		/// <summary>
		/// Searches for Lookup table based on type
		/// </summary>
		/// <param name="lookup_table"></param>
		/// <param name="auto_add"></param>
		/// <param name="tp_spec"></param>
		/// <returns></returns>
		protected ixneVio.Data.LookupTable GetLookupTable(ixneVio.Data.Location l, string lookup_table, bool auto_add, bool tp_spec)
		{
			ixneVio.Data.LookupTable lt = null;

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
				Quavito.Eva.Core.Persistence.Query q = _context.App.CreateQuery(typeof(ixneVio.Data.LookupTable));
				q.Criterion = q.Field("Name") == lookup_table;
				Quavito.Collections.IReadSet set = q.Execute();
				if (set.Count > 0)
				{
					lt = set[0] as ixneVio.Data.LookupTable;
				}
			}

			return lt;
		}

	} // class LookupKey
} // namespace
