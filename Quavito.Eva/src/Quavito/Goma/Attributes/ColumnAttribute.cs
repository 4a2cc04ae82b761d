/*
 * Describes a property's column mapping: its name, an oid flag, a mandatory flag, a logical-delete
 * flag, the oversize action (ThrowException by default) and a dimensions array. The dimension
 * properties grow that array on demand, on reads as well as writes, so what Dimensions() returns
 * depends on which of them have been touched.
 */
using System;
using Quavito.Eva.Core.Persistence;

namespace Quavito.Goma.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ColumnAttribute : Attribute
    {
        private OversizeActionType _oversizeActionType;
        private readonly string _name;
        private int[] _dimensions;
        private bool _mandatory;
        private bool _oid;
        private bool _logicalDelete;

        public ColumnAttribute(string name)
        {
            _name = name;
            _dimensions = new int[0];
            _mandatory = false;
            _oid = false;
            _oversizeActionType = OversizeActionType.ThrowException;

            // Starts the array as [-1], so Dimensions() never comes back empty from a fresh
            // attribute.
            DimensionOne = -1; // initialize Dimension by default
        }

        public bool Oid
        {
            get { return _oid; }
            set { _oid = value; }
        }

        /// <summary>
        /// An oid column always reads as mandatory, whatever value was set.
        /// </summary>
        public bool Mandatory
        {
            get
            {
                bool mand = false;
                if (!_oid)
                    mand = _mandatory;
                else
                    mand = true;
                
                return mand;
            }
            set { _mandatory = value; }
        }

        public int DimensionOne
        {
            get
            {
                if (_dimensions.Length < 1)
                    _dimensions = new int[1] ;
				return _dimensions[0];
            }
            set 
            {
                if (_dimensions.Length < 1)
                    _dimensions = new int[1] ;
				_dimensions[0] = value;
            }
        }

        /// <summary>
        /// Growing copies the existing first entry, so reading DimensionTwo on a fresh attribute
        /// turns [-1] into [-1, 0].
        /// </summary>
        public int DimensionTwo
        {
            get 
            {
                if (_dimensions.Length < 2)
                {
                    int[] tmp = new int[2];
                    _dimensions.CopyTo(tmp, 0);
                    _dimensions = tmp;
                }
				return _dimensions[1];
            }
            set 
            {
                if (_dimensions.Length < 2)
                {
                    int[] tmp = new int[2];
                    _dimensions.CopyTo(tmp, 0);
                    _dimensions = tmp;
                }
	    		_dimensions[1] = value;
            }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Hands out the internal array itself, so writes to it change this attribute.
        /// </summary>
        public int[] Dimensions()
        {
            return _dimensions;
        }

        public OversizeActionType OversizeAction
        {
            get { return _oversizeActionType; }
            set { _oversizeActionType = value; }
        }

        public bool LogicalDelete
        {
            get { return _logicalDelete; }
            set { _logicalDelete = value; }
        }

    }
}
