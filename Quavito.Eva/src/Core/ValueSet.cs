/*
 * A set restricted to one element type and optionally bound to an application. Insert and Remove
 * reject null and any value whose runtime type is not assignable to that type. Clone copies the
 * elements into a new plain ValueSet with the same type and application, so a subclass is not kept
 * by cloning.
 */
namespace Quavito.Eva.Core
{
	using System;
	using Quavito.Collections;

	public class ValueSet: Set, IValueSet
	{
		public ValueSet(Application application, Type type)
		{
			if (application == null)
			{
				throw new ArgumentNullException("application");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			_application = application;
			_type = type;
		}

		public ValueSet(IMetaClass metaClass)
		{
			if (metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}

			_application = metaClass.Application;
			_type = metaClass.Type;
		}

		public ValueSet(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// This constructor leaves Application null. Clone checks for that to choose the
			// matching constructor.
			_application = null;
			_type = type;
		}

		#region IValueSet member

		public Application Application
		{
			get { return _application; }
		}

		public Type Type
		{
			get { return _type; }
		}

		#region Collection

		public override void Insert(object value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			// IsAssignableFrom admits derived types, so a set of type object accepts any non-null
			// value. For a string set, inserting the integer 5 throws.
			if (!_type.IsAssignableFrom(value.GetType()))
			{
				throw new ArgumentException("Value can not be inserted. Value type must equal value-set type.");
			}

			base.Insert(value);
		}

		public override void Remove(object value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			if (!_type.IsAssignableFrom(value.GetType()))
			{
				throw new ArgumentException("Value can not be removed. Value type must equal value-set type.");
			}

			base.Remove(value);
		}

		public override ISet Clone()
		{
			ValueSet clone = (this.Application == null) ? new ValueSet(this.Type) : new ValueSet(this.Application, this.Type);
			clone.InsertRange(this);
			return clone;
		}

		#endregion

		#endregion

		private readonly Application _application;
		private readonly Type _type;
	}
}
