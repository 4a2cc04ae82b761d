/*
 * Property attribute that may appear several times, each instance naming a constraint and its
 * ConstraintTypes value, with a settable Position that defaults to 0.
 */
using System;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ConstraintAttribute : Attribute
    {
        private readonly string name_;
        private readonly ConstraintTypes constraintType_;

        private int _position = 0;

        public ConstraintAttribute(string name, ConstraintTypes constraintType)
        {
            name_ = name;
            constraintType_ = constraintType;
        }

        public string Name
        {
            get { return name_; }
        }

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public ConstraintTypes ConstraintType
        {
            get { return constraintType_; }
        }


    }
}
