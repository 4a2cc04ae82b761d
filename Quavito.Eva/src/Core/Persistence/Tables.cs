using System;
using System.Collections;

using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Tables registered by name; enumeration order follows the hashtable, not registration.
	/// </summary>
	public class Tables : IEnumerable
	{
		/// <summary>
		/// NOTE: This is not a candidate key!
		/// </summary>
		private Hashtable tables_ = new Hashtable();

		/// <summary>
		/// Table names must be unique; registering a second table under the same name throws.
		/// </summary>
		internal void Attach(ITable table)
		{
			if (tables_.Contains(table.Name))
			{
				throw new Exception(ExceptionType.InvalidOperation,
					"ITable with name '" + table.Name + "' is already registered.");
			}
			tables_.Add(table.Name, table);
		}

		/// <summary>
		/// Enumerates the tables.
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return tables_.Values.GetEnumerator();
		}

		/// <summary>
		/// Finds the table related with the requested relationship name.
		/// </summary>
		/// <param name="relationName"></param>
		/// <returns></returns>
		protected internal ITable this[string relationName]
		{
			// Looked up by table name; null when nothing is registered under that name.
			get { return tables_[relationName] as ITable; }
		}
	}
}
