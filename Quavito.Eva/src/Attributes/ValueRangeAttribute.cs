/*
 * Holds optional upper and lower bounds for a property as untyped objects, both null until set;
 * nothing here compares them or checks their order.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Property, 
		AllowMultiple=false)]
	public sealed class ValueRangeAttribute : Attribute
	{
		private object _upperBound = null;
		private object _lowerBound = null;
		public ValueRangeAttribute()
		{

		}
		public object UpperBound
		{
			get { return _upperBound; }
			set { _upperBound = value; }
		}
		public object LowerBound
		{
			get { return _lowerBound; }
			set { _lowerBound = value; }
		}
	}
}
