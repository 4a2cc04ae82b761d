using System;
using System.Collections;
using System.ComponentModel;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
	/// MapObject Meta Information Item Definition, it is structured as a tree
	/// </summary>
	public class MetaItem
	{
		/// <summary>
		/// Tree node built from one field or property of a map object; attributes on that member
		/// set its reading and writing rules.
		/// </summary>
		private MapObjectMeta  _MOMeta;
		private MetaItem       _Parent;
		private int            _Level;
		/// <summary>
		/// -1 means no occurrence limit was given by an attribute.
		/// </summary>
		public  int            MinOccurs  = -1;
		public  int            MaxOccurs  = -1;
		public  MapSizeAttribute          SizeAttribute;
		public  MapRequiredAttribute      RequiredAttribute;

		private MetaItem[]     _Path;

		public string          ReadFormatString;
		public string          WriteFormatString;
		public bool            ReadInvariantCulture;
		public bool            WriteInvariantCulture;

		private System.Reflection.MemberInfo _MInfo;
		private Type        _DataType;

		private MetaItemCollection    __SubItems;

		private string     _Name;
		[NonSerialized()]
		private string     _NameTabledName;
		private string     _Description;
		[NonSerialized()]
		private object     _Tag;

		private bool       _HasSubItems;
		private bool       _IsList;
		private bool       _Ignore;
		public  bool       IgnoreOnRead;
		public  bool       IgnoreOnWrite;
		private bool       _IgnoreBase;
		private bool       _Trigger;

		private Type        _SubType;
		public  string      SubTypeName;
		public  string      SubTypeBaseName;

		public  string      FrameValueName;
		public  bool        FrameValueAsString = true;
		public  bool        SupressRecordTag;
		public  string      SupressRecordEndCondition;

		private bool        _subInfosSearched;
		private MetaItem    _defaultSubRecord;
		public  bool        IsInterchangeRecord;
		private bool        _containsFrameValues;

		private bool        _hasSignificantWhitespace;

		private MapXmlHandlingAttribute.HandlingType	_xmlHandling;

		private string      _externalName;

		public MetaItem()
		{
		}

		/// <summary>
		/// Creates an empty meta item in a meta info tree
		/// </summary>
		/// <param name="mom"></param>
		public MetaItem(MapObjectMeta mom)
		{
			_MOMeta = mom;
		}

		/// <summary>
		/// Creates a meta item in a meta info tree based on FieldInfo
		/// </summary>
		/// <param name="mi"></param>
		/// <param name="atts"></param>
		public MetaItem( System.Reflection.MemberInfo mi, object[] atts )
		{
			LoadMemberInfo(mi);
			LoadAttributes(atts);

			// A member that looks like a list but has no MapListTypeAttribute has no element type
			// to create, so it is treated as a plain value.
			if (HasSubItems && SubType == null)
				HasSubItems = false;
		}

		/// <summary>
		/// The meta information object
		/// </summary>
		public MapObjectMeta MOMeta
		{
		   get { return _MOMeta; }
		}

		/// <summary>
		/// The parent item in a tree structure, or null if none
		/// </summary>
		public MetaItem Parent
		{
			get { return _Parent; }
			// Setting Parent both detaches from the old parent's Items and adds to the new
			// parent's Items, so AddItem and this setter give the same result.
			set { ChangeParent(value, true, true); }
		}

		/// <summary>
		/// The level of the item, the level of the _MOMeta.Root is "0" the 
		/// top most meta item in doc meta is "1"
		/// </summary>
		public int Level
		{
			get { return _Level; }
		}

		/// <summary>
		/// Adds an item to the tree, the mi.Parent should be set first or
		/// call this method instead o
		/// </summary>
		/// <param name="mi"></param>
		public void AddItem(MetaItem mi)
		{
			mi.Parent = this;
		}

		/// <summary>
		/// The path of items starting from the top of the tree
		/// </summary>
		public MetaItem[] Path
		{
			get
			{
				if (_Path == null)
				   _Path = CalcPath();
				return _Path;
			}
		}

		/// <summary>
		/// Calculates the items path string, rooted at the MOMeta Root
		/// </summary>
		/// <returns></returns>
		public string GetPathString()
		{
			string[] ss = new string[Path.Length];

			for (int i = 0; i < ss.Length; i++)
			{
				// Only a leaf at the end of the path gets the "@" prefix, e.g. Root/Header/@Date
				// for a field, but Root/Header for a record.
				if (i == ss.Length - 1 && !Path[i].HasSubItems)
					ss[i] = "@" + Path[i].Name;
				else
					ss[i] = Path[i].Name;
			}
			return string.Join("/", ss);
		}

		/// <summary>
		/// Moves this item under newParent and updates MOMeta, Level and the cached path, then
		/// repeats the same for every child so the whole subtree stays consistent.
		/// </summary>
		protected void ChangeParent(MetaItem newParent, bool remove_from_old_parent, bool add_to_new_parent)
		{
			// Reassigning the same parent skips the remove and add steps, so an item is never
			// listed twice under one parent.
			bool parentChanging = !(_Parent == newParent);

			if (_Parent != null)
			{
				if(parentChanging)
				{
					if (remove_from_old_parent && _Parent.Items.IndexOf(this) != -1)
						_Parent.Items.Remove(this);
				}	
			}

			_Parent = newParent;

			bool readItemMeta = true;

			if (_Parent != null)
			{
				// Nothing to propagate when parent, meta and level are unchanged; this stops
				// needless recursion into the children.
				if(!parentChanging && _MOMeta == _Parent.MOMeta && _Level == _Parent.Level + 1)
					readItemMeta = false;

				_MOMeta = _Parent.MOMeta;
				_Level = _Parent.Level + 1;

				// So that it gets reassigned the next time it's called, 
				// this accounts for the name changing
				NameTabledName = null;

				if(parentChanging)
				{
					if (add_to_new_parent)
					{
						// Assure a unique name
						string newName = Name;
						int i = 2;
						// The lookup runs on this item's own Items, not on the parent's
						// collection.
						while (Items.Find(newName) != null)
						{
							// Suffixes start at 2, e.g. "N1", then "N1_2", "N1_3".
							newName = Name + "_" + i;
							i++;
						}
						Name = newName;
						  
						_Parent.Items.Add(this);
					}
				}
			}
			else
			{
				if(!parentChanging && _MOMeta == null && _Level == 0)
					readItemMeta = false;
				_Level = 0;
				_MOMeta = null;
			}

			// This accounts for the path changing
			_Path = CalcPath();

			if (readItemMeta)
			{
				// Each child re-runs ChangeParent with the same parent, which only refreshes its
				// level, meta and path further down.
				foreach (MetaItem mi in Items)
					mi.ChangeParent(this, true, true);
			}
		}

		protected MetaItem[] CalcPath()
		{
			// The array holds one slot per level from the root down to this item, e.g. level 2
			// gives three entries.
			MetaItem[] path = new MetaItem[_Level+1];
			if (_Parent != null)
				_Parent.Path.CopyTo(path, 0);
			path[_Level] = this;
			return path;
		}

		/// <summary>
		/// Load the attribute information for the field or property
		/// </summary>
		/// <param name="atts"></param>
		protected internal void LoadAttributes( object[] atts )
		{
			foreach (Attribute att in atts)
			{
				Type atype = att.GetType();
				if (atype == typeof(MapIgnoreAttribute) )
				{
					MapIgnoreAttribute ignoreAttribute = att as MapIgnoreAttribute;
					Ignore = ignoreAttribute.Ignore;
					// Scope is a flag set, so an ignore attribute can apply to reading, writing or
					// both. It adds to, and does not clear, what a missing setter or getter set.
					IgnoreOnRead |= (ignoreAttribute.Scope &  MapIgnoreScope.OnRead)  != 0;
					IgnoreOnWrite |= (ignoreAttribute.Scope & MapIgnoreScope.OnWrite) != 0;
				}
				else if (atype == typeof(MapIgnoreBaseAttribute) )
					IgnoreBase = (att as MapIgnoreBaseAttribute).IgnoreBase;
				else if (atype == typeof(MapTriggerAttribute) )
					Trigger = (att as MapTriggerAttribute).Trigger;
				else if (atype == typeof(MapMinOccursAttribute) )
					MinOccurs = (att as MapMinOccursAttribute).Occurs;
				else if (atype == typeof(MapMaxOccursAttribute) )
					MaxOccurs = (att as MapMaxOccursAttribute).Occurs;
				else if (atype == typeof(MapSizeAttribute))
					SizeAttribute = att as MapSizeAttribute;
				else if (atype == typeof(MapRequiredAttribute))
					RequiredAttribute = att as MapRequiredAttribute;
				else if (atype == typeof(MapListTypeAttribute) )
				{
					// The list element type comes from the attribute, because the declared IList
					// type does not carry it.
					SubType = (att as MapListTypeAttribute).ListType;
					SubTypeName = (att as MapListTypeAttribute).ListType.Name;
				}
				else if (atype == typeof(DescriptionAttribute) )
					Description = (att as DescriptionAttribute).Description;
				else if (att is MapFrameValueAttribute)
				{
					FrameValueName = (att as MapFrameValueAttribute).FrameValueName;
					FrameValueAsString = (att as MapFrameValueAttribute).AsString;
				}
				else if (atype == typeof(MapFormatAttribute) )
				{
					MapFormatAttribute mformat = att as MapFormatAttribute;
					// One format attribute can set the read format, the write format or both,
					// depending on its scope flags.
					if ((mformat.FormatScope & MapFormatScope.Read) != 0)
					{
						ReadFormatString = mformat.FormatString;
						ReadInvariantCulture = mformat.InvariantCulture;
					}
					if ((mformat.FormatScope & MapFormatScope.Write) != 0)
					{
						WriteFormatString = mformat.FormatString;
						WriteInvariantCulture = mformat.InvariantCulture;
					}
				}
				else if (atype == typeof(MapSupressRecordTagAttribute))
				{
					SupressRecordTag = (att as MapSupressRecordTagAttribute).SupressRecordTag;
					SupressRecordEndCondition = (att as MapSupressRecordTagAttribute).EndCondition;
				}
				else if (atype == typeof(MapInterchangeRecordAttribute))
				{
					IsInterchangeRecord = (att as MapInterchangeRecordAttribute).IsInterchange;
				}
				else if (atype == typeof(MapSignificantWhitespaceAttribute))
				{
					_hasSignificantWhitespace = (att as MapSignificantWhitespaceAttribute).IsWhitespaceSignificant;
				}
				else if (atype == typeof(MapXmlHandlingAttribute))
				{
					_xmlHandling = (att as MapXmlHandlingAttribute).Handling;
				}
				else if (atype == typeof(MapExternalNameAttribute))
				{
					MapExternalNameAttribute externalNameAttribute = att as MapExternalNameAttribute;

					_externalName = externalNameAttribute.ExternalName;
				}
			}
		}

		/// <summary>
		/// Loads a field or property information
		/// </summary>
		/// <param name="mi"></param>
		protected void LoadMemberInfo(System.Reflection.MemberInfo mi)
		{
			_MInfo = mi;
			_Name = mi.Name;

			if (FInfo != null) {
				DataType = FInfo.FieldType;
			} else if (PInfo != null) {
				DataType = PInfo.PropertyType;
				// A property without a setter cannot be filled on read, and one without a getter
				// cannot be written out.
				if (!PInfo.CanWrite)
					IgnoreOnRead = true;
				if (!PInfo.CanRead)
					IgnoreOnWrite = true;
			}
			LoadTypeInfo(DataType);
		}

		protected void LoadTypeInfo(Type t)
		{
			// String is a class but must count as a plain value, so it returns before the class
			// checks.
			if (t == typeof(String))
				return;

			if (t.IsClass) {
				// The IMapObjectItem check comes first, so a record type that also implements
				// IList is treated as a record and not as a list.
				if (t.GetInterface("IMapObjectItem") != null) {
					_HasSubItems = true;
										SubType = t;
										SubTypeName = t.Name;
				}
				else if (t.GetInterface("IList") != null) {
					_HasSubItems = true;
					_IsList = true;
				}
				else if (t == typeof(Quavito.Collections.IReadSet))
				{
					_HasSubItems = true;
					_IsList = true;
				}
			}
			else if(t.IsInterface)
			{
				if (t == typeof(Quavito.Collections.IReadSet))
				{
					_HasSubItems = true;
					_IsList = true;
				}
			}
		}

		/// <summary>
		/// Sets an instance value object to Info or this item
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="val"></param>
		public void SetInstanceValue( object obj, object val )
		{
			if (IsList)
				AddListInstanceValue(obj, val);
			else
			{
				if (val != null)
				{
					// Conversion runs only when the runtime type differs from the member type; a
					// value that already matches skips formatting.
					if (this.DataType != val.GetType() )
					{
						if (this.ReadInvariantCulture)
							val = DoConvert(val, DataType, ReadFormatString, ReadInvariantCulture);
						else
							val = DoConvert(val, DataType, ReadFormatString);
					}

					// Unless whitespace is marked significant, trailing blanks from fixed-width
					// fields are removed before the size check, so padding does not count toward
					// the length.
					if(!this.SignificantWhitespace && val != null && DataType == typeof(string))
						val = ((string)val).TrimEnd();

					if (SizeAttribute != null)
						val = ApplySizeAttribute(val, SizeAttribute);
				}

				if (FInfo != null) {
					FInfo.SetValue(obj, val);
				} else if (PInfo != null) {
					PInfo.SetValue(obj, val, null);
				}
			}
		}

		/// <summary>
		/// Only string values are limited. For Size 3, "ABCDE" gives "ABC" with DropFromRight and
		/// "CDE" with DropFromLeft.
		/// </summary>
		private object ApplySizeAttribute(object input, MapSizeAttribute attr)
		{
			string val = input as string;
			object result = input;

			if (val != null)
			{
				// Values that fit are returned untouched, so the overflow policy only matters for
				// longer strings.
				if (val.Length <= attr.Size)
					return input;
				switch (attr.Overflow)
				{
					case MapSizeOverflow.None:     // the caller should check for this condition
						break;
					case MapSizeOverflow.Error:
						throw new Exception(string.Format("MapSizeOverflow failure field {2}: '{0}' is longer than {1}", val, attr.Size, Name));
					case MapSizeOverflow.CutRight:
						return val.Substring(0, attr.Size);
					case MapSizeOverflow.CutLeft:
						return val.Substring(val.Length - attr.Size);
				}
			}
			return result;
		}

		private object DoConvert(object val, Type target_type, string formatString, bool InvariantCulture)
		{
			try
			{
				return TypeConversion.Convert(val, target_type, formatString, InvariantCulture);
			}
			catch(Exception ex)
			{
				// The field name and raw value are added so a failing message points to the field
				// that failed.
				throw new Exception("Cannot set field " + this.Name + " to value '" + val.ToString() + "': " + ex.Message);
			}
		}

		private object DoConvert(object val, Type target_type, string formatString)
		{
			try
			{
				return TypeConversion.Convert(val, target_type, formatString);
			}
			catch(Exception ex)
			{
				throw new Exception("Cannot set field " + this.Name + " to value '" + val.ToString() + "': " + ex.Message);
			}
		}

		/// <summary>
		/// Adds a value to the list reference by this item, call only on list items
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="val"></param>
		public void AddListInstanceValue( object obj, object val )
		{
			if (!IsList)
				return;

			// GetInstanceValue creates and stores an empty ArrayList when the member is null, so
			// the list is available here.
			IList list = GetInstanceValue(obj) as IList;
			list.Add(val);
		}

		public void RemoveListInstanceValue(object obj, object val)
		{
			if (!IsList)
				return;

			IList list = GetInstanceValue(obj) as IList;
			list.Remove(val);
		}

		/// <summary>
		/// Gets an instance value object and contains it to the meta item
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public object GetInstanceValue( object obj )
		{
			object result = null;
			if (FInfo != null) {
				result = FInfo.GetValue(obj);
			} else if (PInfo != null) {
				result = PInfo.GetValue(obj, null);
			}
			
			// Accessing a null list member creates an ArrayList and stores it on the object, so
			// this getter can change the object it reads.
			if (IsList && result == null)
			{
				result = new ArrayList();
				if (FInfo != null) {
					FInfo.SetValue(obj, result);
				} else if (PInfo != null) {
					PInfo.SetValue(obj, result, null);
				}
			}
			return result;
		}

		/// <summary>
		/// Gets an instance value object as a string
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public string GetInstanceStringValue( object obj )
		{
			// Lists have no single text value, so they always give an empty string.
			if (IsList)
				return string.Empty;
			object val = GetInstanceValue(obj);

			if (val == null)
				return string.Empty;

			string result = null;

			if (WriteInvariantCulture)
				result = DoConvert(val, typeof(string), WriteFormatString, WriteInvariantCulture) as string;
			else
				result = DoConvert(val, typeof(string), WriteFormatString) as string;

			return result;
		}

		/// <summary>
		/// Searchs up the tree of meta items for one with the same name
		/// </summary>
		/// <param name="name"></param>
		/// <param name="levels"></param>
		/// <returns>null ifnot found</returns>
		public MetaItem FindSubMetaItemByName(string name, int levels, bool useEffectiveName)
		{
			return FindSubMetaItemByName(name, 1, levels, useEffectiveName);
		}

		/// <summary>
		/// Internal recursize method called by 2 argument FindSubMetaItemByName(...)
		/// </summary>
		/// <param name="name"></param>
		/// <param name="cur_level"></param>
		/// <param name="levels"></param>
		/// <returns></returns>
		protected MetaItem FindSubMetaItemByName(string name, int cur_level, int levels, bool useEffectiveName)
		{
			// levels == -1 means unlimited depth; otherwise the direct children count as level 1.
			if (levels != -1 && cur_level > levels)
				return null;
			if (!HasSubItems)
				return null;

			foreach(MetaItem mi in Items)
			{
				// When useEffectiveName is set, the external name is tested first and the member
				// Name is still tested as a fallback.
				if(useEffectiveName && mi.EffectiveExternalName == name)
					return mi;

				if (mi.Name == name)
					return mi;
				if (mi.HasSubItems)
				{
					// Depth-first search: the first match in tree order wins, even over a direct
					// child that comes later.
					MetaItem submi = mi.FindSubMetaItemByName(name, cur_level + 1, levels, useEffectiveName);
					if (submi != null)
						return submi;
				}
			}
			return null;
		}


		/// <summary>
		/// Searchs up the tree of meta items for one with the same partial name
		/// ie. Item name is "FinancialInformation" searchfor name "Financial" will find
		/// </summary>
		/// <param name="name"></param>
		/// <param name="levels"></param>
		/// <returns>null ifnot found</returns>
		public MetaItem FindSubMetaItemByPartialName(string name, int levels, bool useEffectiveName)
		{
			return FindSubMetaItemByPartialName(name, 1, levels, useEffectiveName);
		}

		/// <summary>
		/// Internal recursize method called by 2 argument FindSubMetaItemByPartialName(...)
		/// </summary>
		/// <param name="name"></param>
		/// <param name="cur_level"></param>
		/// <param name="levels"></param>
		/// <returns></returns>
		protected MetaItem FindSubMetaItemByPartialName(string name, int cur_level, int levels, bool useEffectiveName)
		{
			if (levels != -1 && cur_level > levels)
				return null;
			if (!HasSubItems)
				return null;

			foreach(MetaItem mi in Items)
			{
				// Matches when the item's name is a prefix of the searched name, e.g. item "N1"
				// matches search "N1Loop".
				if(useEffectiveName && string.Compare(mi.EffectiveExternalName,0, name,0, mi.EffectiveExternalName.Length)==0)
					return mi;

				if (string.Compare(mi.Name,0, name,0, mi.Name.Length)==0)
					return mi;
				if (mi.HasSubItems)
				{
					MetaItem submi = mi.FindSubMetaItemByPartialName(name, cur_level + 1, levels, useEffectiveName);
					if (submi != null)
						return submi;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false if has sub items
		/// </summary>
		public bool IsPrimitive
		{
			get { return !HasSubItems; }
		}

		/// <summary>
		/// Returns the _MInfo as a FieldInfo if assigned from a field member
		/// </summary>
		public System.Reflection.FieldInfo FInfo
		{
			get { return _MInfo as System.Reflection.FieldInfo; }
		}

		/// <summary>
		/// Returns the _MInfo as a PropertyInfo if assigned from a property member
		/// </summary>
		public System.Reflection.PropertyInfo PInfo
		{
			get { return _MInfo as System.Reflection.PropertyInfo; }
		}

		/// <summary>
		/// Creates an object instance from DataType, meta item may be a list
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		public IMapObjectItem CreateInstance( bool list_save )
		{
			if( IsList )
			{
				if (list_save)
					return CreateSubInstance();
			}
			// For a list, the default creates the list member's own DataType; list_save creates
			// one element of SubType instead.
			return Activator.CreateInstance(DataType) as IMapObjectItem;
		}

		public IMapObjectItem CreateSubInstance()
		{
			return Activator.CreateInstance(SubType) as IMapObjectItem;
		}

				/// <summary>
		/// Data type for this element, it may be a list
		/// </summary>
		public Type DataType
		{
			get { return _DataType; }
			set { _DataType = value; }
		}

		/// <summary>
		/// Index accessor inherited from MetaItem, returns a MetaItem if exists otherwise null
		/// </summary>
		public MetaItemCollection Items
		{
			get 
			{
				if (__SubItems == null)
				{
					__SubItems = new MetaItemCollection();
				}
				return __SubItems; 
			}
		}
		public ICollection SubItems
		{
			get { return Items; }
		}

		/// <summary>
		/// Name of this element
		/// </summary>
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Returns a (possibly) tablelized version of the Name.
		/// </summary>
		public string NameTabledName
		{
			get 
			{
				if (_NameTabledName == null)
					_NameTabledName = MOMeta.GetAtomicString(Name);
				return _NameTabledName; 
			}
			set { _NameTabledName = value; }
		}

		/// <summary>
		/// Description of this element
		/// </summary>
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		/// <summary>
		/// A general use tag for this element
		/// </summary>
		public object Tag
		{
			get { return _Tag; }
			set { _Tag = value; }
		}

		/// <summary>
		/// Set to true if this items is a record comprised of sub elements
		/// </summary>
		public bool HasSubItems
		{
			get { return _HasSubItems; }
			set { _HasSubItems = value; }
		}

		/// <summary>
		/// Set to true if this element is a list
		/// </summary>
		public bool IsList
		{
			get { return _IsList; }
			set { _IsList = value; }
		}

		/// <summary>
		/// Set to true if this element is to be ignored
		/// </summary>
		public bool Ignore
		{
			get { return _Ignore; }
			set { _Ignore = value; }
		}

		public bool IgnoreBase
		{
			get { return _IgnoreBase;}
			set { _IgnoreBase = value; }
		}

		public bool Trigger
		{
			get { return _Trigger; }
			set { _Trigger = value; }
		}



		/// <summary>
		/// Set to a type if this element is of list _DataType or a record _DataType
		/// </summary>
		public Type SubType
		{
			get { return _SubType; }
			set { _SubType = value; }
		}

		/// <summary>
		/// Size of the element as given by MapSizeAttribute
		/// </summary>
		public int Size
		{
			get 
			{
				if (SizeAttribute == null) return -1;
				return SizeAttribute.Size;
			}
		}

		/// <summary>
		/// Runs once and caches the result; the cache is never reset, so items added to Items later
		/// are not seen.
		/// </summary>
		private void FindSubInfos()
		{
			if (_subInfosSearched)
				return;
			_subInfosSearched = true;

			//---------------------------------------------------
			// Find the default sub record (ie the one missing a SupressRecordTag)
			//---------------------------------------------------

			// assert there is a record tag on the parent item, it's needed for those ANSI records
			//   that don't have a root element defined in the document

			// find the default sub state
			_defaultSubRecord = null;
			_containsFrameValues = false;

			foreach (MetaItem mi in Items)
			{
				// The default sub record is the first child record whose record tag is suppressed.
				if (mi.HasSubItems
					&& mi.SupressRecordTag)
				{
					_defaultSubRecord = mi;
					break;
				}
			}

			//---------------------------------------------------
			// Find out if this record contains frame values
			//---------------------------------------------------
			if (FrameValueName != null && FrameValueName != string.Empty)
			{
				// A frame value on this item itself is enough, so the children are not checked.
				_containsFrameValues = true;
				return;
			}

			foreach (MetaItem mi in Items)
			{
				// Only leaf children count; frame values on nested records do not make this record
				// contain frame values.
				if (!mi.HasSubItems)
				{
					if (mi.FrameValueName != null && mi.FrameValueName != string.Empty)
					{
						_containsFrameValues = true;
						break;
					}
				}
			}
		}
	
		public MetaItem DefaultSubRecord
		{
			get 
			{
				FindSubInfos();
				return _defaultSubRecord; 
			}
		}

		public bool ContainsFrameValues
		{
			get
			{
				FindSubInfos();
				return _containsFrameValues; 
			}
		}

		public bool SignificantWhitespace
		{
			get { return _hasSignificantWhitespace; }
		}

		public MapXmlHandlingAttribute.HandlingType XmlHandling
		{
			get { return _xmlHandling; }
			set { _xmlHandling = value; }
		}

		/// <summary>
		/// Returns the _externalName if it is not null
		/// </summary>
		public string EffectiveExternalName
		{
			get { return _externalName == null ? Name : _externalName; }
		}

		public string ExternalName
		{
			get {return _externalName;}
			set {_externalName = value;}
		}

		#region Test Stuff

		/// <summary>
		/// Create a sample instance of this object
		/// </summary>
		/// <returns></returns>
		public object GetSample()
		{
			Type t = DataType;
			if (IsList)
				t = SubType;

			Object o = PluginManager.CreateInstance(t);
			foreach (MetaItem mi in SubItems)
			{
				if (mi.IsList)
				{
					// Lists get three sample entries so that repeating structures show up in test
					// output.
					mi.AddListInstanceValue(o, mi.GetSample());
					mi.AddListInstanceValue(o, mi.GetSample());
					mi.AddListInstanceValue(o, mi.GetSample());
				}
				else if (mi.HasSubItems)
					mi.SetInstanceValue(o, mi.GetSample());
				else
					mi.SetInstanceValue(o, mi.GetSampleValue());
			}
			return o;
		}

		static Random ran = new Random();
		private object GetSampleValue()
		{
			if (DataType == typeof(string))
			{
				int size = ran.Next(3, 15);
				// A size attribute replaces the random length of 3 to 14, so sample strings fill
				// the field exactly.
				if (SizeAttribute != null)
					size = SizeAttribute.Size;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				char c;
				for (int i = 0; i < size; i++)
				{
					// 26 * NextDouble() + 65 gives codes 65 to 90, the upper-case letters A to Z.
					c = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * ran.NextDouble() + 65)));
					sb.Append(c);
				}
				return sb.ToString();
			}
			else if (DataType == typeof(Int32))
				return ran.Next(1000);
			else if (DataType == typeof(Double))
				return ran.NextDouble() * ran.Next(10, 1000);
			else if (DataType == typeof(DateTime))
				return DateTime.Now.AddDays(-ran.Next(1000));
			else if (DataType == typeof(ArrayList))
				return null;
			return null;
		}

		#endregion
	}
}
