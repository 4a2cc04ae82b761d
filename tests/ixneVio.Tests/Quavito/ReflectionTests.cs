using System;
using Quavito.Reflection;
using Xunit;

namespace ixneVio.Tests.Framework
{
	public interface IMarked {}
	public class MarkedBase : IMarked {}
	public class Marked : MarkedBase
	{
		[Obsolete] public int Flagged { get { return 0; } }
		public int Plain { get { return 0; } }
	}

	public class ReflectionTests
	{
		[Fact]
		public void FindsClassesAndPropertiesByTypeAndAttribute()
		{
			Type[] types = new AssemblyReflector(typeof(Marked).Assembly).GetClassesOfType(typeof(IMarked));
			Assert.Equal(2, types.Length);
			Assert.Contains(typeof(Marked), types);
			Assert.Contains(typeof(MarkedBase), types);

			PropertyReflector[] props = new ClassReflector(typeof(Marked)).GetPropertiesByAttribute(typeof(ObsoleteAttribute));
			Assert.Equal("Flagged", Assert.Single(props).GetName());
		}
	}
}
