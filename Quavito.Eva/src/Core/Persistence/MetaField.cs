/*
 * Maps one persistent property of a class to its column, reference or relation, and gives access
 * to the value stored in an instance's data. A constructor reads the property's attributes once.
 * Attach(Column) later binds the column that Mandatory, IsNull and Compare depend on, and
 * SetMetaReference can replace the reference. Values go through the data the owning MetaClass
 * holds for an instance, either via the data indexer or via GetRawData and SetRawData. Changed and
 * changing handlers are stored per field and fired through the internal Raise methods.
 */
namespace Quavito.Eva.Core.Persistence
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.Globalization;
    using Quavito.Goma.Attributes;
    using Quavito.Eva;
    using Quavito.Services.Exceptions;

    public class MetaField
    {
        /// <summary>
        /// These are the handler lists behind FieldChanged and FieldChanging; each is null while no
        /// handler is attached.
        /// </summary>
        private DataChangedEventHandler _fieldChangedEvent;
        private DataChangingEventHandler _fieldChangingEvent;
        private readonly PersistentFieldAttribute _fieldInfo;
        private readonly ColumnAttribute _columnInfo;
        private readonly PropertyInfo _propertyInfo;
        private readonly MetaClass _metaClass;
        private readonly CompositeAttribute _embeddedInfo;
        private readonly MetaRelation _metaRelation;
        private readonly int _fieldIndex;
        private object _nullValue;
        private object _defaultValue;
        private Column _column;
        private Type _type;
        private MetaReference _metaReference;
        private readonly string _name;
        private readonly string _columnName;

        public event DataChangedEventHandler FieldChanged
        {
            // Synchronized locks on this MetaField instance, so concurrent add and remove calls do
            // not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._fieldChangedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._fieldChangedEvent -= value;
            }
        }
        public event DataChangingEventHandler FieldChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._fieldChangingEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._fieldChangingEvent -= value;
            }
        }
        public bool Mandatory
        {
            get
            {
                bool mandatory = false;
                // A field without an attached column is never mandatory.
                if (this._column != null)
                {
                    mandatory = this._column.Mandatory;
                }
                return mandatory;
            }
        }

        public bool Unique
        {
            get
            {
                bool unique = false;

                // Scans every constraint of the owning class and stops at the first Unique
                // constraint that lists this field. A field that is part of a multi-field unique
                // constraint also reports true.
                foreach (MetaConstraint constraint in this.MetaClass.Constraints)
                {
                    if (constraint.ConstraintType == MetaConstraintTypes.Unique &&
                        constraint.MetaFields.Contains(this))
                    {
                        unique = true;
                        break;
                    }
                }

                return unique;
            }
        }

        public bool Writeable
        {
            get
            {
                // GetSetMethod() without arguments returns only a public setter, so a property
                // with a non-public setter counts as not writeable.
                return this._propertyInfo.GetSetMethod() != null;
            }
        }

        public bool Readable
        {
            get
            {
                // The same rule applies here: only a public getter makes the field readable.
                return this._propertyInfo.GetGetMethod() != null;
            }
        }

        public ColumnAttribute ColumnInfo
        {
            get { return this._columnInfo; }
        }

        public bool CreatedAtField
        {
            get { return this._createdAtField; }
        }

        public bool ChangedAtField
        {
            get { return this._changedAtField; }
        }
        /// <summary>
        /// Validador for the fields.
        /// </summary>
        public object Validate(object value)
        {
            object val = value;
            string sval = value as string;
            // Only strings are checked. Any other value, and any string within the limit, is
            // returned unchanged.
            if (sval != null && this._columnInfo.DimensionOne < sval.Length)
            {

                // A dimension of zero or less sets no limit. With dimension 5, "abcdefg" becomes
                // "abcde".
                if (this._columnInfo.OversizeAction == OversizeActionType.Cut && this._columnInfo.DimensionOne > 0)
                {
                    val = sval.Substring(0, this._columnInfo.DimensionOne);
                }
                else if (this._columnInfo.DimensionOne > 0)
                {
                    // When OversizeAction is not Cut and the dimension is positive, an overlong
                    // string is rejected with BadInput. For dimension 5 and abcdefg, the message
                    // reports size 7.
                    throw new Exception(ExceptionType.BadInput,
                        "String to long\n. Try to set field '" +
                        this.MetaClass.Type.FullName + "." + this.Name +
                        "' with dimension " +
                        this._columnInfo.DimensionOne.ToString(CultureInfo.CurrentCulture) +
                        " with an value of size: " +
                        sval.Length.ToString(CultureInfo.CurrentCulture));
                }
            }
            return val;
        }
        public object NullValue
        {
            get
            {
                return this._nullValue;
            }
            set
            {
                this._nullValue = value;
            }
        }
        public bool HasValidator
        {
            get { return this._hasValidator; }
        }
        public object DefaultValue
        {
            get
            {
                return this._defaultValue;
            }
            set
            {
                this._defaultValue = value;
            }
        }
        public bool IsModified(object instance)
        {
            // Modification state is kept per field in the instance's data, which is fetched from
            // the owning meta class.
            IData data = this._metaClass.GetData(instance);
            return data.IsModified(this);
        }
        public bool IsNull(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            return IsNull(this._metaClass.GetData(instance));
        }
        internal bool IsNull(Data data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // Without an attached column the value is reported as not null; otherwise the row
            // decides.
            IRow row = data as IRow;
            bool isNull = false;
            if (this._column != null)
            {
                isNull = row.IsNull(this._column);
            }
            return isNull;
        }
        public PropertyInfo PropertyInfo
        {
            get { return this._propertyInfo; }
        }
        public Type Type
        {
            get
            {
                // The type is computed once and cached. It starts as the property type, is
                // replaced by the reference's type when a MetaReference exists, and by the
                // relation's type when a MetaRelation exists, which wins if both are present.
                // Because of the cache, a SetMetaReference call after the first read does not
                // change Type.
                if (this._type == null)
                {
                    this._type = this._propertyInfo.PropertyType;
                    if (this.MetaReference != null)
                    {
                        this._type = this.MetaReference.Type;
                    }
                    if (this.MetaRelation != null)
                    {
                        this._type = this.MetaRelation.Type;
                    }
                }
                return this._type;
            }
        }
        public MetaClass MetaClass
        {
            get { return this._metaClass; }
        }
        public Context Context
        {
            get { return this._metaClass.Context; }
        }

        public virtual Column Column
        {
            get
            {
                return this._column;
            }
        }
        public virtual string Name
        {
            get { return this._name; }
        }
        public int Index
        {
            get { return this._fieldIndex; }
        }
        public virtual bool IsEmbeddedField
        {
            get { return false; }
        }
        public bool Oid
        {
            get
            {
                bool result = false;
                // Oid is false unless a ColumnAttribute is present and marks the field as Oid.
                if (this._columnInfo != null)
                {
                    result = this._columnInfo.Oid;
                }
                return result;
            }
        }
        public MetaRelation MetaRelation
        {
            get { return this._metaRelation; }
        }
        public MetaReference MetaReference
        {
            get { return this._metaReference; }
        }
        public void SetValue(object instance, object newValue)
        {
            // The public accessors resolve the instance to its data through the owning MetaClass
            // and then use the internal IData overloads.
            IData data = this._metaClass.GetData(instance);
            SetValue(data, newValue);
        }
        public object GetValue(object instance)
        {
            IData data = this._metaClass.GetData(instance);
            return GetValue(data);
        }
        #region internal interface

        /// <summary>
        /// These flags are set by the constructors from the property's attributes and are not
        /// changed afterwards.
        /// </summary>
        private bool _hasValidator = false;
        private bool _changedAtField = false;
        private bool _createdAtField = false;
        //for embedded objects
        protected internal MetaField(
            MetaClass metaClass,
            PropertyInfo propertyInfo,
            int fieldIndex,
            string prefix )
        {
            // This constructor is used for embedded fields. It reads only column, persistent-field
            // and validator attributes and does not attach itself to the class's Fields. With
            // prefix Home, property Street and a PersistentFieldAttribute named Street, ColumnName
            // and Name both become HomeStreet.
            this._propertyInfo = propertyInfo;
            this._metaClass = metaClass;
            PersistentFieldAttribute fieldInfo;
            ColumnAttribute colInfo;
            foreach (Attribute attribute in this._propertyInfo.GetCustomAttributes(false))
            {
                fieldInfo = attribute as PersistentFieldAttribute;
                colInfo = attribute as ColumnAttribute;
                if (colInfo != null)
                {
                    this._columnInfo = colInfo;
                }
                else if (fieldInfo != null)
                {
                    this._fieldInfo = fieldInfo;
                }
                else if ("Quavito.Eva.Attributes.ValidatorAttribute" == attribute.ToString())
                {
                    this._hasValidator = true;
                }
            }
            this._fieldIndex = fieldIndex;
            this._columnName = prefix + this._propertyInfo.Name;
            // The property must carry a PersistentFieldAttribute, since its Name is read here
            // without a null check.
            this._name = prefix + this._fieldInfo.Name;
        }

        internal void SetMetaReference(MetaReference metaReference)
        {
            this._metaReference = metaReference;
        }

        internal bool FieldChangedIsNull
        {
            get
            {
                // True while no FieldChanged handler is attached.
                return null == this._fieldChangedEvent;
            }
        }
        internal void RaiseFieldChanged(object sender, DataChangedEventArgs args)
        {
            // Invokes the delegate directly, so callers check FieldChangedIsNull first; with no
            // handler this call throws NullReferenceException.
            this._fieldChangedEvent(sender, args);
        }

        internal bool FieldChangingRegistered
        {
            get
            {
                // Returns true when no FieldChanging handler is attached.
                return null == this._fieldChangingEvent;
            }
        }
        internal void RaiseFieldChanging(object sender, DataChangingEventArgs args)
        {
            // Invokes the delegate directly and throws NullReferenceException when no handler is
            // attached.
            this._fieldChangingEvent(sender, args);
        }
        internal MetaField(
            MetaClass metaClass,
            PropertyInfo propertyInfo,
            int fieldIndex)
        {
            this._propertyInfo = propertyInfo;
            this._metaClass = metaClass;
            PersistentFieldAttribute fieldInfo;
            ReferenceAttribute refInfo;
            RelationAttribute relInfo;
            CompositeAttribute embeddedInfo;
            ColumnAttribute colInfo;
            // Each attribute fills at most one slot, tested in the order composite, reference,
            // relation, column, persistent field, validator. If several attributes of the same
            // kind are present, the last one read wins.
            foreach (Attribute attribute in this._propertyInfo.GetCustomAttributes(false))
            {
                fieldInfo = attribute as PersistentFieldAttribute;
                refInfo = attribute as ReferenceAttribute;
                relInfo = attribute as RelationAttribute;
                embeddedInfo = attribute as CompositeAttribute;
                colInfo = attribute as ColumnAttribute;
                if (embeddedInfo != null)
                {
                    this._embeddedInfo = embeddedInfo;
                }
                else if (refInfo != null)
                {
                    // The reference looks up its relationship by name in the owning class's
                    // Relationships, so that relationship must be registered before this field is
                    // built.
                    this._metaReference = new MetaReference(this, refInfo, this.MetaClass.Relationships[refInfo.Name]);
                }
                else if (relInfo != null)
                {
                    this._metaRelation = new MetaRelation(this, relInfo);
                }
                else if (colInfo != null)
                {
                    this._columnInfo = colInfo;
                }
                else if (fieldInfo != null)
                {
                    this._fieldInfo = fieldInfo;
                }
                else if ("Quavito.Eva.Attributes.ValidatorAttribute" == attribute.ToString())
                {
                    this._hasValidator = true;
                }
            }
            // Names come straight from the property and the attribute, without a prefix. Unlike
            // the prefixed constructor, this one also registers the field in its class's Fields.
            this._columnName = this._propertyInfo.Name;
            this._name = this._fieldInfo.Name;
            this._fieldIndex = fieldIndex;
            // attach this field to the meta_class
            this._metaClass.Fields.Attach(this);

            // setting this value as a changed at value (updated on change)
            if (this._fieldInfo.ChangedAt)
            {
                this._changedAtField = true;
            }
            // setting this value as a created at value
            if (this._fieldInfo.CreatedAt)
            {
                this._createdAtField = true;
            }
        }
        internal void SetValue(IData data, object newValue)
        {
            // Both operands are typed object, so != compares references. The indexer is skipped
            // only when the very same object is passed back; an equal value in a separate box is
            // still written.
            if (data[this] != newValue)
            {
                data[this] = newValue;
            }
        }

        internal virtual string ColumnName
        {
            get { return this._columnName; }
        }
        //for supporting Client proxy. We wont want to automatically populate children or trigger proxy resolves in the client.
        //access the raw data.
        public object GetRawValue(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            return GetRawValue(this._metaClass.GetData(instance));
        }
        internal object GetRawValue(Data data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return data.GetRawData(this);
        }
        public void SetRawValue(object instance, object value)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            SetRawValue(this._metaClass.GetData(instance), value);
        }
        internal void SetRawValue(Data data, object value)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            data.SetRawData(this, value);
        }
        /// <summary>
        /// Goes through the data indexer, unlike GetRawValue, which reads GetRawData.
        /// </summary>
        internal object GetValue(IData data)
        {
            return data[this];
        }

        internal CompositeAttribute CompositeInfo
        {
            get { return this._embeddedInfo; }
        }

        internal int Compare(Data dataX, Data dataY)
        {
            // Compares the raw stored values, so the data indexer is not involved.
            object obj_x = dataX.GetRawData(this);
            object obj_y = dataY.GetRawData(this);
            return this.Compare(obj_x, obj_y);
        }

        internal int Compare(object x, object y)
        {
            // Requires an attached column, and the column's type, not the property type, chooses
            // the comparison. For an Int32 column, 3 against 7 returns -1, while 7 against 7 falls
            // through to 0.
            switch (Type.GetTypeCode(this._column.Type))
            {
                case TypeCode.Decimal:
                    decimal dx = Convert.ToDecimal(x, CultureInfo.CurrentCulture);
                    decimal dy = Convert.ToDecimal(y, CultureInfo.CurrentCulture);
                    if (dx < dy) return -1;
                    if (dx > dy) return 1;
                    break;
                case TypeCode.Int16:
                    // Integer values are converted with their own type and then widened to decimal
                    // before comparing.
                    decimal s1 = Convert.ToInt16(x, CultureInfo.CurrentCulture);
                    decimal s2 = Convert.ToInt16(y, CultureInfo.CurrentCulture);
                    if (s1 < s2) return -1;
                    if (s1 > s2) return 1;
                    break;
                case TypeCode.Int32:
                    decimal i1 = Convert.ToInt32(x, CultureInfo.CurrentCulture);
                    decimal i2 = Convert.ToInt32(y, CultureInfo.CurrentCulture);
                    if (i1 < i2) return -1;
                    if (i1 > i2) return 1;
                    break;
                case TypeCode.Int64:
                    decimal l1 = Convert.ToInt64(x, CultureInfo.CurrentCulture);
                    decimal l2 = Convert.ToInt64(y, CultureInfo.CurrentCulture);
                    if (l1 < l2) return -1;
                    if (l1 > l2) return 1;
                    break;
                case TypeCode.String:
                    string xx = x as string;
                    string yy = y as string;
                    // Case sensitivity comes from the owning class's capabilities; string.Compare
                    // sorts a null string before any other string.
                    if (this._metaClass.Capabilities.CaseSensitiveStringCompare)
                    {
                        return string.Compare(xx, yy, false, CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        return string.Compare(xx, yy, true, CultureInfo.CurrentCulture);
                    }
                case TypeCode.DateTime:
                    return DateTime.Compare(Convert.ToDateTime(x, CultureInfo.CurrentCulture),
                                            Convert.ToDateTime(y, CultureInfo.CurrentCulture));
                case TypeCode.Boolean:
                    // false sorts before true, so x true and y false give 1, and equal values give
                    // 0.
                    if ((bool)x)
                    {
                        return (bool)y ? 0 : 1;
                    }
                    else
                    {
                        return (bool)y ? -1 : 0;
                    }
                default:
                    // Guids are compared through Guid.CompareTo; any other type not handled above
                    // throws InvalidOperationException.
                    if (x is Guid)
                    {
                        Guid xg = (Guid)x;
                        return xg.CompareTo(y);
                    }
                    else
                    {
                        throw new System.InvalidOperationException(
                            "Missing type case in MetaField.Compare(object,object)");
                    }
            }
            return 0;
        }
        internal bool PreselectField
        {
            get { return this._fieldInfo.Preselect; }
        }

        internal void Attach(Column column)
        {
            // Binds the column used by Mandatory, IsNull, Compare and Column. Until this runs,
            // Mandatory and IsNull report false and Compare cannot be used.
            this._column = column;
        }

        internal PersistentFieldAttribute PersistentAttribute
        {
            get { return this._fieldInfo; }
        }
        #endregion internal interface
    }
}
