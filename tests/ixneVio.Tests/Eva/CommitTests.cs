/*
 * Creates a table whose Name is NOT NULL and at most five characters, then adds two Folder objects
 * in one transaction. The commit is expected to throw ValidateException with message bad. After
 * it, the transaction is completed, none is running, and the table holds no rows, so the good
 * folder was rolled back too.
 */
using System;
using Quavito.Eva.Core;
using Xunit;
using Application = Quavito.Eva.Core.Application;
using EvaSqliteTests = ixneVio.Tests.Persistence.EvaSqliteTests;

namespace ixneVio.Tests.Eva
{
	/// <summary>A commit validator that fails rolls the whole commit back with its exception.</summary>
	public class CommitTests
	{
		[Fact]
		public void AFailingCommitValidatorRollsTheCommitBackWithItsException()
		{
			string cs = EvaSqliteTests.NewDatabase("CREATE TABLE Folder (Oid GUID NOT NULL PRIMARY KEY, Name VARCHAR(5) NOT NULL, Parent_oid GUID)");
			Application app = new ApplicationSpace(cs, "commit", EvaSqliteTests.Adapter).GetApplication(typeof(DbApp));
			ITransaction tx = app.WriteTransaction();
			((Folder)app.CreateInstance(typeof(Folder))).Name = "good";
			((Folder)app.CreateInstance(typeof(Folder))).Name = "bad";
			Assert.Equal("bad", Assert.Throws<ValidateException>(() => tx.Commit()).Message);
			Assert.True(tx.IsCompleted);
			Assert.False(app.IsTransactionRunning);
			app.Logout();
			// SQLite returns COUNT(*) as a long, hence 0L.
			Assert.Equal(0L, EvaSqliteTests.Scalar(cs, "SELECT COUNT(*) FROM Folder"));
		}
	}
}
