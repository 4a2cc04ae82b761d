/*
 * Method-level attribute holding a MethodType plus an optional Property name, which stays null
 * unless set through the named argument.
 */
using System;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ManagedMethodAttribute : Attribute
    {
        private MethodType _methodType;
        private string _property = null;
        
        public ManagedMethodAttribute(MethodType methodType)
        {
            _methodType = methodType;
        }

        public MethodType MethodType
        {
            get { return _methodType; }
        }

        public string Property
        {
            get { return _property; }
            set { _property = value; }
        }
    }
}
