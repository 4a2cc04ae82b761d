/*
 * Exercises Quavito's Set and SortedSet. Equal values are kept once even when they are distinct
 * objects, events follow each insert and remove, and SortedSet keeps its order through Insert,
 * Union and Intersection.
 */
using System.Collections;
using Quavito.Collections;
using Xunit;

namespace ixneVio.Tests.Framework
{
	public class SetTests
	{
		[Fact]
		public void InsertAndRemoveRaiseEventsWithoutDuplicates()
		{
			Set set = new Set();
			ArrayList log = new ArrayList();
			set.Inserted += delegate(object s, SetEventArgs e) { log.Add("+" + e.Element); };
			set.Removed += delegate(object s, SetEventArgs e) { log.Add("-" + e.Element); };

			// The repeated "a" is not stored twice (Count 2), yet Inserted is raised for each
			// element given, so the log has "+a" twice.
			set.InsertRange(new object[] { "a", "b", "a" });
			Assert.Equal(2, set.Count);
			set.Remove("a");
			Assert.Single(set);
			Assert.True(set.Contains("b"));
			Assert.Equal(new object[] { "+a", "+b", "+a", "-a" }, log.ToArray());
		}

		[Fact]
		public void EqualButDistinctValuesAreKeptOnce()
		{
			// Two separate string objects with equal value count as one element.
			Set set = new Set(new object[] { new string('a', 1), new string('a', 1) });
			Assert.Single(set);
			Assert.True(set.Contains(set.Head));
		}

		[Fact]
		public void SortedSetSortsItsSourceAndKeepsEqualValuesOnce()
		{
			// Source "c", "a", "c" sorts to "a", "c"; an equal "a" inserted later leaves Count at
			// 2.
			SortedSet set = new SortedSet(new object[] { "c", "a", new string('c', 1) }, new ComparableComparer());
			Assert.Equal(new object[] { "a", "c" }, set.ToArray(typeof(object)));
			set.Insert(new string('a', 1));
			Assert.Equal(2, set.Count);
			// Union with "b", "b" adds a single "b" in sorted place, giving a, b, c; the
			// intersection keeps a and c once each.
			Assert.Equal(new object[] { "a", "b", "c" }, set.Union(new object[] { "b", "b" }).ToArray(typeof(object)));
			Assert.Equal(new object[] { "a", "c" }, set.Intersection(new object[] { "c", "a", "c" }).ToArray(typeof(object)));
			// Sort returns a plain ISet that keeps the sorted order as "b" is inserted.
			ISet plain = set.Sort();
			plain.Insert("b");
			Assert.Equal(new object[] { "a", "b", "c" }, plain.ToArray(typeof(object)));
		}
	}
}
