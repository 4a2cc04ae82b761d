/*
 * Checks that ErrorInfo raises Changed only when its errors change, and how empty text and a null
 * key are handled.
 */
using DevExpress.Utils;
using Xunit;

namespace ixneVio.Tests.Utils
{
	public class ErrorInfoTests
	{
		[Fact]
		public void ChangedFollowsErrorsSetAndCleared()
		{
			ErrorInfo info = new ErrorInfo();
			int changed = 0;
			info.Changed += delegate { changed++; };
			object field = new object();

			info[field] = "wrong";
			info[field] = "wrong";
			Assert.True(info.HasErrors);
			Assert.Equal(1, changed);
			info[field] = "";
			Assert.Null(info[field]);
			Assert.False(info.HasErrors);
			info[null] = "general";
			Assert.Equal("general", info.ErrorText);
			info.ClearErrors();
			info.ClearErrors();
			Assert.False(info.HasErrors);
			// Counted: the first set is 1, the repeat adds none, clearing with empty text is 2,
			// the general error is 3, the first ClearErrors is 4, and the second adds none.
			Assert.Equal(4, changed);
		}
	}
}
