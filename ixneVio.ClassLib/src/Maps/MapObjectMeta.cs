/*
 * Builds a MetaItem tree by reflection over a root type that must implement IMapObjectRoot.
 * Assigning MapObjectType creates the root item. It then adds one item per public instance field
 * or property that is not ignored, descending into members that have sub items. The first root
 * member flagged as interchange record is remembered. Assigning NameTable interns every item name
 * in the tree.
 */
using System;
using System.Xml;
using System.Reflection;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
	/// Summary description for MapObjectMeta.
	/// </summary>
	public class MapObjectMeta : IMapObjectMeta
	{
		private Type _MapObjectType;
		private string _Name;
		public string NameSpace=String.Empty;
		MetaItem _Root;
		[NonSerialized]
		private XmlNameTable _NameTable;

		public MapObjectMeta()
		{
		}

		public MapObjectMeta(Type t)
		{
			MapObjectType=t;

		}


		/// <summary>
		/// A null type leaves the meta unchanged; a type without IMapObjectRoot throws before
		/// anything is assigned.
		/// </summary>
		public Type MapObjectType
		{
			get{return _MapObjectType;}
			set
			{
				if(ReadObjectMeta(value))
				{
					_MapObjectType=value;
				}
			}
		}

		public string Name
		{
			get{return _Name;}
			set{_Name=value;}
		}

		public MetaItem Root
		{
			get{return _Root;}
		}

		/// <summary>
		/// Replaces any reflected root with a bare one named Name that has no DataType.
		/// </summary>
		public void GenerateRoot()
		{
			_Root = new MetaItem(this);
			_Root.HasSubItems=true;
			_Root.IsList=false;
			_Root.Name=Name;
			_Root.SubTypeName=Name;
		}

		MetaItem _interchangeRecord;
		protected bool ReadObjectMeta(Type t)
		{
			if(t==null)
				return false;
			if(t.GetInterface("IMapObjectRoot")==null)
			{
				throw new Exception(t.Name + " does not define interface IMapObjectRoot");
			}


			_Name=t.Name;
			_Root = new MetaItem(this);
			_Root.HasSubItems=true;
			_Root.IsList=false;
			_Root.Name=Name;
			_Root.DataType=t;
			_Root.SubType=t;
			_Root.LoadAttributes(t.GetCustomAttributes(false));

			LoadMetaInfo(_Root,_Root.DataType);

			// Only the first interchange record among direct root members is kept.
			foreach(MetaItem mi in _Root.Items)
			{
				if( mi.IsInterchangeRecord )
				{
					_interchangeRecord = mi;
					break;
				}
			}

			return true;
		}

		protected void LoadMetaInfo(MetaItem parent_mi, Type t)
		{
			if(t==null)
				throw new Exception("Member " + parent_mi.Name + " of class "  + parent_mi.DataType.Name + " has no SubTypeDefinition");

			MemberInfo[] mis = null;
			BindingFlags bf = BindingFlags.Public|BindingFlags.Instance;
			object[] attrs = t.GetCustomAttributes(typeof(MapIgnoreBaseAttribute), false);
			// && binds tighter than ||, so members are limited to those declared on t when t's
			// MapIgnoreBase attribute sets IgnoreBase or when the parent item asks for it.
			if(attrs!=null && attrs.Length > 0 && ((MapIgnoreBaseAttribute)(attrs[0])).IgnoreBase || parent_mi.IgnoreBase)
				bf|=BindingFlags.DeclaredOnly;
			
			mis = t.FindMembers(MemberTypes.Field | MemberTypes.Property, bf,null, null);
			foreach(MemberInfo mi in mis)
			{
				object[] cmps = mi.GetCustomAttributes(true);
				MetaItem item=new MetaItem(mi,cmps);
				if(!item.Ignore)
				{
					parent_mi.AddItem(item);
					if(item.HasSubItems)
					{
						LoadMetaInfo(item,item.SubType);
					}
				}
			}
		}



		/// <summary>
		/// Adds items for the new type to miReload's existing items.
		/// </summary>
		public void ReLoadSubMetaInfo(MetaItem miReload, System.Type newSubType)
		{
			miReload.SubType = newSubType;

			LoadMetaInfo(miReload, newSubType);
		}

		public XmlNameTable NameTable
		{
			get{return _NameTable;}
			// Setting the table re-interns every item name, so names match the table's atomized
			// strings.
			set
			{
				_NameTable=value;
				SetNameTabledNames();
			}
		}

		protected void SetNameTabledNames()
		{
			SetNameTabledName(Root);
		}

		protected void SetNameTabledName(MetaItem mi)
		{
			mi.NameTabledName = GetAtomicString(mi.Name);
			if(mi.HasSubItems)
			{
				foreach(MetaItem smi in mi.SubItems)
				{
					SetNameTabledName(smi);
				}
			}
		}


		/// <summary>
		/// Returns null without a table; otherwise returns the table's single atomized instance of
		/// v, which allows reference comparison.
		/// </summary>
		public string GetAtomicString(string v)
		{
			if(_NameTable==null)return null;

			string ret = _NameTable.Get(v);
			if(ret==null)
				ret = _NameTable.Add(v);
			return ret;
		}


		public MetaItem InterchangeRecord
		{
			get
			{
				return _interchangeRecord;
			}
			set
			{
				_interchangeRecord=value;
			}
		}

		public Type MetaType
		{
			get{return _MapObjectType;}
		}

		string IMapObjectMeta.Name
		{
			get{return _Name;}
		}


		public object GetSample()
		{
			return Root.GetSample();
		}
	}
}
