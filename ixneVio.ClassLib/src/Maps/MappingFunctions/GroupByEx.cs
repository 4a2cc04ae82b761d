/*
 * Groups nodes by the string values of up to four XPath selectors and hands the groups back to
 * XSLT as a node set. Invoke builds one tab-joined key per node from the selector results and
 * collects cloned nodes per key in a Hashtable. Result turns each key and its nodes into a
 * ResultGroup, optionally sorted by SortResult. The Items meta info is then retyped from the first
 * group, and the result is loaded into a MapObjectDocument and navigated at /Result/Groups.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;

using ixneVio.Api;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	public class GroupByEx : IXsltContextFunction
	{
		private bool _sortResult;
		
		public bool SortResult
		{
			get { return _sortResult; }
			set { _sortResult = value; }
		}
		
		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get
			{			 
				return new XPathResultType[] { XPathResultType.Any, XPathResultType.String, XPathResultType.String, XPathResultType.String };
			}
		}

		public XPathResultType ReturnType
		{
			get
			{
				return XPathResultType.Any;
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
			if (args.Length < 2)
			{
				throw new Exception("not enpough arguments");
			}
			
			// The first argument is either a node set or a string query, which is evaluated from
			// the context node.
			XPathNodeIterator iter = args[0] as XPathNodeIterator;

			if (iter == null)
			{
				string query = MappingContext.GetStringOf(args[0]);
				iter = docContext.Select(query);
			}

			// Read in MapSeletors that define what values the result should be grouped by			
			ArrayList groupMapSelectors = new ArrayList();
			// Null selector strings are skipped. With no selectors every node gets the empty key
			// and lands in a single group.
			for (int i = 1; i < args.Length; i++)
			{
				string selQuery = MappingContext.GetStringOf(args[i]);
				if (selQuery != null)
				{
					MapSelector ms = new MapSelector();
					ms.Query = selQuery;
					groupMapSelectors.Add(ms);
				}
			}

			Hashtable resultHash = new Hashtable();

			// Now iterate the nodes and place them in accordance to the value of the selects.
			while (iter.MoveNext())
			{
				// Each selector appends its value and a tab. For example, selectors @a and @b on a
				// node with values A and 7 give the key "A\t7\t".
				string key = string.Empty;
				foreach (MapSelector ms in groupMapSelectors)
				{
					string val = MappingContext.GetStringOf(iter.Current.Evaluate(ms.GetCompiledQuery(iter.Current, xsltContext)));
					key = key + val + "\t";
				}
				key.TrimEnd('\t');
				
				ArrayList al = resultHash[key] as ArrayList;
				if (al == null)
				{
					al = new ArrayList();
					resultHash.Add(key, al);
				}
				// The clone is needed because MoveNext repositions iter.Current. ResultGroup later
				// casts each stored node to MapDocNavigator.
				al.Add(iter.Current.Clone());
			}

			Result result = new Result(resultHash);
			// Without sorting, group order follows Hashtable enumeration and is unspecified.
			if (SortResult)
			{
				result.Sort();
			}

			MapObjectMeta resmi = new MapObjectMeta(typeof(ixneVio.ClassLib.Maps.MappingFunctions.Result));
			
			// Only the first group's ItemType is used. With no groups, the Items meta info is not
			// reloaded.
			if ((result.Groups.Count > 0) && ((result.Groups[0] as ResultGroup).ItemType != null)) 
			{			
				MetaItem itemsMetaItem = resmi.Root.FindSubMetaItemByName("Items", 1, false);
				resmi.ReLoadSubMetaInfo(itemsMetaItem, (result.Groups[0] as ResultGroup).ItemType); 
			}
		
			MapObjectDocument rmo = new MapObjectDocument(resmi);
			rmo.LoadObject(result);

			MapDocNavigator nav = new MapDocNavigator(rmo);

			return nav.Select("/Result/Groups");

		}
		#endregion
	} // class GroupByEx

	public class Result : 
			ixneVio.Api.IMapObjectRoot,
			ixneVio.Api.IMapObjectItem
	{

		[MapListType(typeof(ResultGroup))]
		public ArrayList Groups;

		/// <summary>
		/// Creates one ResultGroup per distinct key.
		/// </summary>
		public Result(Hashtable resultHash)
		{
			Groups = new ArrayList(resultHash.Count);

			foreach (DictionaryEntry de in resultHash)
			{
				Groups.Add(new ResultGroup(de.Key as string, de.Value as ArrayList));
			}
		}

		public void Sort()
		{
			Groups.Sort();
		}
	}

	public class ResultGroup : ixneVio.Api.IMapObjectItem, IComparable
	{
		public string SearchKey;

		public string Key1;
		public string Key2;
		public string Key3;
		public string Key4;
	
		[MapListType(typeof(ixneVio.Api.IMapMetaDynamicType))]
		public ArrayList Items;

		[MapIgnore]
		public System.Type ItemType;

		public ResultGroup(string key, ArrayList nodes)
		{
			SearchKey = key;

			// Splitting "A\t7\t" yields three parts, so Key1 = A and Key2 = 7. A part is copied
			// only when another part follows it, so Key4 needs five parts.
			string[] keys = key.Split('\t');
			if (keys.Length > 1)
			{
				Key1 = keys[0];
				if (keys.Length > 2)
				{
					Key2 = keys[1];
					if (keys.Length > 3)
					{
						Key3 = keys[2];
						if (keys.Length > 4)
						{
							Key4 = keys[3];
						}
					}
				}
			}

			Items = new ArrayList();
			foreach (MapDocNavigator nav in nodes)
			{
				if ((nav != null) && (nav.CurrentElement != null))
				{
					// ItemType comes from the first usable node: its SubType when its meta item is
					// a list, otherwise its DataType.
					if (ItemType == null)
					{
						if (nav.CurrentElement.MetaItem.IsList)
						{
							ItemType = nav.CurrentElement.MetaItem.SubType;
						}
						else
						{
							ItemType = nav.CurrentElement.MetaItem.DataType;
						}
					}
					Items.Add(nav.CurrentElement.Instance);
				}
			}
		}

		#region IComparable Members

		/// <summary>
		/// Compares Key1, then Key2, then Key3, case-insensitively. Key4 and SearchKey are ignored,
		/// a non-ResultGroup counts as equal, and null keys sort before non-null ones.
		/// </summary>
		public int CompareTo(object obj)
		{
			ResultGroup r = obj as ResultGroup;
			if (r == null)
			{
				return 0;
			}

			int result = string.Compare(Key1, r.Key1, true);
			if (result != 0)
			{
				return result;
			}

			result = string.Compare(Key2, r.Key2, true);
			if (result != 0)
			{
				return result;
			}

			result = string.Compare(Key3, r.Key3, true);

			return result;
		}

		#endregion
	} // class ResultGroup
} // namespace ixneVio.ClassLib.Maps.MappingFunctions
