/*
 * Marker with no data, applied at most once to a field.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Field, 
		AllowMultiple=false)]
	public sealed class DataFieldAttribute : Attribute
	{
		public DataFieldAttribute()
		{

		}


	}
}
