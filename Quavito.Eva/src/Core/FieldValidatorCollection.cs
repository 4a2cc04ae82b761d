/*
 * Holds the validators of one meta field. One master list keeps insertion order, and two more
 * lists hold the Change and the Commit validators. Add places each validator in the master list
 * and in the list for its type. Remove and Clear keep the three lists in step. The indexer, Count
 * and the enumerator see only the master list. GetValidatorsByType returns a copy of one per-type
 * list as a typed array.
 */
using System;
using System.Collections;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	public class FieldValidatorCollection : IFieldValidatorCollection
	{
		/// <summary>
		/// Master list in insertion order; the index from Add and the indexer refer to positions
		/// here.
		/// </summary>
		private readonly ArrayList _validators = new ArrayList();
		private readonly ArrayList _changeValidators = new ArrayList();
		private readonly ArrayList _commitValidators = new ArrayList();
        private readonly BaseMetaField _metaField;

		protected internal FieldValidatorCollection(BaseMetaField metaField)
		{
			_metaField = metaField;
		}

        public Application Application { get { return _metaField.Application; } }
		public IMetaField MetaField { get { return _metaField; } }

		public IFieldValidator this[int index]
		{
			get
			{
				return (IFieldValidator) _validators[index];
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
		/// Builds a new array on each call, so changes to it do not reach the collection. The
		/// result is empty, not null, when no validator of that type exists.
		/// </summary>
		public IFieldValidator[] GetValidatorsByType(ValidatorType type)
		{
			IFieldValidator[] list = null;
			switch (type)
			{
				case ValidatorType.Change:
					list = (IFieldValidator[])_changeValidators.ToArray(typeof(IFieldValidator));
					break;

				case ValidatorType.Commit:
					list = (IFieldValidator[])_commitValidators.ToArray(typeof(IFieldValidator));
					break;

				default:
					throw new CoreException("Undefined ValidatorType");
			}
			return list;
		}

		public int Add(IFieldValidator validator, ValidatorType type)
		{
			int index;

			if (validator == null)
			{
				throw new ArgumentNullException("validator");
			}
			Type validatorType = validator.GetType();
			if (!typeof(IFieldValidator).IsAssignableFrom(validatorType))
			{
				throw new TypeException(Application.ResolveSystemResourceString("@ValidatorDoesNotImplementInterface", validatorType.Name, typeof(IFieldValidator).Name), validatorType);
			}

			// The index is counted in the master list. For example, after two Change validators,
			// the first Commit validator gets index 2.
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

		public void Remove(IFieldValidator validator)
		{
			// Each Remove call drops only the first matching entry, and a validator not in the
			// collection is ignored.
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
