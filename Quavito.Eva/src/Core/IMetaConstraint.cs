using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Describes a constraint over fields of an <see cref="IMetaClass"/>.
	/// </summary>
	public interface IMetaConstraint : IClassBoundObject
	{
		/// <summary>
		/// Gets the type of the constraint.
		/// </summary>
		ConstraintType Type {get;}

		/// <summary>
		/// Gets the name of the constraint.
		/// </summary>
		string Name {get;}

		/// <summary>
		/// Gets the fields that take part in the constraint.
		/// </summary>
		IMetaFieldCollection MetaFields {get;}
	}
}
