using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Base implementation of one-to-one or master-detail relationships. It offers functionality
	/// for both unidirectional and bidirectional relationship types.
	/// A sample declaration looks like this:
	/// 
	/// [Reference(Pair=PersonIdAttr.Name_Id)]
	/// IMetaReference Owner {...}
	/// 
	/// Even if a unidirectional relationship has been declared a evaluation stategy can be used
	/// to establish an inverse relationship in cases you need that. But be aware: Unidirectional
	/// relationships have been declared to optimize joins used to evaluate relationships.
	/// </summary>
	public class BaseMetaReference : BaseMetaRelationship, IMetaReference
	{
		/// <summary>
		/// Constructor.
		/// Constructs a meta element for application.
		/// </summary>
		/// <param name="metaField"></param>
		/// <param name="relationship"></param>
		protected internal BaseMetaReference(IMetaField metaField, RelationshipAttribute relationship)
            : base(metaField, relationship)
		{
		}

        #region IMetaReference Members

        /// <summary>
        /// Gets value this element represents for given instance.
        /// </summary>
        /// <param name="instance">Instance that provides field value</param>
        /// <returns>Value this element provides</returns>
        public object GetValue(object instance)
        {
            // Read straight from the meta field, with no validity or CanChange check.
            return MetaField.GetValue(instance);
        }

        /// <summary>
        /// Sets value this element represents for given instance.
        /// </summary>
        /// <param name="instance">Target to set the value to</param>
        /// <param name="value"></param>
        public void SetValue(object instance, object value)
        {
            // Written straight through the meta field, with no validity or CanChange check.
            MetaField.SetValue(instance, value);
        }

        #endregion
	}

	// BaseMetaReference //
}
