using System;

using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Class Column.
	/// </summary>
    public class Column
    {
        #region Members

        /// <summary>
        /// Meta field containing all description about meta class
        /// </summary>
        readonly MetaField _field;

        /// <summary>
        /// current table containing the column
        /// </summary>
        readonly ITable _table;

        /// <summary>
        /// type of column
        /// </summary>
        System.Type type_;

        /// <summary>
        /// primary
        /// </summary>
        readonly bool primaryKey_;

        /// <summary>
        /// foreign
        /// </summary>
        readonly bool foreignKey_;

        /// <summary>
        /// mandatory
        /// </summary>
        readonly bool mandatory_;

        /// <summary>
        /// unique
        /// </summary>
        readonly bool unique_;

        /// <summary>
        /// name of column
        /// </summary>
        string name_;

        /// <summary>
        /// dimension or array size of data field such as [10][20][30];
		/// each value specifies the corresponding array dimension;
        /// </summary>
        readonly int[] dimensions_;

        /// <summary>
        /// Index must be set in the order columns are created
        /// </summary>
        readonly int _index;

        readonly bool _isServerManagedCreateTime;
        readonly bool _isServerManagedChangeTime;
        #endregion

        #region Constructors

        /// <summary>
        /// The prefix is added in front of the field's column name, so an embedded field gets a
        /// distinct column name. embeddedMetaField is not used.
        /// </summary>
        internal Column(string prefix, ITable table, MetaField metaField, MetaField embeddedMetaField)
            : this(metaField, table)
		{
			name_ = prefix + metaField.ColumnInfo.Name;
			// Attaching must follow the name assignment, because the collection is keyed by the
			// name at that moment.
			_table.Columns.Attach(this);
			_field.Attach(this);
		}

		internal Column(ITable table, MetaField metaField)
            : this(metaField, table)
		{
			_table.Columns.Attach(this);
			_field.Attach(this);
		}

		private Column(MetaField metaField, ITable table)
		{
			// The index is the number of columns already in the table, so columns are numbered in
			// creation order from zero.
			_index = table.Columns.Count;
			_field = metaField;
			_table = table;

			// foreign key
            MetaReference metaReference = _field.MetaReference;

            // A reference column's type is not known yet. postBuild fills it in once the
            // referenced table's key exists.
            if (metaReference != null)
                foreignKey_ = true;
            else
                // get type of meta field
                type_ = metaField.Type;

            dimensions_ = metaField.ColumnInfo.Dimensions();
			mandatory_ = metaField.ColumnInfo.Mandatory;
			primaryKey_ = metaField.ColumnInfo.Oid;
			name_ = metaField.ColumnInfo.Name;
			unique_ = metaField.Unique;

            // created at//
            if (metaField.PersistentAttribute.CreatedAt && (metaField.PersistentAttribute.ManagedTimeOptions & Quavito.Goma.Attributes.ManagedTimeOptions.ServerSide) == Quavito.Goma.Attributes.ManagedTimeOptions.ServerSide)
                _isServerManagedCreateTime = true;

            // changed at//
            if (metaField.PersistentAttribute.ChangedAt && (metaField.PersistentAttribute.ManagedTimeOptions & Quavito.Goma.Attributes.ManagedTimeOptions.ServerSide) == Quavito.Goma.Attributes.ManagedTimeOptions.ServerSide)
            {
                // A server-managed change time also marks the create time as server-managed.
                _isServerManagedChangeTime = true;
                _isServerManagedCreateTime = true;
            }
        }
        #endregion

        #region Properties

        public bool IsServerManagedCreateTime
        {
            get
            {
                return _isServerManagedCreateTime;
            }
        }

        public bool IsServerManagedChangeTime
        {
            get
            {
                return _isServerManagedChangeTime;
            }
        }

        #endregion

        /// <summary>
        /// Must run after all tables are built, because it reads the referenced class's primary key
        /// type.
        /// </summary>
        internal void postBuild()
		{
			MetaReference metaReference = _field.MetaReference;
			if (metaReference != null)
				type_ = metaReference.ReferencedClass.Table.PrimaryKey.Type;
		}

		/// <summary>
		/// Internal constructor used soly by Many2Many relations
		/// </summary>
		internal Column(ITable table, String name, Column primaryKey) 
		{
			// The type is copied from the given key column. The MetaField stays null and no field
			// is attached.
			_index = table.Columns.Count;
			type_ = primaryKey.Type;
			_table = table;
			name_ = name;
			primaryKey_ = false;
			foreignKey_ = true;
			mandatory_ = true;
			unique_ = false;
			_table.Columns.Attach(this);
		}

        #region Properties

        /// <summary>
        /// Returns the MetaField instance
        /// </summary>
        public MetaField MetaField
		{
			get { return _field; }
		}

        /// <summary>
        /// Returns whether this column is a primary key
        /// </summary>
        public bool PrimaryKey
		{
			get { return primaryKey_;}
		}

        /// <summary>
        /// Returns whether this column is a foreign key
        /// </summary>
        public bool ForeignKey
        {
            get { return foreignKey_; }
        }

        /// <summary>
        /// Returns whether this column is mandatory or not
        /// </summary>
        public bool Mandatory
        {
            get { return mandatory_; }
        }

        /// <summary>
        /// Returns unique property of this column
        /// </summary>
        public bool Unique
        {
            get { return unique_; }
        }

        /// <summary>
        /// Returns name of the column
        /// </summary>
		public string Name
		{
			get {return name_;}
            // Renaming after Attach does not re-key the owning Columns, so name lookup still uses
            // the old name.
            set { name_ = value; }
		}

		public int Index
		{
			get { return _index; }
		}

        /// <summary>
        /// Returns the context of the table
        /// </summary>
        public Context Context
		{
			get { return _table.Context; }
		}

        /// <summary>
        /// Returns current table it self with all fields
        /// </summary>
        public ITable Table
		{
			get { return _table; }
		}

        /// <summary>
        /// Returns current type of field
        /// </summary>
        public System.Type Type
		{
			get { return type_; }
		}

        #endregion

        #region Methods

        /// <summary>
        /// Method Dimensions
        /// </summary>
		public int[] Dimensions()
		{
			return dimensions_;
		}
        #endregion
	}
}
