/*
 * Property-level attribute naming a related type, plus a column Prefix that defaults to an empty
 * string rather than null and a Mandatory flag that defaults to false.
 */
using System;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class CompositeAttribute : Attribute
    {
        private readonly Type _relatedType;
        private string _prefix;
        private bool _mandatory;

        public CompositeAttribute(Type type)
        {
            _prefix = "";
            _relatedType = type;
        }

        public string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
            }
        }

        public Type Type
        {
            get { return _relatedType; }
        }

        public bool Mandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }
    }
}
