/*
 * Describes a matrix: the meta-class of its elements, a set of extensions, an optional master
 * name, and a table that maps extension types to value types. Extensions come from the caller or
 * default to an empty set. Mappings are managed through the define, undefine and lookup calls,
 * keyed by extension type.
 */
using System;
using System.Collections;
using Quavito.Collections;

namespace Quavito.Eva.Core.Matrix
{
	public class MatrixInfo
	{
		public MatrixInfo(IMetaClass elmentClass, IReadSet extensions)
		{
			if (elmentClass == null)
				throw new ArgumentNullException("elmentClass");
			if (extensions == null)
				throw new ArgumentNullException("extensions");
			_elementClass = elmentClass;
			_extensionSet = extensions;
		}

		public MatrixInfo(IMetaClass elmentClass)
			: this()
		{
			if (elmentClass == null)
				throw new ArgumentNullException("elmentClass");
			_elementClass = elmentClass;
		}

		protected MatrixInfo()
		{
			_extensionSet = new ReadSet();
		}

		public virtual IMetaClass ElementClass
		{
			get { return _elementClass; }
		}

		public virtual IReadSet Extensions
		{
			get { return _extensionSet; }
		}

		public string Master
		{
			get { return _master; }
			set { _master = value; }
		}

        public void DefineTypeMapping(Type extensionType, Type valueType)
		{
			if (extensionType == null)
				throw new ArgumentNullException("extensionType");
			if (valueType == null)
				throw new ArgumentNullException("valueType");
			// Defining the same extension type again replaces its earlier mapping.
			_typeMappings[extensionType] = valueType;
		}

		public void UndefineTypeMapping(Type extensionType)
		{
			if (extensionType == null)
				throw new ArgumentNullException("extensionType");
			if (_typeMappings.ContainsKey(extensionType))
				_typeMappings.Remove(extensionType);
		}

		public Type GetTypeMapping(Type extensionType)
		{
			if (extensionType == null)
				throw new ArgumentNullException("extensionType");
			// An unmapped type returns null, because Hashtable indexing yields null for a missing
			// key.
			return (Type)_typeMappings[extensionType];
		}


		#region Private Fields...
		string _master;
		readonly IMetaClass _elementClass = null;
		readonly IReadSet _extensionSet = null;
		readonly Hashtable _typeMappings = new Hashtable();
		#endregion Private Fields...

	}
}
