/*
 * Tests the reflection helpers. They find classes implementing an interface and properties or
 * methods carrying an attribute, list inherited members, and tell indexers apart by parameter
 * type.
 */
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

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class TagAttribute : Attribute {}
	public class TaggedBase
	{
		[Tag, Tag] public void Run() {}
		[Tag] public int Size { get { return 0; } }
	}
	public class Tagged : TaggedBase
	{
		public int this[int i] { get { return i; } }
		public string this[string s] { get { return s; } }
	}

	public class ReflectionTests
	{
		[Fact]
		public void FindsClassesAndPropertiesByTypeAndAttribute()
		{
			Type[] types = new AssemblyReflector(typeof(Marked).Assembly).GetClassesOfType(typeof(IMarked));
			// Expects exactly the two classes implementing IMarked: the base directly and Marked
			// through it. The interface itself is not counted.
			Assert.Equal(2, types.Length);
			Assert.Contains(typeof(Marked), types);
			Assert.Contains(typeof(MarkedBase), types);

			PropertyReflector[] props = new ClassReflector(typeof(Marked)).GetPropertiesByAttribute(typeof(ObsoleteAttribute));
			Assert.Equal("Flagged", Assert.Single(props).GetName());
		}

		[Fact]
		public void BaseSearchListsInheritedMembersOnceAndTellsIndexersApart()
		{
			ClassReflector reflector = new ClassReflector(typeof(Tagged), true);
			Assert.True(reflector.GetMethod("Run", 0).HasAttriute(typeof(TagAttribute)));
			// Run carries two Tag attributes yet must be listed once.
			Assert.Single(reflector.GetMethodsByAttribute(typeof(TagAttribute)));
			Assert.Single(reflector.GetPropertiesByAttribute(typeof(TagAttribute)));
			// Both indexers are named Item; the string parameter picks the one that returns
			// string.
			Assert.Equal(typeof(string), reflector.GetProperty("Item", new[] { typeof(string) }).Property.PropertyType);
		}
	}
}
