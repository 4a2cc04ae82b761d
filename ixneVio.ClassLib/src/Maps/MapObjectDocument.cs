/*
 * Keeps a tree of MapObjectElement nodes that mirrors an object graph described by a
 * MapObjectMeta. The tree is filled in one of two ways. LoadObject walks an existing root object
 * depth first. AppendElement grows the tree one element at a time along the meta path of the
 * element's container, and can create any missing structure. A Current element anchors the name
 * lookups, which start at its meta item and climb through meta parents. The last appended trigger
 * element is kept as Trigger. Frame value links map each key to the element and meta item that
 * last declared it, so GetFrameValue reads the most recent one.
 */
using System;
using System.Collections;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class MapObjectDocument: IMapObjectDocument
	{
		/// <summary>
		/// _Root is still null here, so Current starts null; the Current getter falls back to Root
		/// once LoadObject or AppendElement has set one.
		/// </summary>
		public MapObjectDocument(MapObjectMeta mom)
		{
			_RootMeta = mom;
			_Current = _Root;
		}

		/// <summary>
		/// The meta is built by reflecting over the runtime type of rootObject, so the object is
		/// then read with exactly that type's members.
		/// </summary>
		public MapObjectDocument(IMapObjectRoot rootObject): this(new MapObjectMeta(rootObject.GetType()))
		{
			LoadObject(rootObject);
		}

		private MapObjectMeta _RootMeta;
		public MapObjectMeta RootMeta
		{
			get{return _RootMeta;}
		}

		/// <summary>
		/// Replaces _Root with a fresh element and rebuilds children from the object;
		/// _linkedFrameValues is not cleared here, so keys are only repointed when redeclared.
		/// </summary>
		public void LoadObject(IMapObjectRoot rootObject)
		{
			_Root = new MapObjectElement(this, _RootMeta.Root, rootObject, null);
			LoadObjectSub(Root);
		}

		/// <summary>
		/// Depth first: a child element is made for each non-null member that has sub items, and
		/// for each entry of such a list member; plain members stay values in the instance, and
		/// null members or lists get no element.
		/// </summary>
		protected void LoadObjectSub(MapObjectElement e)
		{
			e.Document = this;
			LinkFrameValues(e);
			foreach(MetaItem mi in e.MetaItem.Items)
			{
			
				if(mi.FrameValueName!=null)
				{
					e.CheckFrameValue(mi, e.GetValue(mi));
				}


				if(mi.HasSubItems)
				{
					if(!mi.IsList)
					{
						object instance = e.GetValue(mi);
						if(instance!=null)
						{
							// The parent-taking constructor sets Parent, Level and Document but
							// does not add to e.Elements, so the explicit Add below is required.
							MapObjectElement item=new MapObjectElement(this, mi, instance,e);
							e.Elements.Add(item);
							LoadObjectSub(item);
						}
					}
					else
					{
						// A list member's value must implement ICollection, otherwise this cast
						// throws InvalidCastException.
						ICollection l = (ICollection)e.GetValue(mi);
						if(l!=null)
						{
							foreach(object o in l)
							{
								MapObjectElement item=new MapObjectElement(this, mi, o,e);
								e.Elements.Add(item);
								LoadObjectSub(item);
							}
						}
					}
				}
			}
		}

		public event ElementEventHandler OnElementInserted;
		public event ElementEventHandler OnCurrentSet;

		private MapObjectElement _Root;
		public MapObjectElement Root
		{
			get{return _Root;}
		}

		private MapObjectElement _trigger;
		public MapObjectElement Trigger
		{
			get{return _trigger;}
		}

		private MapObjectElement _Current;

		public MapObjectElement Current
		{
			get
			{
				// Still returns null when no root exists yet.
				if(_Current==null)_Current=Root;
				return _Current;
			}
			set
			{
				// Fires OnCurrentSet on every assignment, even when the value is unchanged.
				_Current=value;
				FireCurrentSet(_Current);
			}
		}

		public void FireElementInserted(MapObjectElement e)
		{
			if(OnElementInserted!=null)
				OnElementInserted(this, new ElementEventArgs(e));
		}
		public void FireCurrentSet(MapObjectElement e)
		{
			if(OnCurrentSet!=null)
				OnCurrentSet(this, new ElementEventArgs(e));
		}

		/// <summary>
		/// Case-insensitive; with acceptPartialName, name only has to begin with the item's
		/// external name, e.g. external name "AB" matches "ABX" but not "A".
		/// </summary>
		protected bool CompareMetaItemWithName(MetaItem mi, string name, bool acceptPartialName)
		{
			if(mi==null)return false;
			if(String.Compare(mi.EffectiveExternalName,name,true)==0)
				return true;
			if(acceptPartialName && String.Compare(mi.EffectiveExternalName,0,name,0,mi.EffectiveExternalName.Length,true)==0)
				return true;
			return false;
		}

		/// <summary>
		/// Empty names resolve to a default sub record. Otherwise the search climbs from Current's
		/// meta item toward the root. At each level it tests the item itself, then its sub items
		/// starting at the child just left. For example, if the parent has sub items A, B and C and
		/// the current item is B, then A is never considered, but B and C are.
		/// </summary>
		public MetaItem FindMatchingMetaItemByNameWithTrigger(string name, bool acceptPartialName)
		{
			MetaItem mi_cur=RootMeta.Root;

			if(Current!=null)mi_cur=Current.MetaItem;
			MetaItem mi = mi_cur;
			MetaItem mi_offset=null;
			// Stays on the current item when it is its parent's default sub record; an empty name
			// that matches neither default case falls through to the loop.
			if((name == null || name == String.Empty) && mi_cur.Parent!=null && mi_cur==mi_cur.Parent.DefaultSubRecord)
				return mi_cur;
			if((name == null || name == String.Empty) && mi_cur.DefaultSubRecord!=null)
				return  mi_cur.DefaultSubRecord;
			while(mi!=null)
			{
				if(CompareMetaItemWithName(mi, name, acceptPartialName))return mi;
				MetaItem mi_next=FindMatchingSubItemWithTriggerOffsetted(mi_offset, mi, name, acceptPartialName);
				if(mi_next!=null)return mi_next;
				mi_offset=mi;
				mi=mi.Parent;
			}
			return null;
		}


		/// <summary>
		/// Skips sub items listed before offset_mi. Each remaining sub item matches by its own
		/// name, or through its first sub item flagged Trigger whose name matches, one level deep
		/// only. If offset_mi is not among the sub items, nothing is checked and null is returned.
		/// </summary>
		protected MetaItem FindMatchingSubItemWithTriggerOffsetted(MetaItem offset_mi, MetaItem cur_mi, string name, bool acceptPartialName)
		{
			MetaItem ret=null;
			if(!cur_mi.HasSubItems)return null;
			bool check_offset=true;
			if(offset_mi==null)check_offset=false;
			foreach(MetaItem smi in cur_mi.SubItems)
			{
				if(check_offset)
				{
					if(smi!=offset_mi)continue;
					check_offset=false;
				}

				if(CompareMetaItemWithName(smi, name, acceptPartialName))
					ret = smi;
				else if(smi.HasSubItems)
				{
					foreach(MetaItem sub_smi in smi.SubItems)
					{
						if(sub_smi.Trigger && CompareMetaItemWithName(sub_smi, name, acceptPartialName))
						{
							ret=sub_smi;
							break;
						}
					}
				}
				// Once the offset has been passed, the first hit ends the scan, so earlier
				// siblings win.
				if(!check_offset && ret!=null)break;
			}
			
			return ret;
		}
		public MetaItem FindMatchingMetaItemByEffectiveName(string name)
		{
			// Passes -1 for levels, whose meaning is decided by MetaItem's sub item search.
			return FindMatchingMetaItemByName(name, -1, false, true);
		}


		public MetaItem FindMatchingMetaItemByEffectiveName(string name, int levels)
		{
			return FindMatchingMetaItemByName(name, levels, false, true);
		}

		public MetaItem FindMatchingMetaItemByName(string name)
		{
			return FindMatchingMetaItemByName(name, -1);
		}


		public MetaItem FindMatchingMetaItemByName(string name, int levels)
		{
			return FindMatchingMetaItemByName(name, levels, false, false);
		}


		/// <summary>
		/// Climbs from Current's meta item to the root; at each level the item itself is tested,
		/// then its sub items down to levels. Exact matching is case-sensitive. Partial matching
		/// requires name to start with the item's name, e.g. "AB" matches "ABC". When nothing is
		/// found, or the name is empty, the default sub record rules below decide the result.
		/// </summary>
		public MetaItem FindMatchingMetaItemByName(string name, int levels, bool partialMatch, bool useEffectiveName)
		{
			MetaItem mi_cur = RootMeta.Root;

			if(Current!=null)mi_cur=Current.MetaItem;

			if(name!=null && name!=String.Empty)
				for(MetaItem mi = mi_cur; mi != null; mi = mi.Parent)
				{
					MetaItem found_mi = null;
					if(!partialMatch)
					{
						if(useEffectiveName && mi.EffectiveExternalName==name)
							return mi;
						// Name is tested even when useEffectiveName is set, so either name can
						// match.
						if(mi.Name==name)
							return mi;
						else
							found_mi=mi.FindSubMetaItemByName(name, levels, useEffectiveName);
					}
					else
					{
						if(useEffectiveName && String.Compare(mi.EffectiveExternalName,0,name,0,mi.EffectiveExternalName.Length)==0)
							return mi;
						if(String.Compare(mi.Name,0,name,0,mi.Name.Length)==0)
							return mi;
						found_mi=mi.FindSubMetaItemByPartialName(name, levels, useEffectiveName);
					}
					if(found_mi!=null)
						return found_mi;
				}
			// Stays on a default sub record unless its end-condition regex matches the tag, e.g.
			// condition "^X" with tag "XY" leaves the record and falls to the next check.
			if(mi_cur.Parent!=null && mi_cur==mi_cur.Parent.DefaultSubRecord)
			{
				if(!CheckEndCondition(mi_cur.SupressRecordEndCondition, name == null ? String.Empty : name))
					return mi_cur;
			}

			if(mi_cur.DefaultSubRecord!=null)
				return mi_cur.DefaultSubRecord;
			return null;

		}

		public MetaItem FindMatchingMetaItemByEffectivePartialName(string name, int levels)
		{
			return FindMatchingMetaItemByName(name, levels, true, true);
		}

		public MetaItem FindMatchingMetaItemByPartialName(string name, int levels)
		{
			return FindMatchingMetaItemByName(name, levels, true, false);
		}

		/// <summary>
		/// A missing or empty condition never ends the record; IsMatch is unanchored, so a match
		/// anywhere in the tag counts, and an invalid pattern throws ArgumentException.
		/// </summary>
		private bool CheckEndCondition(string endCondition, string tag)
		{
			if(endCondition == null || endCondition == String.Empty) return false;
			if(System.Text.RegularExpressions.Regex.IsMatch(tag ,endCondition)) return true;
			return false;
		}

		public void AppendElement(MapObjectElement e)
		{
			AppendElement(e,AppendElementOptions.Defaults);
		}

		/// <summary>
		/// A root element is accepted only once. Other elements are placed by walking the meta path
		/// of their container, descending from Root through the last child at each step. The new
		/// element therefore always lands in the most recently added branch.
		/// </summary>
		public bool AppendElement(MapObjectElement ins_e, AppendElementOptions opt)
		{
			if(ins_e.MetaItem==RootMeta.Root)
			{
				if(_Root!=null)
				{
					if((opt & AppendElementOptions.ThrowOnFailure) != 0)
						throw new InvalidOperationException("Cannot insert second root object!");
					else
						return false;
				}
				_Root=ins_e;
				_Root.Document=this;
				if((opt & AppendElementOptions.InitializeInstance) != 0)
				{
					ins_e.EnshureInstance();
				}

				if((opt & AppendElementOptions.SetAsCurrent) != 0)
				{
					Current=ins_e;
				}
				if(ins_e.MetaItem.Trigger)
					_trigger=ins_e;
				LinkFrameValues(ins_e);
				return true;
			}
			// Read before the Root check, so a root-less document still needs a meta item with a
			// parent here.
			MetaItem[] container_path = ins_e.MetaItem.Parent.Path;
			if(Root==null)
			{
				// Auto-created root with a fresh instance, so later EnshureInstance calls on
				// children can attach to it.
				_Root=new MapObjectElement(RootMeta.Root, null);
				Root.EnshureInstance();
				LinkFrameValues(_Root);
				_Root.Document=this;
			}
			MapObjectElement lastInstance = Root;
			MapObjectElement link = lastInstance;
			foreach(MetaItem i in container_path)
			{
				// A mismatch means the latest branch is of another record type. With
				// CreateStructure a new element is made for i. lastInstance then becomes null, so
				// every deeper step also creates a new element instead of reusing one. Example:
				// path [Root, G] where Root's last child is not a G gives a new G under Root.
				if(lastInstance==null || lastInstance.MetaItem!=i)
				{
					if((opt & AppendElementOptions.CreateStructure) == 0)
					{
						if( (opt & AppendElementOptions.ThrowOnFailure) != 0)
							throw new Exception("unable to insert " + i.Name + "; lastInstance: " + lastInstance.Name);
						else
							return false;
					}
					else
					{
						lastInstance = null;
						MapObjectElement ne = new MapObjectElement(i, null);
						link.AddElement(ne);
						if((opt & AppendElementOptions.InitializeInstance) != 0)
						{
							ne.EnshureInstance();
						}

						link = ne;
					}
				}
				else
				{
					link=lastInstance;
					lastInstance=lastInstance.LastElement;
				}
			}
			if(link==null)
			{
				if( (opt & AppendElementOptions.ThrowOnFailure) != 0)
					throw new Exception("unable to find insertion point for " + ins_e.Name);
				else
					return false;
			}
			// Added before EnshureInstance so that the instance created next is written into the
			// parent's object; AddElement also fires OnElementInserted.
			link.AddElement(ins_e);
			if((opt & AppendElementOptions.InitializeInstance) != 0)
			{
				ins_e.EnshureInstance();
			}

			if((opt & AppendElementOptions.SetAsCurrent) != 0)
			{
				Current=ins_e;
			}
			// Trigger always refers to the latest appended element whose meta item is a trigger.
			if(ins_e.MetaItem.Trigger)
				_trigger=ins_e;
			LinkFrameValues(ins_e);
			return true;

		}

		/// <summary>
		/// Key to FrameValueLink; a later element declaring the same key repoints the existing link
		/// instead of replacing it.
		/// </summary>
		private Hashtable _linkedFrameValues = new Hashtable();
		public class FrameValueLink
		{
			public string Key;
			public MapObjectElement Element;
			public MetaItem MetaItem;
			public FrameValueLink(string key)
			{
				Key=key;
			}
			/// <summary>
			/// Strings are trimmed; other types are returned as stored.
			/// </summary>
			public object GetValue()
			{
				object val = Element.GetValue(MetaItem);
				if(val!=null && val.GetType()== typeof(string))
					val=(val as string).Trim();
				return val;
			}
			public string GetStringValue()
			{
				string val=Element.GetStringValue(MetaItem);
				if(val!=null)
					val=val.Trim();
				return val;
			}
		}

		/// <summary>
		/// Collects frame value keys declared on the element's own meta item and its direct sub
		/// items. Each key is pointed at this element, so the last linked element wins. Link
		/// objects are reused, so holders of LinkedFrameValues entries see the update.
		/// </summary>
		private void LinkFrameValues(MapObjectElement element)
		{
			if(!element.ContainsFrameValues)return;
			Hashtable ht =element.GetFrameValues();
			foreach(DictionaryEntry de in ht)
			{
				FrameValueLink fvl = _linkedFrameValues[de.Key] as FrameValueLink;
				if(fvl==null)
				{
					fvl=new FrameValueLink(de.Key as string);
					_linkedFrameValues[fvl.Key]=fvl;
				}
				fvl.Element= element;
				fvl.MetaItem=de.Value as MetaItem;
			}
		
		}

		public Hashtable LinkedFrameValues
		{
			get
			{
				return _linkedFrameValues;
			}
		}


		/// <summary>
		/// The Hashtable indexer yields null for an unknown key, so unknown keys return null.
		/// </summary>
		public string GetFrameValueString(string key)
		{
			FrameValueLink fvl=LinkedFrameValues[key] as FrameValueLink;
			if(fvl!=null)
				return fvl.GetStringValue();
			return null;
		}

		public object GetFrameValue(string key)
		{
			FrameValueLink fvl=LinkedFrameValues[key] as FrameValueLink;
			if(fvl!=null)
				return fvl.GetValue();
			return null;
		}

		/// <summary>
		/// Root must exist or this throws; the root element itself stays, and Current, Trigger and
		/// DocumentFrameVariables are kept.
		/// </summary>
		public void Clear()
		{
			Root.Clear();
			_linkedFrameValues.Clear();
		}

		private Hashtable _documentFrameVariables=new Hashtable();
		public Hashtable DocumentFrameVariables
		{
			get{return _documentFrameVariables;}
		}


	}
}
