// Stands in for Finisar.SQLite.SQLiteDataAdapter: the ADO.NET DbDataAdapter over SQLiteCommand.
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Finisar.SQLite
{
	public sealed class SQLiteDataAdapter : DbDataAdapter
	{
		internal SQLiteCommandBuilder Builder;

		public SQLiteDataAdapter(string commandText, SQLiteConnection connection)
		{
			SelectCommand = new SQLiteCommand(commandText, connection);
		}

		public new SQLiteCommand InsertCommand
		{
			get { return (SQLiteCommand)base.InsertCommand; }
			set { base.InsertCommand = WithBuilderParameters(value); }
		}

		public new SQLiteCommand UpdateCommand
		{
			get { return (SQLiteCommand)base.UpdateCommand; }
			set { base.UpdateCommand = WithBuilderParameters(value); }
		}

		public new SQLiteCommand DeleteCommand
		{
			get { return (SQLiteCommand)base.DeleteCommand; }
			set { base.DeleteCommand = WithBuilderParameters(value); }
		}

		/// <summary>
		/// A command given with the text that this adapter's command builder made takes the
		/// builder's parameters, so Update binds each row's values to it.
		/// </summary>
		private SQLiteCommand WithBuilderParameters(SQLiteCommand command)
		{
			if (Builder != null && command != null && command.Parameters.Count == 0)
			{
				foreach (IDbCommand built in Builder.Built)
				{
					if (built.CommandText == command.CommandText)
					{
						foreach (System.ICloneable parameter in built.Parameters)
							command.Parameters.Add(parameter.Clone());
						break;
					}
				}
			}
			return command;
		}
	}
}
