/*
 * Keeps the meta-fields of one meta-class, both in insertion order in an array list and by name in
 * a hashtable, and the two stores are updated together. Public Add and Remove check the read-only
 * flag and then call InternalAdd or InternalRemove, which validate the field, change both stores
 * and raise the added or removed event. Looking up a field by name falls back to the base class
 * and then the interfaces. The visibility queries build new collections for the same meta-class,
 * with preferred fields first.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Core
{
	public class MetaFieldCollection : IMetaFieldCollection
	{
		#region Fields

		private readonly Hashtable _fieldTable = new Hashtable();
		private readonly ArrayList _fieldArray = new ArrayList();
		private readonly IMetaClass _metaClass;
		/// <summary>
		/// Only the public Add and Remove check this flag, so InternalAdd still works on a
		/// read-only collection.
		/// </summary>
		private bool _isReadOnly = false;
		private MetaFieldCollectionEventHandler MetaFieldAddedEvent  = null;
		private MetaFieldCollectionEventHandler MetaFieldRemovedEvent  = null;

		#endregion

		#region Constructors

		public MetaFieldCollection(IMetaClass metaClass) : this(metaClass, false) {}

		public MetaFieldCollection(IMetaClass metaClass, bool isReadOnly)
		{
			if(metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}

			_metaClass = metaClass;
			_isReadOnly = isReadOnly;
		}

		#endregion

		#region Properties

		#region IMetaFieldCollection Members

		public Application Application
		{
			get { return _metaClass.Application; }
		}

		public IMetaClass MetaClass
		{
			get { return _metaClass; }
		}

		public IMetaField this[int index]
		{
			get { return (IMetaField) _fieldArray[index]; }
		}
		
		/// <summary>
		/// Looks in this class's own table first, then in the base class's collection (which
		/// recurses the same way), then in each interface in order, and the first hit wins; an
		/// ArgumentException from an inner lookup only means that level has no such field.
		/// </summary>
		public IMetaField this[string name]
		{
			get 
			{ 
				IMetaField field = (IMetaField) _fieldTable[name]; 

				if(field == null && MetaClass.BaseClass != null)
				{
					try
					{
						field = MetaClass.BaseClass.MetaFields[name];
					}
					catch(ArgumentException)
					{
						field = null;
					}
				}

				if(field == null && MetaClass.Interfaces.Length > 0)
				{
					for(int i =0 ; i < MetaClass.Interfaces.Length ; i++)
					{
						IMetaClass metaClass = MetaClass.Interfaces[i];
						try
						{
							field = metaClass.MetaFields[name];
						}
						catch(ArgumentException)
						{
							field = null;
						}
						if(field != null)
							break;
					}
				}

				if(field == null)
				{
					// Reached only when no level has the name, so callers get an ArgumentException
					// rather than null.
					throw new ArgumentException(
						"Meta-field '" + name + "' in class '" +MetaClass.Name + "' or base classes cound not be found.", "name");
				}

				return field; 
			}
		}

		public int Count
		{
			get { return _fieldArray.Count; }
		}

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			set { _isReadOnly = value; }
		}

		/// <summary>
		/// Checks only this class's own table, unlike the name indexer, so inherited fields report
		/// false here.
		/// </summary>
		public bool Contains(string name)
		{
			return _fieldTable.ContainsKey(name);
		}

		#endregion

		#endregion

		#region Methods

		#region IMetaFieldCollection Members

		public int Add(IMetaField metaField)
		{
			if(IsReadOnly)
			{
				throw new InvalidOperationException("Can not add meta-field. Collection is readonly.");
			}

			if(metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			return InternalAdd(metaField);
		}


		public void Remove(IMetaField metaField)
		{
			if(IsReadOnly)
			{
				throw new InvalidOperationException("Can not remove meta-field. Collection is readonly.");
			}

			if(metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			InternalRemove(metaField);
		}

		/// <summary>
		/// Each item goes through Add, so the read-only and null checks apply per field; if one Add
		/// throws, the fields already added stay in the collection.
		/// </summary>
		public void AddRange(IMetaFieldCollection metaFields)
		{
			if(metaFields == null)
			{
				throw new ArgumentNullException("metaFields");
			}

			foreach(IMetaField metaField in metaFields)
			{
				Add(metaField);
			}
		}
		

		public void RemoveRange(IMetaFieldCollection metaFields)
		{
			if(metaFields == null)
			{
				throw new ArgumentNullException("metaFields");
			}

			foreach(IMetaField metaField in metaFields)
			{
				Remove(metaField);
			}
		}

		public IMetaFieldCollection GetFieldsByVisibility(string contextName)
		{
			// The result is a new collection for the same meta-class, filled through InternalAdd,
			// so it has no handlers yet when the added events fire.
			MetaFieldCollection fields = new MetaFieldCollection(_metaClass);
			foreach(IMetaField field in InternalGetFieldsByVisibility(contextName))
			{
				fields.InternalAdd(field);
			}

			return fields;
		}

		public IMetaFieldCollection GetValueFieldsByVisibility(string contextName)
		{
			MetaFieldCollection fields = new MetaFieldCollection(_metaClass);
			foreach(IMetaField field in InternalGetFieldsByVisibility(contextName))
			{
				// Value fields are exactly the visible fields that are not IsRelation, the
				// complement of GetRelationFieldsByVisibility.
				if(! field.IsRelation)
				{
					fields.InternalAdd(field);
				}
			}

			return fields;
		}
		
		public IMetaFieldCollection GetRelationshipFieldsByVisibility(string contextName)
		{
			MetaFieldCollection fields = new MetaFieldCollection(_metaClass);
			foreach(IMetaField field in InternalGetFieldsByVisibility(contextName))
			{
				if(field.IsRelationship)
				{
					fields.InternalAdd(field);
				}
			}

			return fields;
		}
		
		public IMetaFieldCollection GetRelationFieldsByVisibility(string contextName)
		{
			MetaFieldCollection fields = new MetaFieldCollection(_metaClass);
			foreach(IMetaField field in InternalGetFieldsByVisibility(contextName))
			{
				if(field.IsRelation)
				{
					fields.InternalAdd(field);
				}
			}

			return fields;
		}
		
		public IMetaFieldCollection GetReferenceFieldsByVisibility(string contextName)
		{
			MetaFieldCollection fields = new MetaFieldCollection(_metaClass);
			foreach(IMetaField field in InternalGetFieldsByVisibility(contextName))
			{
				if(field.IsReference)
				{
					fields.InternalAdd(field);
				}
			}

			return fields;
		}

		#endregion

		#region Events

		public event MetaFieldCollectionEventHandler MetaFieldAdded
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { MetaFieldAddedEvent += value; }
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { MetaFieldAddedEvent -= value; }
		}

		public event MetaFieldCollectionEventHandler MetaFieldRemoved
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { MetaFieldRemovedEvent += value; }
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { MetaFieldRemovedEvent -= value; }
		}

		#endregion 

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return _fieldArray.GetEnumerator();
		}

		#endregion

		protected void RaiseMetaFieldAdded(IMetaField metaField)
		{
			if(MetaFieldAddedEvent != null)
			{
				MetaFieldCollectionEventArgs e = new MetaFieldCollectionEventArgs(metaField);
				MetaFieldAddedEvent(this, e);
			}
		}

		protected void RaiseMetaFieldRemoved(IMetaField metaField)
		{
			if(MetaFieldRemovedEvent != null)
			{
				MetaFieldCollectionEventArgs e = new MetaFieldCollectionEventArgs(metaField);
				MetaFieldRemovedEvent(this, e);
			}
		}


		/// <summary>
		/// Returns the visible fields with preferred ones first, ordered by preference, followed by
		/// the rest in insertion order.
		/// </summary>
		protected ICollection InternalGetFieldsByVisibility(string contextName)
		{
			SortedList preferedFields = new SortedList(Count);
			ArrayList fields = new ArrayList(Count);
			for(int i = 0; i < Count; i++)
			{
				IMetaField field = this[i];

				// Starts at -1 and is passed by ref, so a field whose visibility call leaves it
				// unchanged counts as not preferred.
				int preference = -1;
				if(field.GetContextVisibility(contextName, ref preference))
				{
					if(preference > 0)
					{
						// On a tie the key moves to the next free number, so the later field sorts
						// after the earlier one. With preferences 2, 2, 1 the keys become 2, 3, 1,
						// giving the order: third field, first field, second field.
						while(preferedFields.ContainsKey(preference))
						{
							preference++;
						}

						preferedFields.Add(preference, field);
					}
					else
					{
						fields.Add(field);
					}
				}
			}

			fields.InsertRange(0, preferedFields.Values);
			return fields;
		}

		protected int InternalAdd(IMetaField metaField)
		{
			if(metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			// The field's meta-class type must be assignable from this class's type, which means
			// it is declared on this class or on one of its base types or interfaces.
			if(! metaField.MetaClass.Type.IsAssignableFrom(MetaClass.Type))
			{
				throw new MetaFieldException("Meta-field '" + metaField.Name + "' can not be added to meta-class '" +MetaClass.FullName + "'.", metaField);
			}

			int index = -1;
			if(_fieldTable.Contains(metaField.Name))
			{
				IMetaField currField = (IMetaField) _fieldTable[metaField.Name];

				// A same-named entry is replaced only when it belongs to a strict supertype of
				// this class, so an overriding field takes the inherited one's slot; any other
				// duplicate throws.
				if(currField.MetaClass.Type.IsAssignableFrom(MetaClass.Type) && ! MetaClass.Type.IsAssignableFrom(currField.MetaClass.Type))
				{
					// This is not the best way but remove current
					// and add a new one.
					index = _fieldArray.IndexOf(currField);
					_fieldTable.Remove(metaField.Name);
				}
				else
				{
					throw new MetaFieldException("Meta-field '" + metaField.Name + "' is already part of the collection.", metaField);
				}
			}

			// An index of -1 means no inherited field was replaced, so the field is appended;
			// otherwise it keeps the old slot, and that slot's index is returned.
			if(index == -1)
			{
				index = _fieldArray.Add(metaField);
			}
			else
			{
				_fieldArray[index] = metaField;
			}

			// Written after the array so that both stores hold the new field before handlers run.
			_fieldTable[metaField.Name] = metaField;
			RaiseMetaFieldAdded(metaField);
			return index;
		}

		protected void InternalRemove(IMetaField metaField)
		{
			if(metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			// Membership is tested by value, but removal from the table is done by name, which
			// points to the same entry.
			if(! _fieldTable.ContainsValue(metaField))
			{
				throw new ArgumentException("Specified meta-field is not element of this colletion.", "metaField");
			}

			if(_fieldTable.ContainsValue(metaField))
			{
				_fieldTable.Remove(metaField.Name);
				_fieldArray.Remove(metaField);
			}

			RaiseMetaFieldRemoved(metaField);
		}

		#endregion
	}
}
