/*
 * Builds a value set that holds every value returned by Enum.GetValues for the given enum type,
 * and rejects types that are not enums. Each value goes through the type-checked Insert of
 * ValueSet.
 */
namespace Quavito.Eva.Core
{
	using System;
	using Quavito.Collections;

	public sealed class EnumValueSet: ValueSet
	{
		public EnumValueSet(Application application, Type type)
			: base(application, type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (!type.IsEnum)
			{
				throw new ArgumentException("Supplied type is not an enum type.", "type");
			}

			Array enumValues = Enum.GetValues(type);
			foreach (object value in enumValues)
			{
				this.Insert(value);
			}
		}
	}
}
