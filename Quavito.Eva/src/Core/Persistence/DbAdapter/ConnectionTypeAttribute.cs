/*
 * Assembly-level attribute, allowed at most once per assembly, that only carries the Type passed
 * to its constructor.
 */
using System;

namespace Quavito.Eva.Core.Persistence.DbAdapter
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class ConnectionTypeAttribute : Attribute
    {
        private readonly Type _type;
        public ConnectionTypeAttribute(Type type)
        {
            _type = type;
        }
        public Type Type
        {
            get { return _type; }
        }
    }
}
