/*
 * Holds objects of one meta-class as a value set typed to that class's type, and always reports
 * itself as a manually built set. GetEnumerator wraps the base set's enumerator in
 * ObjectEnumerator, so enumeration skips objects the meta-class reports as deleted. Only
 * enumeration is filtered in this class.
 */
namespace Quavito.Eva.Core
{
	using System;
	using Quavito.Collections;

	public sealed class ObjectSet: ValueSet, IObjectSet
	{
		public ObjectSet(IMetaClass metaClass, IReadSet objects)
			: base(metaClass)
		{
			if (metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}
			if (objects == null)
			{
				throw new ArgumentNullException("objects");
			}

			_setType = ObjectSetType.Manual;
			_metaClass = metaClass;
			InsertRange(objects);
		}

		public ObjectSet(IMetaClass metaClass)
			: base(metaClass)
		{
			if (metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}

			_setType = ObjectSetType.Manual;
			_metaClass = metaClass;
		}

		#region IObjectSet member

		public IMetaClass MetaClass
		{
			get { return _metaClass; }
		}

		public ObjectSetType SetType
		{
			get { return _setType; }
		}

		#endregion

		#region IEnumerable member

		public override System.Collections.IEnumerator GetEnumerator()
		{
			return new ObjectEnumerator(_metaClass, base.GetEnumerator());
		}
		#endregion

		#region private

		private readonly IMetaClass _metaClass;
		private readonly ObjectSetType _setType;

		#endregion
	}
}
