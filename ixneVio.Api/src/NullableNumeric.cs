/*
 * Wraps a decimal with a null flag so a numeric value can be missing, and converts implicitly to
 * and from decimal, double and int. The default struct value is null because its flag starts
 * false. Constructors, inbound conversions and the Value setter all mark it non-null. Reading
 * Value, or converting a null instance outward, throws.
 */
using System;

namespace ixneVio.Api
{
    [Serializable]
    public struct NullableNumeric: INullableType, IFormattable
    {
        private decimal _value;
        /// <summary>
        /// False in default(NullableNumeric), so an uninitialised instance reads as null.
        /// </summary>
        private bool _isNonNull;

        public NullableNumeric(decimal d)
        {
            _value = d;
            _isNonNull = true;
        }

        public NullableNumeric(double d)
        {
            // Casting to decimal throws OverflowException for NaN, infinity or magnitudes beyond
            // decimal's range, such as 1e30.
            _value = (decimal)(double)d;
            _isNonNull = true;
        }

        public NullableNumeric(int i)
        {
            _value = i;
            _isNonNull = true;
        }

        public bool IsNull
        {
            get { return !_isNonNull; }
        }

        public decimal Value
        {
            get
            {
                if (IsNull)
                {
                    throw new Exception("Try to access null value");
                }
                return _value;
            }
            set
            {
                _isNonNull = true;
                _value = value;
            }
        }


        object INullableType.Value
        {
            get { return Value; }
        }

        public static implicit operator NullableNumeric(decimal d)
        {
            return new NullableNumeric(d);
        }

        public static implicit operator NullableNumeric(double d)
        {
            return new NullableNumeric(d);
        }

        public static implicit operator NullableNumeric(int i)
        {
            return new NullableNumeric(i);
        }

        public static implicit operator double(NullableNumeric val)
        {
            return (double)val.Value;
        }

        public static implicit operator decimal(NullableNumeric val)
        {
            return val.Value;
        }

        public static implicit operator int(NullableNumeric val)
        {
            // Convert.ToInt32 rounds half to even, so 2.5 gives 2 and 3.5 gives 4, and it throws
            // OverflowException outside int's range.
            return Convert.ToInt32(val.Value);
        }

        public static bool operator ==(NullableNumeric lhs, NullableNumeric rhs)
        {
            // Decimal equality ignores trailing zeros, so 1.0m equals 1.00m. Two null instances
            // compare equal because their values stay at the default zero.
            return lhs._isNonNull == rhs._isNonNull && lhs._value == rhs._value;
        }

        public static bool operator !=(NullableNumeric lhs, NullableNumeric rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is NullableNumeric))
            {
                return false;
            }

            return this == (NullableNumeric)obj;
        }

        public override int GetHashCode()
        {
            if (IsNull)
            {
                // This matches equality: every null instance hashes alike.
                return 0;
            }

            return _value.GetHashCode();
        }

        public override string ToString()
        {
            if (IsNull)
            {
                return string.Empty;
            }

            return _value.ToString();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (IsNull)
            {
                return string.Empty;
            }

            return _value.ToString(format, formatProvider);
        }  
    }
}
