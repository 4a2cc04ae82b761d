/*
 * Class-level attribute, allowed once per class, that pairs a table name with an entity type; both
 * values are fixed by the constructor and read back through Name and EntityType.
 */
using System;

namespace Quavito.Goma.Attributes
{
	/// <summary>
	/// Summary description for TableAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class,AllowMultiple=false)]
	public sealed class TableAttribute : Attribute
	{
		private readonly Type _entityType;
		private readonly string _tableName;
		
		/// <summary>
		/// The table name comes first and the entity type second.
		/// </summary>
		public TableAttribute(string name, Type entityType)

		{
			_entityType = entityType;
			_tableName = name;
		}

		public Type EntityType
		{
			get
			{
				return this._entityType;
			}
		}

		public string Name
		{
			get
			{
				return this._tableName;
			}
		}
	}
}
