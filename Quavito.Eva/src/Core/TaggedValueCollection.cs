using System;
using System.Collections;
using Quavito.Eva;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Represents a collection of <see cref="TaggedValue"/>
	/// instances and associates them exclusively with a single
	/// instance of a <see cref="ITaggedValueContainer"/>.
	/// </summary>
	public sealed class TaggedValueCollection : CollectionBase
	{
		/// <summary>
		/// Initializes this collection.
		/// </summary>
		/// <param name="container">
		/// The container to whom this collection belongs.
		/// </param>
		public TaggedValueCollection(ITaggedValueContainer container)
		{
			if (container == null)
				throw new ArgumentNullException("container");

			// Keyed by name, kept in step with InnerList so name lookups do not have to scan the
			// list.
			_lookupTable = new Hashtable();
			_container = container;
		}

		/// <summary>
		/// Gets the <see cref="Application"/> instance to which this belongs.
		/// </summary>
		public Application Application
		{
			get {return _container.Application;}
		}

		/// <summary>
		/// Gets the <see cref="ITaggedValueContainer"/> for this collection.
		/// </summary>
		public ITaggedValueContainer Container
		{
			get {return _container;}
		}

		/// <summary>
		/// Gets a <see cref="TaggedValue"/> by index.
		/// </summary>
		public TaggedValue this[int index]
		{
			get
			{
				object obj = null;
				obj = InnerList[index];
				return (TaggedValue)obj;
			}
		}

		/// <summary>
		/// Gets a <see cref="TaggedValue"/> by name.
		/// </summary>
		public TaggedValue this[string name]
		{
			get
			{
				object obj = null;
				// An unknown name returns null rather than throwing.
				if (_lookupTable.ContainsKey(name))
					obj = _lookupTable[name];
				return (TaggedValue)obj;
			}
		}

		/// <summary>
		/// Returns true if this collection contains a <see cref="TaggedValue"/> with the
		/// specified name, false otherwise.
		/// </summary>
		/// <param name="name">The name of the tagged value to look for.</param>
		/// <returns>A bool indicating if the tagged value is part of the collection.</returns>
		public bool Contains(string name)
		{
			return _lookupTable.ContainsKey(name);
		}

		/// <summary>
		/// Adds the specified <see cref="TaggedValue"/> to the collection.
		/// </summary>
		/// <param name="name">The name of the tagged value to add.</param>
		/// <param name="value">The value of the tagged value to add.</param>
		public void Add(string name, object value)
		{
			TaggedValue taggedValue = new TaggedValue(name, value);
			Add(taggedValue);
		}
	
		/// <summary>
		/// Adds the specified <see cref="TaggedValue"/> to the collection.
		/// If the given name is already in the collection, an
		/// <see cref="ArgumentException"/> is thrown.
		/// </summary>
		/// <param name="taggedValue">The tagged value instance to add.</param>
		public void Add(TaggedValue taggedValue)
		{
			if (taggedValue == null)
				throw new ArgumentNullException("taggedValue");

			string name = taggedValue.Name;
			// Names must be unique; the name table holds exactly one entry per name.
			if (Contains(name))
				throw new ArgumentException("Tagged value already added.","taggedValue");

			// Both stores are updated together; changing only one breaks the name lookup or the
			// index access.
			this._lookupTable[name] = taggedValue;
			InnerList.Add(taggedValue);
		}

		/// <summary>
		/// Removes the specified <see cref="TaggedValue"/> from the collection.
		/// </summary>
		/// <param name="name">The name of tagged value instance to remove.</param>
		public void Remove(string name)
		{
			if (!Contains(name))
				throw new ArgumentException("Tagged value not yet added.", "name");
			// Removes the instance stored under that name, so the caller does not need to hold the
			// same object.
			Remove(this[name]);
		}
	
		/// <summary>
		/// Removes the specified <see cref="TaggedValue"/> from the collection.
		/// If the given tagged value is not in the collection, an
		/// <see cref="ArgumentException"/> is thrown.
		/// </summary>
		/// <param name="taggedValue">The tagged value instance to remove.</param>
		public void Remove(TaggedValue taggedValue)
		{
			if (taggedValue == null)
				throw new ArgumentNullException("taggedValue");

			string name = taggedValue.Name;
			// Presence is checked by name only. A different instance with the same name clears the
			// name entry, while InnerList.Remove finds no match by reference or Equals.
			if (!Contains(name))
				throw new ArgumentException("Tagged value not yet added.","taggedValue");
			
			_lookupTable.Remove(name);
			InnerList.Remove(taggedValue);
		}

		private ITaggedValueContainer _container;
		private Hashtable _lookupTable;
	}
}
