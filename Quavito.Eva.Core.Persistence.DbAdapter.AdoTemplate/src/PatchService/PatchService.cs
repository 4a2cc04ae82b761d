/*
 * Changes and reads table schema on SQL Server through the adapter's Connection, running each
 * command inside the connection's current transaction. Table renames go through sp_rename and then
 * rename dependent objects found in sysobjects, and table definitions are rebuilt from sp_tables
 * and sp_columns output into Table and Column objects.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate.PatchService
{
	using Quavito.Eva.Core.Persistence.DbAdapter.PatchService;

	/// <summary>
	/// Summary description for PatchService.
	/// </summary>
	internal class PatchService : IPatchService
	{
		private Connection _conn;

		public PatchService(Connection conn)
		{
			_conn = conn;
		}

		private System.Data.IDbCommand CreateCommand()
		{
			System.Data.IDbCommand command = _conn.DbConnection.CreateCommand();
			command.Transaction = _conn.DbTransaction;
			return command;
		}

		/// <summary>
		/// Doubles single quotes so names can sit inside quoted SQL literals, e.g. O'Brien becomes
		/// O''Brien; null is passed through.
		/// </summary>
		private static string Quote(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void RenameObject(string name, string newName)
		{
			_conn.Execute("EXEC sp_rename @objname='"+Quote(name)+"', @newname='"+Quote(newName)+"'", false); 
		}

		/// <summary>
		/// Finds the object id by name, then maps the id of each object whose parent_obj is that id
		/// to its name; an error goes to EvalException and whatever was collected is returned.
		/// </summary>
		private Hashtable GetDependentObjects(string name)
		{
			Hashtable ht = new Hashtable();

			System.Data.IDbCommand command = CreateCommand();
			try
			{
				command.CommandText = "SELECT id FROM dbo.sysobjects WHERE name='"+Quote(name)+"'";
				object oid = null;
				using (System.Data.IDataReader dr = command.ExecuteReader())
				{
					if (dr.Read())
					{
						oid = dr["id"];
					}
				}

				if (oid != null)
				{
					command.CommandText = "SELECT id, name FROM dbo.sysobjects WHERE parent_obj="+oid.ToString();
					using (System.Data.IDataReader dr = command.ExecuteReader())
					{
						while (dr.Read())
						{
							ht[dr["id"]] = dr["name"];
						}
						dr.Close();
					}
				}
			}
			catch (Exception ex)
			{
				_conn.EvalException(ex, null, null, null);
			}

			return ht;
		}

		/// <summary>
		/// See other.
		/// </summary>
		public ITable RenameTable(ITable table, string newName)
		{
			// Rename specified table
			RenameObject(table.Name, newName);

			// Rename dependent objects whose names contain the old table name.
			Hashtable ht = GetDependentObjects(newName);
			// The lookup above uses the new name because the table is already renamed; each
			// dependent name holding the old name is rewritten, e.g. renaming Order to Sale turns
			// PK_Order into PK_Sale.
			foreach (DictionaryEntry de in ht)
			{
				string value = (string)de.Value;
				if (value.IndexOf(table.Name)>-1)
				{
					value = value.Replace(table.Name, newName);
					RenameObject(de.Value.ToString(), value); 
				}
			}

			return ReadTable(newName);
		}

		/// <summary>
		/// See other.
		/// </summary>
		public ITable[] GetTables()
		{
			ArrayList tables = new ArrayList();
			ArrayList tablenames = new ArrayList();

			System.Data.IDbCommand command = CreateCommand();
			command.CommandText = "sp_tables @table_type=\"'TABLE'\"";

			using (System.Data.IDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// Skips the dtproperties table.
					if (dr["TABLE_NAME"] as string != "dtproperties")
						tablenames.Add(dr["TABLE_NAME"]);
				}
				dr.Close();
			}

			// Names are gathered and the reader closed first, since ReadTable issues new commands
			// on the same connection.
			foreach (string tablename in tablenames)
			{
				tables.Add(ReadTable(tablename));
			}
			return (ITable[])tables.ToArray(typeof(ITable));
		}

		public void ForeachRow(ITable table, ProcessRowMethod processor)
		{
		}

		private ITable ReadTable(string tablename)
		{
			ArrayList columns = new ArrayList();

			System.Data.IDbCommand command = CreateCommand();
			command.CommandText = "sp_columns @table_name='"+Quote(tablename)+"'";
			
			using (System.Data.IDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					columns.Add(new Column(dr["COLUMN_NAME"] as string, dr["TYPE_NAME"] as string));
				}
				dr.Close();
			}
			return new Table(tablename, (IColumn[])columns.ToArray(typeof(IColumn)));
		}
	}
}
