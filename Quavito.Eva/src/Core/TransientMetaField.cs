/*
 * Defines a meta field kind that adds no behavior, passing its meta class and property reflector
 * unchanged to BaseMetaField.
 */
using Quavito.Eva.Attributes;
using Quavito.Reflection;
using Quavito.Services;

namespace Quavito.Eva.Core
{
    internal class TransientMetaField : BaseMetaField
    {
        #region Constructors

        protected internal TransientMetaField(IMetaClass metaClass, PropertyReflector reflector)
            : base(metaClass, reflector)
        {
        }

        #endregion
    }
}
