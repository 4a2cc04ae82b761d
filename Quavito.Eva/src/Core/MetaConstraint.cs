using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// A named constraint of a given type over meta fields of a meta class.
	/// </summary>
	public class MetaConstraint : BaseClassBoundObject, IMetaConstraint
	{
		#region Constructors
		/// <summary>
		/// Name is required because MetaConstraintCollection finds, adds and removes constraints by
		/// name.
		/// </summary>
		public MetaConstraint (IMetaClass metaClass, ConstraintType type, string name) : base(metaClass)
		{
			if(metaClass==null)
				throw new ArgumentNullException("metaClass");
			if(name==null||name.Length==0)
				throw new ArgumentNullException("name");

			_type=type;
			_name=name;

			// Endpoints collection
			_metaFields = new MetaFieldCollection (metaClass);		
		}
		#endregion

		#region Read-Only Properties
		public ConstraintType Type {
			get { return _type; }
		}
		public string Name {
			get { return _name; }
		}
		/// <summary>
		/// Returns the set of endpoints related to this constraint.
		/// </summary>
		public IMetaFieldCollection MetaFields {
			get { return _metaFields; }
		}
		#endregion

		#region Members
		private readonly MetaFieldCollection _metaFields;
		private readonly ConstraintType _type;
		private readonly string _name;
		#endregion
	}
}
