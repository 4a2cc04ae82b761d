/*
 * Keeps the validators attached to one meta class in three lists. The first is a master list in
 * insertion order. The other two hold the Change validators and the Commit validators. Add puts
 * each validator into the master list and into the list for its ValidatorType. Remove and Clear
 * update all three lists. The indexer, Count and the enumerator read only the master list, while
 * GetValidatorsByType copies out one of the per-type lists.
 */
using System;
using System.Collections;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	public class ClassValidatorCollection : IClassValidatorCollection
	{
		/// <summary>
		/// Master list; the indexes returned by Add and used by the indexer refer to positions
		/// here.
		/// </summary>
		private readonly ArrayList _validators = new ArrayList();
		private readonly ArrayList _changeValidators = new ArrayList();
		private readonly ArrayList _commitValidators = new ArrayList();
        private readonly BaseMetaClass _metaClass;

		protected internal ClassValidatorCollection(BaseMetaClass metaClass)
		{
			_metaClass = metaClass;
		}

        public Application Application { get { return _metaClass.Application; } }
        public IMetaClass MetaClass { get { return _metaClass; } }

		public IClassValidator this[int index]
		{
			get
			{
				return (IClassValidator) _validators[index];
			}
		}

		public int Count
		{
			get
			{
				return _validators.Count;
			}
		}

		/// <summary>
		/// Returns a new array built from the per-type list, so changing the array leaves the
		/// collection unchanged. When no validator of that type exists, the result is an empty
		/// array, not null.
		/// </summary>
		public IClassValidator[] GetValidatorsByType(ValidatorType type)
		{
			IClassValidator[] list = null;
			switch (type)
			{
				case ValidatorType.Change:
					list = (IClassValidator[])_changeValidators.ToArray(typeof(IClassValidator));
					break;

				case ValidatorType.Commit:
					list = (IClassValidator[])_commitValidators.ToArray(typeof(IClassValidator));
					break;

				default:
					throw new CoreException("Undefined ValidatorType");
			}
			return list;
		}

		public int Add(IClassValidator validator, ValidatorType type)
		{
			int index;

			if (validator == null)
			{
				throw new ArgumentNullException("validator");
			}
			Type validatorType = validator.GetType();
			if (!typeof(IClassValidator).IsAssignableFrom(validatorType))
			{
				throw new TypeException(Application.ResolveSystemResourceString("@ValidatorDoesNotImplementInterface", validatorType.Name, typeof(IClassValidator).Name), validatorType);
			}

			// The returned index is the position in the master list, not in the per-type list. For
			// example, a third validator gets index 2 even if it is the first Commit validator.
			index = _validators.Add(validator);
			switch (type)
			{
				case ValidatorType.Change:
					_changeValidators.Add(validator);
					break;

				case ValidatorType.Commit:
					_commitValidators.Add(validator);
					break;

				default:
					throw new CoreException("Unknown ValidatorType.");
			}

			return index;
		}

		public void Remove(IClassValidator validator)
		{
			// ArrayList.Remove drops only the first matching entry and does nothing when the
			// validator is absent. An unknown validator is therefore ignored silently.
			_validators.Remove(validator);

			if (_changeValidators.Contains(validator))
			{
				_changeValidators.Remove(validator);
			}

			if (_commitValidators.Contains(validator))
			{
				_commitValidators.Remove(validator);
			}
		}

		public void Clear()
		{
			_changeValidators.Clear();
			_commitValidators.Clear();
			_validators.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return _validators.GetEnumerator();
		}
	}
}
