using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// The saved members of a type: public fields and public readable properties that can be
	/// set, or that are lists (filled by Add or by their ListAddMethod) or other objects (filled
	/// in the instance their getter gives). Members marked UnSaved or NonSerialized are left out.
	/// Lists keep no members of their own, only their items.
	/// </summary>
	public class ClassModel
	{
		private Type _type;
		private Hashtable _members = new Hashtable();
		private ArrayList _memberList = new ArrayList();

		public ClassModel(Type t)
		{
			_type = t;
			if (IsSimple || IsList)
				return;
			foreach (FieldInfo fi in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (fi.IsInitOnly || fi.IsNotSerialized || Attribute.IsDefined(fi, typeof(UnSavedAttribute), true))
					continue;
				AddMember(fi);
			}
			foreach (PropertyInfo pi in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (pi.GetGetMethod() == null || pi.GetIndexParameters().Length > 0
					|| Attribute.IsDefined(pi, typeof(UnSavedAttribute), true))
					continue;
				if (pi.GetSetMethod() != null || !IsSimpleType(pi.PropertyType))
					AddMember(pi);
			}
		}

		private void AddMember(MemberInfo mi)
		{
			// A member hidden with 'new' shows up once per level; the first one found is kept.
			if (_members.Contains(mi.Name))
				return;
			_members.Add(mi.Name, mi);
			_memberList.Add(mi);
		}

		public Type Type
		{
			get { return _type; }
		}

		public IList Members
		{
			get { return _memberList; }
		}

		public MemberInfo GetMember(string name)
		{
			return _members[name] as MemberInfo;
		}

		public bool IsSimple
		{
			get { return IsSimpleType(_type); }
		}

		public bool IsList
		{
			get { return typeof(IList).IsAssignableFrom(_type); }
		}

		/// <summary>
		/// Types whose values are written as text.
		/// </summary>
		public static bool IsSimpleType(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)
				|| t == typeof(DateTime) || t == typeof(Guid) || t == typeof(ixneVio.Api.NullableNumeric)
				|| t == typeof(Version) || typeof(Type).IsAssignableFrom(t);
		}

		public static string ToText(object val)
		{
			// Enum.ToString also names flag combinations, which Enum.GetName does not.
			if (val is Version || val is Enum)
				return val.ToString();
			if (val is Type)
				return (val as Type).FullName;
			return StringTools.ToXmlString(val);
		}

		public static object FromText(string val, Type t)
		{
			if (t == typeof(string))
				return val;
			if (t == typeof(Version))
				return new Version(val);
			if (typeof(Type).IsAssignableFrom(t))
				return PluginManager.GetTypeByName(val);
			object o = StringTools.FromXmlString(val, t);
			if (o == null && val.Length > 0)
				o = Convert.ChangeType(val, t, CultureInfo.InvariantCulture);
			return o;
		}

		public static Type GetMemberType(MemberInfo mi)
		{
			return (mi is FieldInfo) ? (mi as FieldInfo).FieldType : (mi as PropertyInfo).PropertyType;
		}

		public static object GetValue(MemberInfo mi, object o)
		{
			return (mi is FieldInfo) ? (mi as FieldInfo).GetValue(o) : (mi as PropertyInfo).GetValue(o, null);
		}

		public static bool CanSet(MemberInfo mi)
		{
			return (mi is FieldInfo) || (mi as PropertyInfo).GetSetMethod() != null;
		}

		public static void SetValue(MemberInfo mi, object o, object val)
		{
			if (mi is FieldInfo)
				(mi as FieldInfo).SetValue(o, val);
			else
				(mi as PropertyInfo).SetValue(o, val, null);
		}
	}

	/// <summary>
	/// One object of the graph with its reference id and its data, in member order.
	/// </summary>
	public class SequenceObject
	{
		private string _refId;
		private ClassModel _model;
		private object _instance;
		private IList _data = new ArrayList();

		public SequenceObject(string refId, ClassModel model, object instance)
		{
			_refId = refId;
			_model = model;
			_instance = instance;
		}

		public string RefId
		{
			get { return _refId; }
		}

		public ClassModel Model
		{
			get { return _model; }
		}

		public object Instance
		{
			get { return _instance; }
		}

		public IList Data
		{
			get { return _data; }
		}
	}

	public abstract class SequenceData
	{
		private string _key;

		protected SequenceData(string key)
		{
			_key = key;
		}

		public string Key
		{
			get { return _key; }
		}
	}

	/// <summary>
	/// A member value written as text.
	/// </summary>
	public class SequenceSimpleData : SequenceData
	{
		private string _val;

		public SequenceSimpleData(string key, string val) : base(key)
		{
			_val = val;
		}

		public string Val
		{
			get { return _val; }
		}
	}

	/// <summary>
	/// A member or list item that refers to another SequenceObject by its RefId.
	/// </summary>
	public class SequenceReferenceData : SequenceData
	{
		private string _refId;

		public SequenceReferenceData(string key, string refId) : base(key)
		{
			_refId = refId;
		}

		public string RefId
		{
			get { return _refId; }
		}
	}

	/// <summary>
	/// Turns an object graph into a flat list of SequenceObjects, the root first. Every object
	/// is listed once, so shared and circular references come back as the same instance.
	/// Null members are left out. A member whose declared type is simple is stored as text;
	/// any other value, including list items, is stored as a reference.
	/// </summary>
	public class ClassSequencer
	{
		private Hashtable _modelHash = new Hashtable();
		private ArrayList _objects = new ArrayList();
		private Hashtable _refIds = new Hashtable(new IdentityComparer());

		public const string ItemKey = "Item";
		public const string ValueKey = "Value";

		public ClassSequencer(object root)
		{
			Sequence(root);
		}

		public Hashtable ModelHash
		{
			get { return _modelHash; }
		}

		public IList Objects
		{
			get { return _objects; }
		}

		private string Sequence(object o)
		{
			string refId = _refIds[o] as string;
			if (refId != null)
				return refId;

			ClassModel cm = _modelHash[o.GetType()] as ClassModel;
			if (cm == null)
			{
				cm = new ClassModel(o.GetType());
				_modelHash.Add(o.GetType(), cm);
			}
			refId = (_objects.Count + 1).ToString();
			_refIds.Add(o, refId);
			SequenceObject so = new SequenceObject(refId, cm, o);
			_objects.Add(so);

			if (cm.IsSimple)
			{
				so.Data.Add(new SequenceSimpleData(ValueKey, ClassModel.ToText(o)));
			}
			else if (cm.IsList)
			{
				foreach (object item in (IList) o)
				{
					if (item != null)
						so.Data.Add(new SequenceReferenceData(ItemKey, Sequence(item)));
				}
			}
			else
			{
				foreach (MemberInfo mi in cm.Members)
				{
					object val = ClassModel.GetValue(mi, o);
					if (val == null)
						continue;
					if (ClassModel.IsSimpleType(ClassModel.GetMemberType(mi)))
					{
						string s = ClassModel.ToText(val);
						if (s != null)
							so.Data.Add(new SequenceSimpleData(mi.Name, s));
					}
					else
						so.Data.Add(new SequenceReferenceData(mi.Name, Sequence(val)));
				}
			}
			return refId;
		}

		private class IdentityComparer : IEqualityComparer
		{
			public new bool Equals(object x, object y)
			{
				return object.ReferenceEquals(x, y);
			}

			public int GetHashCode(object o)
			{
				return RuntimeHelpers.GetHashCode(o);
			}
		}
	}

	/// <summary>
	/// Rebuilds the graph of a ClassSequencer: creates every object first, then sets the members
	/// from the last object to the first, so that a struct or list is complete before it is
	/// assigned to its owner. Lists with a ListAddMethod are filled last, through that method
	/// of the owner, once all other members are set.
	/// </summary>
	public class ClassDeSequencer
	{
		private ICollection _models;
		private ArrayList _objects;

		public ClassDeSequencer(ICollection models, ArrayList objects)
		{
			_models = models;
			_objects = objects;
		}

		public object LoadObject()
		{
			if (_objects.Count == 0)
				return null;

			Hashtable index = new Hashtable();
			object[] inst = new object[_objects.Count];
			for (int i = 0; i < _objects.Count; i++)
			{
				SequenceObject so = (SequenceObject) _objects[i];
				index[so.RefId] = i;
				inst[i] = CreateInstance(so);
			}
			// An object kept in a get-only member is the instance its owner's getter gives, if any.
			for (int i = 0; i < _objects.Count; i++)
			{
				SequenceObject so = (SequenceObject) _objects[i];
				foreach (SequenceData d in so.Data)
				{
					MemberInfo mi = so.Model.GetMember(d.Key);
					object val = IsGiven(mi) ? ClassModel.GetValue(mi, inst[i]) : null;
					if (val != null)
						inst[(int) index[(d as SequenceReferenceData).RefId]] = val;
				}
			}

			ArrayList listAdds = new ArrayList();
			for (int i = _objects.Count - 1; i >= 0; i--)
			{
				SequenceObject so = (SequenceObject) _objects[i];
				if (so.Model.IsSimple)
					continue;
				if (so.Model.IsList)
				{
					IList list = (IList) inst[i];
					int n = 0;
					foreach (SequenceReferenceData d in so.Data)
					{
						object item = inst[(int) index[d.RefId]];
						if (list.IsFixedSize)
							list[n++] = item;
						else
							list.Add(item);
					}
					continue;
				}
				foreach (SequenceData d in so.Data)
				{
					MemberInfo mi = so.Model.GetMember(d.Key);
					// Members that no longer exist in the type are skipped.
					if (mi == null)
						continue;
					object val;
					if (d is SequenceSimpleData)
						val = ClassModel.FromText((d as SequenceSimpleData).Val, ClassModel.GetMemberType(mi));
					else
						val = inst[(int) index[(d as SequenceReferenceData).RefId]];

					ListAddMethodAttribute la = (ListAddMethodAttribute) Attribute.GetCustomAttribute(mi, typeof(ListAddMethodAttribute), true);
					if (la != null)
					{
						listAdds.Add(new object[] { inst[i], la.MethodName, val });
					}
					else if (ClassModel.CanSet(mi))
					{
						ClassModel.SetValue(mi, inst[i], val);
					}
					else if (!IsGiven(mi))
					{
						IList target = (IList) ClassModel.GetValue(mi, inst[i]);
						target.Clear();
						foreach (object item in (IList) val)
							target.Add(item);
					}
				}
			}

			foreach (object[] la in listAdds)
			{
				MethodInfo m = la[0].GetType().GetMethod((string) la[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (m == null)
					throw new Exception("ListAddMethod " + la[1] + " not found in " + la[0].GetType().FullName);
				foreach (object item in (IList) la[2])
					m.Invoke(la[0], new object[] { item });
			}
			return inst[0];
		}

		private static bool IsGiven(MemberInfo mi)
		{
			return mi != null && !ClassModel.CanSet(mi) && !typeof(IList).IsAssignableFrom(ClassModel.GetMemberType(mi));
		}

		private object CreateInstance(SequenceObject so)
		{
			Type t = so.Model.Type;
			if (so.Model.IsSimple)
				return ClassModel.FromText(((SequenceSimpleData) so.Data[0]).Val, t);
			if (t.IsArray)
				return Array.CreateInstance(t.GetElementType(), so.Data.Count);
			ConstructorInfo ci = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (ci != null)
				return ci.Invoke(null);
			return FormatterServices.GetUninitializedObject(t);
		}
	}
}
