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

			set.InsertRange(new object[] { "a", "b", "a" });
			Assert.Equal(2, set.Count);
			set.Remove("a");
			Assert.Single(set);
			Assert.True(set.Contains("b"));
			Assert.Equal(new object[] { "+a", "+b", "+a", "-a" }, log.ToArray());
		}
	}
}
