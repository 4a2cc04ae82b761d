using System;
using ixneVio.Data;
using Quavito.Eva.Core;
using Application = ixneVio.Data.Application;

namespace ixneVio.Tests.Engine
{
	/// <summary>
	/// A new database from DbSchema.sqlite.SQL with a node and a user logged on to it, as the
	/// server's logon leaves its application.
	/// </summary>
	internal static class Db
	{
		internal static Application NewApp(out Node node)
		{
			Application app = Tests.Data.DataSchemaTests.Open(Tests.Data.DataSchemaTests.NewDatabase());
			RuntimeSession session;
			using (ITransaction tx = app.WriteTransaction())
			{
				node = (Node)app.CreateInstance(typeof(Node));
				node.Name = "System";
				User user = node.CreateUser();
				user.Name = "admin";
				session = app.CreateNewRuntimeSession(user);
				tx.Commit();
			}
			using (ITransaction tx = app.WriteTransaction())
			{
				app.SessionAttach(session.Reference);
				tx.Commit();
			}
			return app;
		}
	}
}
