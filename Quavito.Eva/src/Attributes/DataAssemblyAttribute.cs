/*
 * Marker with no data, applied at most once to an assembly.
 */
using System;

namespace Quavito.Eva.Attributes
{	
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
	public sealed class DataAssemblyAttribute : Attribute
	{
		public DataAssemblyAttribute()
		{
		}
	}
}
