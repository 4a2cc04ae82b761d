using System;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Collections;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents a relationship between series of of instances.
	/// </summary>
	public struct Relation
	{
		/// <summary>
		/// Internal constructor: relations are only obtained through the Relations indexer, which
		/// checks the field first.
		/// </summary>
		internal Relation(IData data, IMetaField field)
		{
			_field = field;
			_data = data;
		}

		/// <summary>
		/// The <see cref="IMetaField"/> for this relationship
		/// instance.
		/// </summary>
		public IMetaField MetaField {get {return _field;}}

		/// <summary>
		/// The <see cref="IData"/> which owns this instance.
		/// </summary>
		public IData Data {get {return _data;}}

		/// <summary>
		/// The managed instance for which this relationship pertains.
		/// </summary>
		public object Instance {get {return _data.Instance;}}
		
		/// <summary>
		/// Adds a element to the <see cref="ISet"/> held by this relationship instance.
		/// </summary>
		/// <param name="element">The element to be added.</param>
		public void Add(object element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			// The field value must be an ISet; a value of another type throws InvalidCastException
			// here.
			ISet set = (ISet)this.Data[this.MetaField];
			// The reported parameter name "currentSet" does not exist on this method; it marks a
			// relationship field whose set has not been assigned.
			if (set == null)
				throw new ArgumentNullException("currentSet");

			set.Insert(element);
			// Change events are raised here only for transient fields; for other fields any
			// notification is left to the set.
			if (MetaField.IsTransient)
				Data.RaiseFieldChanged(MetaField, ChangeType.Add, element);
		}

		/// <summary>
		/// Removes a element from the <see cref="ISet"/> held by this relationship instance.
		/// </summary>
		/// <param name="element">The element to be removed.</param>
		public void Remove(object element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			ISet set = (ISet)this.Data[this.MetaField];
			if (set == null)
				throw new ArgumentNullException("currentSet");
			
			// The event below is raised even if the element was not in the set.
			set.Remove(element);
			if (this.MetaField.IsTransient)
				Data.RaiseFieldChanged(this.MetaField, ChangeType.Remove, element);
		}

		private IMetaField _field;
		private IData _data;
	}

	/// <summary>
	/// Provides support for strongly typed access to all relationships for
	/// a given managed instance and provides convenience methods for
	/// revealing information about the relationships.
	/// </summary>
	public struct Relations
	{
		/// <summary>
		/// Holds only the data reference; each indexer call builds a new Relation value.
		/// </summary>
		internal Relations(IData data)
		{
			_data = data;
		}

		/// <summary>
		/// Gets the collection of relationships.
		/// </summary>
		public Relation this[string relationName]
		{
			get
			{
				IMetaClass metaClass = _data.MetaClass;
				// A missing name gives null here, which the check below reports as an
				// ArgumentException rather than a null reference.
				IMetaField metaField = metaClass.MetaFields[relationName];

				// Proxy relations are rejected because Relation reads and writes the field value
				// as a set directly.
				if (metaField == null || !metaField.IsRelation)
					throw new ArgumentException(
						"Cound not find relation instance of name '" + relationName +
						"' in meta-class '" + metaClass.Name + "'.",
						"relationName");
				else if (metaField.IsProxyField)
					throw new ArgumentException("Specified relation instance of name '" +
						relationName + "' is a proxy field and not supported by this interface'.",
						"relationName");

				return new Relation(_data, metaField);
			}
		}
	
		private IData _data;
	}
}
