using System;
using System.Collections;
using System.Drawing;
using System.Reflection;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Attribute for Workflow Events.
	/// </summary>
	[AttributeUsage(AttributeTargets.Event)]
	public class WorkflowEventAttribute : System.Attribute
	{
		/// <summary>
		/// Defining dockings as
		/// Single = can dock max once (1:N)
		/// Multiple = can have N dockends (N:M)
		/// LastSingle = last of multiple docking is called to return return value, sices for bool return vars will be ||'ed (see <see cref="ActionState"/>)
		/// </summary>
		public WorkflowDockingDef DockingDef;

		/// <summary>
		/// ctor
		/// </summary>
		public WorkflowEventAttribute()
		{
			// Without an explicit argument an event allows multiple dockings.
			DockingDef = WorkflowDockingDef.Multiple;
		}

		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="wdd"></param>
		public WorkflowEventAttribute(WorkflowDockingDef wdd)
		{
			DockingDef = wdd;
		}
	}

	/// <summary>
	/// Attribute for Workflow Methods
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class WorkflowMethodAttribute : System.Attribute
	{
		/// <summary>
		/// The Delegate the method supports
		/// </summary>
		public Type DelegateType;

		/// <summary>
		/// ctor
		/// </summary>
		public WorkflowMethodAttribute()
		{
		}
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="delegate_type"></param>
		public WorkflowMethodAttribute(Type delegate_type)
		{
			DelegateType = delegate_type;
		}
	}

	/// <summary>
	/// Attribute for the classes using <see cref="WorkflowBox"/> to give a plugin a look.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class WorkflowImageAttribute : System.Attribute
	{
		/// <summary>
		/// 16x16 Gif resource path from the assembly's point of view
		/// </summary>
		public string Path;

		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="path">resource path</param>
		public WorkflowImageAttribute(string path)
		{
			Path = path;
		}

		/// <summary>
		/// Get the Image attribute of the specified type
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		public static Image GetImage(Type t)
		{
			Image img = null;
			object[] atts = t.GetCustomAttributes(typeof(WorkflowImageAttribute),false);

			//search in ancestors
			while ((atts == null || atts.Length == 0) && t.BaseType != typeof(object))
			{
				t = t.BaseType;
				atts = t.GetCustomAttributes(typeof(WorkflowImageAttribute),false);
			}

			if (atts != null && atts.Length > 0)
			{
				WorkflowImageAttribute wia = (WorkflowImageAttribute)atts[0];
				// The resource is loaded relative to the type that carries the attribute, which
				// may be an ancestor of the type passed in.
				img = new Bitmap(t, wia.Path);
			}
			else
			{
				// Falls back to the default WorkflowBox image when no type in the chain has the
				// attribute.
				img = new Bitmap(typeof(WorkflowBox),"Jobs.images.WorkflowBox.png");
			}

			if (img != null)
			{
				// Always rescales to 16x16, whatever size the resource has.
				img = new Bitmap(img, new Size(16, 16));
			}
			return img;
		}
	}

	/// <summary>
	/// Describes a Workflow Docking.
	/// </summary>
	public class WorkflowDockingDescriptor
	{
		private WorkflowBox _Owner;
		private string _Name;
		private MemberInfo _EntryPoint;
		private Type _DelegateType;
		private WorkflowDockingDef _DockingDefs;

		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="name"></param>
		/// <param name="delegate_type"></param>
		public WorkflowDockingDescriptor(WorkflowBox owner, string name, Type delegate_type)
		{
			// Owner is set only in the constructor, so a descriptor stays tied to one box.
			_Owner = owner;
			Name = name;
			DelegateType = delegate_type;
		}

		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="name"></param>
		/// <param name="delegate_type"></param>
		/// <param name="def"></param>
		public WorkflowDockingDescriptor(WorkflowBox owner, string name, Type delegate_type, WorkflowDockingDef def):this(owner,name,delegate_type)
		{
			DockingDef = def;
		}

		/// <summary>
		/// Box the docking is located
		/// </summary>
		public WorkflowBox Owner
		{
			get { return _Owner; }
		}

		/// <summary>
		/// Current name of the docking
		/// </summary>
		public string Name
		{
			get { return _Name; }
			set	{	_Name = value; }
		}

		/// <summary>
		/// Which is it.. an event an out switch?
		/// </summary>
		public MemberInfo EntryPoint
		{
			get { return _EntryPoint; }
			set { _EntryPoint = value; }
		}

		/// <summary>
		/// .Net delegate to invoke at out docking
		/// </summary>
		public Type DelegateType
		{
			get	{	return _DelegateType; }
			set	{	_DelegateType = value; }
		}

		/// <summary>
		/// Defining dockings as
		/// Single = can dock max once (1:N)
		/// Multiple = can have N dockends (N:M)
		/// LastSingle = last of multiple docking is called to return return value, sices for bool return vars will be ||'ed (see <see cref="ActionState"/>)
		/// </summary>
		public WorkflowDockingDef DockingDef
		{
			get	{	return _DockingDefs; }
			set	{	_DockingDefs = value;	} 
		}
	}

	/// <summary>
	/// A list of WorkflowDockingDescriptors.
	/// </summary>
	public class WorkflowDockingDescriptorList : CollectionBase
	{
		/// <summary>
		/// Add a descriptor
		/// </summary>
		/// <param name="a"></param>
		public void Add(WorkflowDockingDescriptor a)
		{
			InnerList.Add(a);
		}

		/// <summary>
		/// Access Items
		/// </summary>
		public WorkflowDockingDescriptor this[int index]
		{
			get { return (WorkflowDockingDescriptor)InnerList[index]; }
			set { InnerList[index] = value;}
		}
	}

	/// <summary>
	/// A WorkflowPointer.
	/// </summary>
	[Serializable]
	[LazySerialize()]
	public class WorkflowPointer
	{
		/// <summary>
		/// Source and destination are stored as box, declaring type and member name so that the
		/// pointer can be persisted and the descriptors found again after loading.
		/// </summary>
		private string _Name;
		private WorkflowBox _SourceBox;
		private Type _SourceType;
		private string _SourceName;
		private WorkflowBox _DestinationBox;
		private Type _DestinationType;
		private string _DestinationName;
		/// <summary>
		/// Cached delegate; it is built on first use from the destination fields.
		/// </summary>
		private Delegate _DestinationDelegate;
		private Type _DelegateType;

		/// <summary>
		/// Name of the Pointer.
		/// </summary>
		public string Name
		{
			get { return _Name; }
			set	{	_Name = value; }
		}

		/// <summary>
		/// Source Box.
		/// </summary>
		public WorkflowBox SourceBox
		{
			get	{	return _SourceBox; }
			set	{	_SourceBox = value; }
		}

		/// <summary>
		/// Source Box Type.
		/// </summary>
		public string SourceTypeName
		{
			// Throws if no source type is set, for example on a pointer made with the default
			// constructor.
			get	{	return _SourceType.FullName; }
			set	{	_SourceType = ixneVio.BaseLib.PluginManager.GetTypeByName(value); }
		}

		/// <summary>
		/// Source Entity Name.
		/// </summary>
		public string SourceName
		{
			get	{	return _SourceName; }
			set	{	_SourceName = value; }
		}

		/// <summary>
		/// Source Docking Description.
		/// </summary>
		[UnSaved()]
		public WorkflowDockingDescriptor SourceDescriptor
		{
			// Returns null when no out-docking of the source box matches both the declaring type
			// and the member name.
			get
			{
				foreach (WorkflowDockingDescriptor wdd in _SourceBox.OutDockingDefs)
				{
					// Both the declaring type and the name must match, because different types in
					// a box's hierarchy can declare members with the same name.
					if (wdd.EntryPoint.DeclaringType == _SourceType && wdd.EntryPoint.Name == _SourceName)
						return wdd;
				}
				return null;
			}
			set
			{
				this._SourceBox = value.Owner;
				this._SourceType = value.EntryPoint.DeclaringType;
				this._SourceName = value.EntryPoint.Name;
			}
		}

		/// <summary>
		/// Source EventInfo.
		/// </summary>
		[UnSaved()]
		public EventInfo SourceEventInfo
		{
			get
			{
				// Yields null when the source entry point is not an EventInfo, and throws when no
				// descriptor matches.
				return SourceDescriptor.EntryPoint as EventInfo;
			}
		}


		/// <summary>
		/// Destination Description.
		/// </summary>
		[UnSaved()]
		public WorkflowDockingDescriptor DestinationDescriptor
		{
			get
			{
				foreach (WorkflowDockingDescriptor wdd in _DestinationBox.InDockingDefs)
				{
					if (wdd.EntryPoint.DeclaringType == _DestinationType && wdd.EntryPoint.Name == _DestinationName)
						return wdd;
				}
				return null;
			}
			set
			{
				// Only the destination side records the delegate type, since that is what the
				// destination delegate is built from.
				this._DestinationBox = value.Owner;
				this._DestinationType = value.EntryPoint.DeclaringType;
				this._DestinationName = value.EntryPoint.Name;
				this._DelegateType = value.DelegateType;
			}
		}

		/// <summary>
		/// Destination Box.
		/// </summary>
		public WorkflowBox DestinationBox
		{
			get	{	return _DestinationBox; }
			set	{	_DestinationBox = value;}
		}

		/// <summary>
		/// Destination Box Type.
		/// </summary>
		public string DestinationTypeName
		{
			get	{	return _DestinationType.FullName; }
			set	{	_DestinationType = ixneVio.BaseLib.PluginManager.GetTypeByName(value); }
		}

		/// <summary>
		/// Destination Name.
		/// </summary>
		public string DestinationName
		{
			get	{	return _DestinationName; }
			set	{	_DestinationName = value; }
		}

		/// <summary>
		/// Destination Box Name.
		/// </summary>
		public string DestinationBoxName
		{	get{	return (_DestinationBox == null) ? string.Empty :  _DestinationBox.Name; }
		}

		/// <summary>
		/// Destination Delegate.
		/// </summary>
		[UnSaved()]
		public Delegate DestinationDelegate
		{
			get
			{
				// The delegate is created once and reused; changing DestinationBox or
				// DestinationName later does not rebuild it.
				if (_DestinationDelegate == null)
					_DestinationDelegate = Delegate.CreateDelegate(_DelegateType, _DestinationBox, _DestinationName);
				return _DestinationDelegate;
			}
		}

		/// <summary>
		/// Destination Delegate Type.
		/// </summary>
		[UnSaved()]
		public Type DelegateType
		{
			get	{	return _DelegateType; }
		}
		/// <summary>
		/// Destination Delegate Type Name.
		/// </summary>
		public string DelegateTypeName
		{
			get	{	return _DelegateType.FullName; }
			set	{	_DelegateType = PluginManager.GetTypeByName(value); }
		}

		/// <summary>
		/// ctor
		/// </summary>
		public WorkflowPointer()
		{
		}
		
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="name"></param>
		/// <param name="wdd_src"></param>
		/// <param name="wdd_dst"></param>
		public WorkflowPointer(string name, WorkflowDockingDescriptor wdd_src, WorkflowDockingDescriptor wdd_dst)
		{
			_Name = name;
			// The source is set before the destination, but the two are independent; each setter
			// needs a descriptor with an EntryPoint.
			SourceDescriptor = wdd_src;
			DestinationDescriptor = wdd_dst;
		}
	}

	/// <summary>
	/// Collection of WorkflowPointers.
	/// </summary>
	[Serializable()]
	public class WorkflowPointerList : CollectionBase
	{
		/// <summary>
		/// Add a Pointer.
		/// </summary>
		/// <param name="a"></param>
		public void Add(WorkflowPointer a)
		{
			InnerList.Add(a);
		}

		/// <summary>
		/// Index accessor.
		/// </summary>
		public WorkflowPointer this[int index]
		{
			get { return (WorkflowPointer)InnerList[index]; }
			set { InnerList[index] = value;}
		}

		/// <summary>
		/// Name accessor.
		/// </summary>
		public WorkflowPointer this[string name]
		{
			get
			{
				// Returns the first pointer with that name; duplicate names are not rejected by
				// Add.
				foreach (WorkflowPointer wp in this.InnerList)
				{
					if (wp.Name == name)
						return wp;
				}
				return null;
			}
		}

		/// <summary>
		/// Remove a pointer
		/// </summary>
		/// <param name="a"></param>
		public void Remove(WorkflowPointer a)
		{
			InnerList.Remove(a);
		}
	}

	/// <summary>
	/// Collection of WorkflowBoxes.
	/// </summary>
	[Serializable]
	public class WorkflowBoxList : CollectionBase
	{
		/// <summary>
		/// Add a Box.
		/// </summary>
		/// <param name="a"></param>
		public void Add(WorkflowBox a)
		{
			InnerList.Add(a);
		}

		/// <summary>
		/// Index accessor.
		/// </summary>
		public WorkflowBox this[int index]
		{
			get { return (WorkflowBox)InnerList[index]; }
			set { InnerList[index] = value;}
		}

		/// <summary>
		/// Remove a Box.
		/// </summary>
		/// <param name="b"></param>
		public void Remove(WorkflowBox b)
		{
			InnerList.Remove(b);
		}
	}
}
