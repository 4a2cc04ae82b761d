/*
 * A tree node that pairs a MetaItem with the object instance it describes and keeps both in step.
 * Parenting through Parent or AddElement also writes the node's instance into the parent's
 * instance: it is set for single members and added for list members. Detaching nulls or removes it
 * again. Instances are created lazily by EnshureInstance, which also registers the new object with
 * the parent, creating parent instances up the chain as needed. Level and Document come from the
 * parent and are pushed down to children whenever they change.
 */
using System;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class MapObjectElement : IMapObjectElement
	{
		public MapObjectElement()
		{
		}

		/// <summary>
		/// Throws when no MetaItem was given, as with the parameterless constructor.
		/// </summary>
		public string EffectiveExternalName
		{
			get
			{
				return _MetaItem.EffectiveExternalName;
			}
		}

		public MapObjectElement(MetaItem mi, object instance)
		{
			_MetaItem=mi;
			_Instance=instance;
			CheckFrameValue(mi,instance);
		}

		public MapObjectElement(MapObjectDocument d, MetaItem mi, object instance)
		{
			_Document=d;
			_MetaItem=mi;
			_Instance=instance;
			CheckFrameValue(mi,instance);

		}


		/// <summary>
		/// Links to parent with false,false: Level and Document come from it, but the element is
		/// not added to the parent's Elements and its instance is not written into the parent, so
		/// the caller must add it.
		/// </summary>
		public MapObjectElement(MapObjectDocument d, MetaItem mi, object instance, MapObjectElement parent)
		{
			_Document=d;
			_MetaItem=mi;
			_Instance=instance;
			ChangeParent(parent,false,false);
			CheckFrameValue(mi,instance);

		}

		private MapObjectDocument _Document;
		public MapObjectDocument Document
		{
			get{return _Document;}
			set{_Document=value;}
		}

		private MapObjectElement _Parent;
		public MapObjectElement Parent
		{
			get{return _Parent;}
			set
			{
				ChangeParent(value, true, true);
			}
		}

		/// <summary>
		/// cpc is true only when the parent actually changes. Leaving the old parent removes the
		/// element from its Elements and takes the instance out of the parent's object. Joining the
		/// new parent ensures that parent has an instance, appends the element and writes its
		/// instance in. Level becomes parent level + 1, or 0 without a parent.
		/// </summary>
		protected void ChangeParent(MapObjectElement newParent, bool remove_from_old_parent, bool add_to_new_parent)
		{
			bool cpc=!(_Parent==newParent);

			if(_Parent!=null)
			{
				if(cpc)
				{
					if(remove_from_old_parent)
					{
						if(_Parent.Elements.IndexOf(this)!=-1)
							_Parent.Elements.Remove(this);
						if(_Instance!=null)
						{
							if(MetaItem.IsList)
							{
								Parent.RemoveListValue(MetaItem, _Instance);
							}
							else
							{
								Parent.SetValue(MetaItem, null);
							}
						}
					}
				}
			}

			_Parent=newParent;

			bool enshureChildrenLevel = true;


			if(_Parent!=null)
			{
				// Nothing moved and Level and Document already agree, so the recursive walk over
				// children is skipped.
				if(!cpc && _Document==_Parent.Document && _Level == _Parent.Level +1)
					enshureChildrenLevel=false;
				_Document = _Parent.Document;
				_Level= _Parent.Level + 1;
				if(cpc)
				{
					if(add_to_new_parent)
					{
						// Creating the parent's instance first may in turn attach it to the
						// grandparent, so writing the child never fails for lack of a target.
						_Parent.EnshureInstance();
						_Parent.Elements.Add(this);
						if(_Instance!=null)
						{
							if(MetaItem.IsList)
							{
								Parent.AddListValue(MetaItem, _Instance);
							}
							else
							{
								Parent.SetValue(MetaItem, _Instance);
								CheckFrameValue(MetaItem,_Instance);
							}
						}
					}
				}
			}
			else
			{
				if(!cpc && _Document==null && _Level == 0)
					enshureChildrenLevel=false;
				_Level=0;
				_Document=null;
			}
			if(enshureChildrenLevel)
			{
				foreach(MapObjectElement e in Elements)
				{
					// Children already have this as parent, so cpc is false for them. Only their
					// Level and Document are refreshed, recursively. For example, moving a node
					// from level 1 to level 3 makes its children level 4.
					e.ChangeParent(this, true,true);
				}
			}
		}

		public void AddElement(MapObjectElement e)
		{
			e.Parent=this;
			if(_Document!=null)
				_Document.FireElementInserted(e);
		}

		private int _Level;
		public int Level
		{
			get{return _Level;}
		}


		private MetaItem _MetaItem;
		public MetaItem MetaItem
		{
			get{return _MetaItem;}
		}

		public string Name
		{
			get{return _MetaItem.Name;}
		}

		private MapObjectElementCollection _Elements;
		public MapObjectElementCollection Elements
		{
			get
			{
				if(_Elements==null)
					_Elements=new MapObjectElementCollection();
				return _Elements;
			}
		}

		public System.Collections.ICollection Items
		{
			get{return Elements;}
		}

		/// <summary>
		/// Null when there are no children; AppendElement descends through this.
		/// </summary>
		public MapObjectElement LastElement
		{
			get
			{
				if(Elements.Count==0)return null;
				return Elements[Elements.Count-1];
			}
		}

		private object _Instance;
		public object Instance
		{
			get{return _Instance;}
		}

		private object _Tag;
		public object Tag
		{
			get{return _Tag;}
			set{_Tag=value;}
		}

		/// <summary>
		/// True for members without sub items; an index outside Items throws from the collection.
		/// </summary>
		public bool IsAttribute(int index)
		{
			if(this.MetaItem.Items[index].HasSubItems)return false;
			return true;
		}

		public MapObjectElement GetLastItemAt(int index)
		{
			if(IsAttribute(index))
				return null;
			string attribute = this.MetaItem.Items[index].Name;
			return GetLastItem(attribute);
		}

		/// <summary>
		/// Returns the last child with that name. If there is none, an empty child with a null
		/// instance is created and attached, which also fires the insertion event.
		/// </summary>
		public MapObjectElement GetLastItem(string name)
		{
			MapObjectElement[] e_d = Elements.FindAll(name);

			MapObjectElement e_result = null;
			if(e_d.Length==0)
			{
				MetaItem i = this.MetaItem.Items.Find(name);
				e_result = new MapObjectElement(i, null);
				AddElement(e_result);
			}
			else
				e_result = e_d[e_d.Length-1];
			return e_result;
		}

		public void SetValueAt(int index, object val)
		{
			if(index>MetaItem.Items.Count)
				throw new ArgumentOutOfRangeException("index", index, "Index out of range");
			SetValue(MetaItem.Items[index],val);
		}

		public void SetValue(string name, object val)
		{
			MetaItem mi = this.MetaItem.Items.Find(name);
			if(mi==null)
				throw new ArgumentOutOfRangeException("name", name, "Cannot set value '" + val.ToString() +  "': Field or Property " + name + " does not exist in " + Name);
			SetValue(mi,val);
		}

		/// <summary>
		/// EnshureInstance runs first, so writing a value can create this element's instance and
		/// those of its ancestors.
		/// </summary>
		public void SetValue(MetaItem mi, object val)
		{
			if(mi==null)
			{
				throw new ArgumentNullException("mi", "SetValue: MetaItem cannot be null");
			}
			EnshureInstance();
			mi.SetInstanceValue(_Instance, val);
			CheckFrameValue(mi,val);
		}

		public void AddListValue(MetaItem mi, object val)
		{
			if(!mi.IsList)
				throw new ArgumentException("AddListValue: " + Name + "." + mi.Name + " is not a list");
			EnshureInstance();
			mi.AddListInstanceValue(_Instance, val);
		}

		public void RemoveListValue(MetaItem mi, object val)
		{
			if(!mi.IsList)
				throw new ArgumentException("RemoveListValue: " + Name + "." + mi.Name + " is not a list");
			EnshureInstance();
			mi.RemoveListInstanceValue(_Instance, val);
		}

		public void CheckFrameValue(MetaItem mi, object val)
		{

		}

		/// <summary>
		/// Lists instantiate SubType and other members DataType, so either type needs a public
		/// parameterless constructor or Activator throws MissingMethodException. The new object is
		/// then registered with the parent, which creates its own instance through the same path if
		/// needed.
		/// </summary>
		public object EnshureInstance()
		{
			if(_Instance==null)
			{
				if(MetaItem.IsList)
					_Instance=Activator.CreateInstance(MetaItem.SubType);
				else
					_Instance=Activator.CreateInstance(MetaItem.DataType);
				if(Parent!=null)
				{
					if(MetaItem.IsList)
						Parent.AddListValue(MetaItem, _Instance);
					else
						Parent.SetValue(MetaItem, _Instance);
				}
			}
			return _Instance;
		}

		public object GetValue(string name)
		{
			MetaItem mi = this.MetaItem.Items.Find(name);
			if(mi==null)
				return null;
			return GetValue(mi);
		}

		/// <summary>
		/// Returns null without consulting the meta item while no instance exists.
		/// </summary>
		public object GetValue(MetaItem mi)
		{
			if(_Instance==null)return null;
			return mi.GetInstanceValue(_Instance);
		}

		public string GetStringValue( MetaItem mi)
		{
			if(_Instance == null) return null;
			return mi.GetInstanceStringValue(_Instance);
		}

		/// <summary>
		/// Checks direct members by name. With search_triggers set, it also checks the first sub
		/// member of each member. For example, a member G whose first item is named "X" returns
		/// that item for "X".
		/// </summary>
		public MetaItem FindSubMetaItemByName(string name, bool search_triggers)
		{
			if(!this.MetaItem.HasSubItems)
				return null;
			foreach(MetaItem mi in this.MetaItem.Items)
			{
				if(mi.Name==name)return mi;
				if(search_triggers && mi.HasSubItems && mi.Items.Count>0 && mi.Items[0].Name == name)
					return mi.Items[0];
			}
			return null;
		}

		public MetaItem FindSubMetaItemByEffectiveName(string name, bool search_triggers)
		{
			if(!this.MetaItem.HasSubItems)
				return null;
			foreach(MetaItem mi in this.MetaItem.Items)
			{
				if(mi.EffectiveExternalName==name)return mi;
				if(search_triggers && mi.HasSubItems && mi.Items.Count>0 && mi.Items[0].EffectiveExternalName == name)
					return mi.Items[0];
			}
			return null;
		}

		public System.Collections.ArrayList FindSubElementsByMetaItem(MetaItem mi)
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			foreach(MapObjectElement me in Elements)
			{
				if(me.MetaItem == mi)
					al.Add(me);
			}
			return al;
		}

		/// <summary>
		/// Clears children depth first, then drops its own instance, so the next EnshureInstance
		/// creates a new one.
		/// </summary>
		public void Clear()
		{
			foreach(MapObjectElement me in Elements)
			{
				me.Clear();
			}
			Elements.Clear();
			_Instance=null;
		}

		public bool ContainsFrameValues
		{
			get{return MetaItem.ContainsFrameValues;}
		}
		/// <summary>
		/// Own frame value name first, then the direct sub items; a sub item using the same name
		/// overwrites the entry.
		/// </summary>
		public System.Collections.Hashtable GetFrameValues()
		{
			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			if(MetaItem.FrameValueName!=null && MetaItem.FrameValueName != String.Empty)
			{
				ht[MetaItem.FrameValueName]=MetaItem;
			}
			foreach(MetaItem mi in MetaItem.SubItems)
			{
				if(mi.FrameValueName!=null && mi.FrameValueName != String.Empty)
				{
					ht[mi.FrameValueName]=mi;
				}
			}
			return ht;
		}
	}
}
