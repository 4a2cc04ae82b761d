/*
 * Describes one field of a meta class, built from a reflected property and the attributes on it.
 * The constructor reads the property's accessors and type, then runs a fixed series of analysis
 * steps: base field, attribute flags, visibilities, relationship, value range, value set and
 * tagged values. It then registers the field with its meta class and hands it to the application's
 * initializer, validator and formatter factories. Value reads and writes go through the property
 * when it is readable or writable, and otherwise through the instance's data object obtained from
 * the meta class. When event emission is on, value changes are forwarded to handlers, up the
 * base-field chain and into the data object, while most setting setters raise Changed.
 * Constraints, uniqueness and the can-change method are each worked out on first use and then
 * cached.
 */
namespace Quavito.Eva.Core
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Collections;
	using Quavito.Collections;
	using Quavito.Reflection;
	using Quavito.Services;
	using Quavito.Services.Commands;
	using Quavito.Goma.Attributes;
	using Quavito.Eva.Attributes;

	/// <summary>
	/// Abstract base class for all meta fields.
	/// </summary>
	public abstract class BaseMetaField : IMetaField, IClassBoundObject, ITaggedValueContainer, IApplicationBoundObject, IValueProvider, IResourceOwner
	{
		#region BaseMetaField member variables

		/// <summary>
		/// The wrapped property supplies the field's name, type and attributes, and it is the
		/// access path whenever the field counts as readable or writable.
		/// </summary>
		private PropertyReflector _reflector;
		private IMetaFieldResources _resources;
		private IMetaClass _metaClass;
		private Type _type;
		private ICommandCollection _commands;
		private TaggedValueCollection _taggedValues;
		private IFieldValidatorCollection _validators;
		/// <summary>
		/// A field with the same name on an interface or ancestor class. Change events are
		/// forwarded to it, and its relationship data is copied when this property has no
		/// RelationshipAttribute.
		/// </summary>
		private IMetaField _baseField = null;
		/// <summary>
		/// Filled on the first read of MetaConstraints and never reset afterwards.
		/// </summary>
		private IMetaConstraintCollection _metaConstraints = null;
		private IMethodCollection _methods = null;
		private IMetaRelationship _relationship = null;
		private IMetaReference _reference = null;
		private IMetaRelation _relation = null;
		private IFieldFormatter _formatter = null;
		private IFieldParser _parser = null;
		private IInitializer _initializer = null;
		private IValueSet _valueSet = null;
		private ValueRange _valueRange = null;
		/// <summary>
		/// When set, GetValueSet builds a per-instance DynamicValueSet instead of returning
		/// _valueSet.
		/// </summary>
		private IMethod _valueSetMethod = null;
		private IMethod _canChangeMethod = null;
		/// <summary>
		/// Stays true until CanChangeMethod is first read or assigned, so that "not looked up yet"
		/// can be told apart from "looked up and found nothing".
		/// </summary>
		private bool _lookupCanChangeMethod = true;
		private object _defaultValue = null;
		private bool _isPersistent = false;
		private bool _isWritable = false;
		private bool _isReadable = false;
		private bool _isManadatory = false;
		private bool _isLookupField = false;
		private bool _isProxyField = false;
		private bool _visibile = true;
		/// <summary>
		/// Maps a context name to a boxed int position. GetContextVisibility reads it and the
		/// AddContextVisibility and RemoveContextVisibility methods change it.
		/// </summary>
		private Hashtable _visibilities = new Hashtable();
		private Dimensions _dimensions = new Dimensions();

		/// <summary>
		/// The three states let IsUnique scan the constraints only once; Unset means the scan has
		/// not run yet.
		/// </summary>
		private enum UniqueSettingType { Unset, Unique, NotUnique }
		/// <summary>
		/// Starts as Unset, the enum's first and zero-valued member.
		/// </summary>
		private UniqueSettingType _isUnique;

		// event management
		private EventEmitType _eventEmitType = EventEmitType.ParentSetting;

		#endregion

		#region BaseMetaField constructors

		/// <summary>
		/// Internal constructor
		/// </summary>
		protected BaseMetaField(IMetaClass metaClass, PropertyReflector reflector)
		{
			_metaClass = metaClass;
			_reflector = reflector;
			// These are only starting values and the IsWritable and IsReadable setters may
			// override them; when either is false, SetValue or GetValue uses the data object
			// instead of the property.
			_isWritable = _reflector.Property.CanWrite;
			_isReadable = _reflector.Property.CanRead;
			_type = _reflector.Property.PropertyType;
			// The collections must exist before the analysis steps run, because
			// AnalyseTaggedsValues adds to _taggedValues.
			_taggedValues = new TaggedValueCollection(this);
			_validators = new FieldValidatorCollection(this);
			_resources = new MetaFieldResources(this);
			// AnalyseBaseField must run before AnalyseRelationship, which copies the base field's
			// relationship when the property has no RelationshipAttribute. AnalyseValueSet relies
			// on _type, which is already set above.
			AnalyseBaseField();
			AnalyseProperties();
			AnalyseVisibilities();
			AnalyseRelationship();
			AnalyseValueRange();
			AnalyseValueSet();
			AnalyseTaggedsValues();
			// Registration, method lookup and the factory calls come after all analysis, so the
			// meta class and the factories see a fully configured field.
			_metaClass.MetaFields.Add(this);
			// Captured once here; CanChangeMethod later searches this collection for a
			// MethodType.CanChange entry.
			_methods = MetaClass.Methods.GetMethodsByMetaField(this);
			_metaClass.Application.InitializerFactory.Instantiate(this);
			_metaClass.Application.ValidatorFactory.Instantiate(this);
			// If a formatter is assigned through the Formatter property and also implements
			// IFieldParser, it becomes the Parser as well.
			_metaClass.Application.FormatterFactory.Instantiate(this);
		}

		#endregion

		#region BaseMetaField IMetaField Members

		public Application Application
		{
			get
			{
				return MetaClass.Application;
			}
		}

		public IMetaClass MetaClass
		{
			get
			{
				return _metaClass;
			}
		}

		public IMetaField BaseField
		{
			get
			{
				return _baseField;
			}
		}

		IReflector IMetaField.Reflector
		{
			get
			{
				return _reflector;
			}
		}

		public IMetaFieldResources Resources
		{
			get
			{
				return _resources;
			}
		}

		public TaggedValueCollection TaggedValues
		{
			get
			{
				return _taggedValues;
			}
		}

		public IMetaConstraintCollection MetaConstraints
		{
			get
			{
				// Keeps those meta-class constraints whose field list contains this field's name.
				// The result is cached, so constraints added to the meta class after the first
				// read are not picked up.
				if (_metaConstraints == null)
				{
					_metaConstraints = new MetaConstraintCollection();
					IMetaConstraintCollection metaConstraints = this.MetaClass.MetaConstraints;
					for (int i = 0; i < metaConstraints.Count; i++)
					{
						IMetaConstraint metaConstraint = metaConstraints[i];
						if (metaConstraint.MetaFields.Contains(this.Name))
						{
							_metaConstraints.Add(metaConstraint);
						}
					}
				}
				return _metaConstraints;
			}
		}

		public IMethodCollection Methods
		{
			get
			{
				return _methods;
			}
		}

		public IMetaRelationship Relationship
		{
			get
			{
				return _relationship;
			}
		}

		public IMetaReference Reference
		{
			get
			{
				return _reference;
			}
		}

		public IMetaRelation Relation
		{
			get
			{
				return _relation;
			}
		}

		#region IMetaField validation and presentation

		public IFieldValidatorCollection Validators
		{
			get
			{
				return _validators;
			}
		}

		public IFieldFormatter Formatter
		{
			get
			{
				return _formatter;
			}
			set
			{
				_formatter = value;
				// A formatter that also implements IFieldParser is installed as the parser too.
				// The reference check skips the Parser setter, and its extra Changed event, when
				// the formatter is already the parser.
				if (_formatter is IFieldParser && !Object.ReferenceEquals(_formatter, this.Parser))
				{
					this.Parser = (IFieldParser) _formatter;
				}
				RaiseChanged();
			}
		}

		public IFieldParser Parser
		{
			get
			{
				return _parser;
			}
			set
			{
				_parser = value;
				RaiseChanged();
			}
		}

		public IInitializer Initializer
		{
			get
			{
				return _initializer;
			}
			set
			{
				_initializer = value;
				RaiseChanged();
			}
		}

		#endregion

		public virtual IValueSet ValueSet
		{
			get
			{
				return _valueSet;
			}
			set
			{
				_valueSet = value;
				RaiseChanged();
			}
		}

		public Dimensions Dimensions
		{
			get
			{
				return _dimensions;
			}
		}

		public string FullName
		{
			get
			{
				return _metaClass.FullName + "." + this.Name;
			}
		}

		public string Name
		{
			get
			{
				return _reflector.Property.Name;
			}
		}

		public Type Type
		{
			get
			{
				return _type;
			}
		}

		public object DefaultValue
		{
			get
			{
				return _defaultValue;
			}
			set
			{
				// The value is converted to the field type. For example, "42" assigned to an int
				// field is stored as the int 42. The constructor stores
				// ManagedFieldAttribute.Default without this conversion.
				_defaultValue = Convert.ChangeType(value, _type);
			}
		}

		public bool Visible
		{
			get
			{
				return _visibile;
			}
			set
			{
				_visibile = value;
				RaiseChanged();
			}
		}

		public virtual bool IsAbstract
		{
			get
			{
				return _reflector.IsAbstract;
			}
		}

		public virtual bool IsMandatory
		{
			get
			{
				return _isManadatory;
			}
		}

		public bool IsOptional
		{
			get
			{
				return !this.IsMandatory;
			}
		}

		public virtual bool IsObjectId
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsUnique
		{
			get
			{
				// The field is unique when some constraint among MetaConstraints lists exactly one
				// field and that field is this object. For example, a constraint on (Code) makes
				// Code unique, while a constraint on (Code, Year) does not. The answer is cached
				// after the first call.
				if (_isUnique == UniqueSettingType.Unset)
				{
					foreach (IMetaConstraint metaConstraint in this.MetaConstraints)
					{
						if (metaConstraint.MetaFields.Count == 1 && Object.ReferenceEquals(metaConstraint.MetaFields[0], this))
						{
							_isUnique = UniqueSettingType.Unique;
							break;
						}
					}
					if (_isUnique == UniqueSettingType.Unset)
					{
						_isUnique = UniqueSettingType.NotUnique;
					}
				}
				return _isUnique == UniqueSettingType.Unique;
			}
		}

		public bool IsWritable
		{
			get
			{
				return _isWritable;
			}
			set
			{
				_isWritable = value;
				RaiseChanged();
			}
		}

		public bool IsReadable
		{
			get
			{
				return _isReadable;
			}
			set
			{
				_isReadable = value;
				RaiseChanged();
			}
		}

		public bool IsPersistent
		{
			get
			{
				return _isPersistent;
			}
		}

		public virtual bool IsTransient
		{
			get
			{
				return !this.IsPersistent;
			}
		}

		public bool IsElementary
		{
			get
			{
				// Plain fields still get a NoRelationship in _relationship but leave _reference
				// and _relation null, so Relationship can be non-null while this returns true.
				return _reference == null && _relation == null;
			}
		}

		public bool IsDateTime
		{
			get
			{
				bool isDateTime = false;
				// Type.GetTypeCode reports Object for nullable types, so a DateTime? field is not
				// treated as a date here.
				switch (Type.GetTypeCode(this.Type))
				{
					case TypeCode.DateTime:
						isDateTime = true;
						break;
				}

				return isDateTime;
			}
		}

		public bool IsEnum
		{
			get
			{
				return _type.IsEnum;
			}
		}

		public bool IsNumeric
		{
			get
			{
				bool isNumeric = false;
				// For an enum type, Type.GetTypeCode returns the code of its underlying type, so
				// an int-based enum counts as numeric. Byte and SByte are absent from the list, so
				// byte fields do not.
				switch (Type.GetTypeCode(this.Type))
				{
					case TypeCode.Int16:
					case TypeCode.UInt16:
					case TypeCode.Int32:
					case TypeCode.UInt32:
					case TypeCode.Int64:
					case TypeCode.UInt64:
					case TypeCode.Single:
					case TypeCode.Double:
					case TypeCode.Decimal:
						isNumeric = true;
						break;
				}

				return isNumeric;
			}
		}

		public bool IsInteger
		{
			get
			{
				bool isInteger = false;
				// The same enum behaviour applies here: an int-based enum field also reports as an
				// integer.
				switch (Type.GetTypeCode(this.Type))
				{
					case TypeCode.Int16:
					case TypeCode.UInt16:
					case TypeCode.Int32:
					case TypeCode.UInt32:
					case TypeCode.Int64:
					case TypeCode.UInt64:
						isInteger = true;
						break;
				}

				return isInteger;
			}
		}

		public bool IsReal
		{
			get
			{
				bool isReal = false;
				switch (Type.GetTypeCode(this.Type))
				{
					case TypeCode.Single:
					case TypeCode.Double:
					case TypeCode.Decimal:
						isReal = true;
						break;
				}
				return isReal;
			}
		}

		public bool IsString
		{
			get
			{
				bool isString = false;
				switch (Type.GetTypeCode(this.Type))
				{
					case TypeCode.String:
						isString = true;
						break;
				}

				return isString;
			}
		}

		public bool IsRelationship
		{
			get
			{
				return !this.IsElementary;
			}
		}

		public bool IsReference
		{
			get
			{
				return _reference != null;
			}
		}

		public bool IsRelation
		{
			get
			{
				return _relation != null;
			}
		}

		public bool IsLookupField
		{
			get
			{
				return _isLookupField;
			}
		}

		public bool IsProxyField
		{
			get
			{
				return _isProxyField;
			}
		}

		public bool IsInstanceField
		{
			get
			{
				return !this.IsClassField;
			}
		}

		public bool IsClassField
		{
			get
			{
				// Whether the field is static is judged from the getter when the property can be
				// read, and from the setter otherwise. This uses the property's own CanRead rather
				// than the IsReadable override.
				MethodInfo method = _reflector.Property.CanRead ? _reflector.Property.GetGetMethod(true) : _reflector.Property.GetSetMethod(true);
				return method.IsStatic;
			}
		}

		public virtual bool IsViewField
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsServiceManaged
		{
			get
			{
				return false;
			}
		}

		public ValueRange ValueRange
		{
			get
			{
				return _valueRange;
			}
			set
			{
				// The validator is added only when the first range arrives; later replacements
				// keep that same validator. A range read from ValueRangeAttribute in the
				// constructor is stored directly in the field, so a later assignment here adds no
				// validator.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				bool setValidator = false;
				if (_valueRange == null && value != null)
				{
					setValidator = true;
				}
				_valueRange = value;
				if (setValidator)
				{
					IFieldValidator fv = new ValueRangeValidator(this);
					this.Validators.Add(fv, ValidatorType.Change);
				}
			}
		}

		#region IMetaField visibility, values and commands

		public bool GetContextVisibility(string contextName, ref int position)
		{
			// An unknown context yields position -1 and false. For example, after
			// AddContextVisibility("grid", 3), position becomes 3 and the result follows Visible.
			// A context registered with position -1 also reports false.
			position = -1;
			if (_visibilities.ContainsKey(contextName))
			{
				position = (int) _visibilities[contextName];
			}
			return position != -1 && this.Visible;
		}

		public void AddContextVisibility(string contextName, int position)
		{
			// Assigning through the indexer adds a new context or replaces the position of an
			// existing one.
			_visibilities[contextName] = position;
			RaiseChanged();
		}

		public void RemoveContextVisibility(string contextName)
		{
			if (!_visibilities.Contains(contextName))
			{
				string msg = "Visibility context '" + contextName + "' was not defined for meta-field '" + this.Name + "'.";
				throw new ArgumentException(msg, "contextName");
			}
			_visibilities.Remove(contextName);
			RaiseChanged();
		}

		public virtual IValueSet GetValueSet(object managedInstance)
		{
			// Precedence: a value-set method yields a DynamicValueSet for the given instance,
			// overriding ValueSet. A relationship field with neither falls back to its
			// relationship's ObjectSet. Any other field returns ValueSet, which may be null.
			IValueSet valueSet = this.ValueSet;
			if (_valueSetMethod != null)
			{
				valueSet = new DynamicValueSet(this, managedInstance);
			}
			if (valueSet == null && this.IsRelationship)
			{
				valueSet = _relationship.ObjectSet;
			}
			return valueSet;
		}

		public virtual bool CanChange(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}

			bool canChange = false;
			// Relation fields can change even when not writable. The meta class must allow the
			// change first, and only then is the optional CanChange method consulted; its result
			// must be a bool.
			if (this.IsWritable || this.IsRelation)
			{
				canChange = this.MetaClass.CanChange(managedInstance);
				if (canChange)
				{
					IMethod method = this.CanChangeMethod;
					if (method != null)
					{
						canChange = (bool) method.Invoke(managedInstance);
					}
				}
			}
			return canChange;
		}

		/// <summary>
		/// The defined commands plus those the instance provides for this field. A null instance
		/// gives an empty collection.
		/// </summary>
		public ICommandCollection GetCommands(object managedInstance)
		{
			// A new collection is built on every call, with defined commands first and the
			// instance's own commands after them, so callers can modify it freely.
			ICommandCollection commands = new CommandCollection();
			if (managedInstance != null)
			{
				if (_commands != null && _commands.Count > 0)
				{
					commands.AddRange(_commands);
				}
				if (managedInstance is ICommandProvider)
				{
					ICommandCollection providedCommands = ((ICommandProvider) managedInstance).GetCommands(new CommandRequest(this));
					if (providedCommands != null)
					{
						commands.AddRange(providedCommands);
					}
				}
			}
			return commands;
		}

		public ICommandCollection DefinedCommands
		{
			get
			{
				if (_commands == null)
				{
					_commands = new CommandCollection();
				}
				return _commands;
			}
		}

		public virtual object GetValue(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}

			object value = null;
			// A proxy field that is not readable cannot fall back to the data object, so reading
			// it fails here.
			if (this.IsProxyField && !this.IsReadable)
			{
				throw new InvalidOperationException("Metafield '" + this.Name + "' is a proxy field and does not support read operations.");
			}
			// Unreadable, non-proxy fields keep their value in the instance's data object, keyed
			// by this field.
			if (!this.IsReadable)
			{
				IData data = this.MetaClass.GetData(managedInstance);
				if (data == null)
				{
					throw new ArgumentException("Could not extract data object from argument.", "managedInstance");
				}
				value = data[this];
			}
			else
			{
				try
				{
					value = _reflector.Property.GetValue(managedInstance, null);
				}
				catch (TargetInvocationException e)
				{
					// The reflection wrapper is dropped, so callers receive the exception the
					// property getter threw.
					Exception ex = e.InnerException != null ? e.InnerException : e;
					ExceptionServices.SetInnerStackTrace(ex);
					throw ex;
				}
			}
			return value;
		}

		public virtual void SetValue(object managedInstance, object value)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}

			if (this.IsProxyField && !this.IsWritable)
			{
				throw new InvalidOperationException("Metafield '" + this.Name + "' is a proxy field and does not support write operations.");
			}
			// A null value is passed through unchanged. A value of an unassignable type, such as a
			// string given to an int field, goes through Converter first.
			if (value != null && !this.Type.IsAssignableFrom(value.GetType()))
			{
				Converter converter = new Converter();
				value = converter.Convert(this.Type, value);
			}
			// Unwritable, non-proxy fields store the converted value in the data object instead of
			// calling the setter.
			if (!this.IsWritable)
			{
				IData data = this.MetaClass.GetData(managedInstance);
				if (data == null)
				{
					throw new ArgumentException("Could not extract data object from argument.", "managedInstance");
				}
				data[this] = value;
				return;
			}
			try
			{
				_reflector.Property.SetValue(managedInstance, value, null);
			}
			catch (TargetInvocationException e)
			{
				// The setter's own exception is rethrown when there is one; otherwise the rethrow
				// keeps the original exception and stack.
				if (e.InnerException != null)
				{
					ExceptionServices.SetInnerStackTrace(e);
					throw e.InnerException;
				}
				throw;
			}
		}

		public virtual object GetRawValue(object managedInstance)
		{
			object rawValue = null;
			// Results: elementary fields return their plain value. A reference to a persistent
			// class returns the referenced object's id, or null when nothing is referenced.
			// Relations and references to non-persistent classes return null.
			if (this.IsRelationship)
			{
				if (this.IsReference && this.Reference.TargetClass.IsPersistent)
				{
					object value = GetValue(managedInstance);
					if (value != null)
					{
						rawValue = this.Reference.TargetClass.GetObjectId(value);
					}
				}
			}
			else
			{
				rawValue = GetValue(managedInstance);
			}
			return rawValue;
		}

		public virtual void SetRawValue(object managedInstance, object rawValue)
		{
			// No reverse id lookup happens here; the raw value goes through SetValue, including
			// its type conversion.
			SetValue(managedInstance, rawValue);
		}

		public virtual bool IsNull(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}

			bool isNull = false;
			// Relation fields always report false; every other field asks the data object.
			if (!this.IsRelation)
			{
				IData data = this.MetaClass.GetData(managedInstance);
				if (data == null)
				{
					throw new ArgumentException("Could not extract data object from argument.", "managedInstance");
				}
				isNull = data.IsNull(this);
			}
			return isNull;
		}

		public virtual bool IsModified(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}

			// Modification tracking lives in the data object, so an instance without one is
			// rejected rather than reported as unmodified.
			IData data = this.MetaClass.GetData(managedInstance);
			if (data == null)
			{
				throw new ArgumentException("Could not extract data object from argument.", "managedInstance");
			}
			return data.IsModified(this);
		}

		#endregion

		#region IMetaField event emit

		public EventEmitType EventEmitType
		{
			get
			{
				return _eventEmitType;
			}
			set
			{
				_eventEmitType = value;
			}
		}

		/// <summary>
		/// ParentSetting defers to the owning meta class; only EmitEvents enables events regardless of the
		/// class setting.
		/// </summary>
		public bool IsEmittingEvents
		{
			get
			{
				return this.EventEmitType == EventEmitType.EmitEvents || (this.EventEmitType == EventEmitType.ParentSetting && this.MetaClass.IsEmittingEvents);
			}
		}

		#region IMetaField scripting events (could be implemented using AOP)

		public event FieldChangingEventHandler FieldChanging;

		#endregion

		#region IMetaField IResourceOwner Members

		public string GetResourceString(string name)
		{
			// Resources are resolved through the application's resource context, with an empty
			// format-argument array, not through this field's Resources object.
			return this.Application.ResourceContext.GetResourceString(name, new object[] { });
		}

		public Icon GetResourceIcon(string name)
		{
			return this.Application.ResourceContext.GetResourceIcon(name);
		}

		#endregion

		#region IMetaField framework events and change handling

		/// <summary>
		/// Called by the instance to indicate that the field is about to change.
		/// </summary>
		public void RaiseFieldChanging(object instance, object currentValue, object newValue)
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			// Nothing happens when events are off. When they are on, handlers and the base field
			// are skipped while the instance is still initializing, but the data object is always
			// told.
			if (this.IsEmittingEvents)
			{
				if (!this.MetaClass.IsInitializing(instance))
				{
					if (FieldChanging != null)
					{
						FieldChangingEventArgs args = new FieldChangingEventArgs(this, instance, currentValue, newValue);
						FieldChanging(this, args);
					}
					if (_baseField != null)
					{
						// The base field applies its own emit and initializing checks, so
						// notification climbs the whole base-field chain.
						_baseField.RaiseFieldChanging(instance, currentValue, newValue);
					}
				}
				IData data = this.MetaClass.GetData(instance);
				if (data != null)
				{
					data.RaiseChanging(this, currentValue, newValue);
				}
			}
		}

		public event FieldChangedEventHandler FieldChanged;

		/// <summary>
		/// Called by the instance to indicate that the field has change.
		/// </summary>
		public void RaiseFieldChanged(ChangeType changeType, object instance, object value)
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			if (this.IsEmittingEvents)
			{
				if (!this.MetaClass.IsInitializing(instance))
				{
					bool emitRaise = true;
					// For example, when a child that is itself still initializing is added to a
					// relation, handlers and the base field are skipped, but the data object still
					// gets RaiseChanged.
					if (value != null && (changeType == ChangeType.Add || changeType == ChangeType.Initialize))
					{
						if (this.IsRelationship && this.Relationship.TargetClass.IsInitializing(value))
						{
							emitRaise = false;
						}
					}
					if (emitRaise)
					{
						if (FieldChanged != null)
						{
							FieldChangedEventArgs args = new FieldChangedEventArgs(this, changeType, instance, value);
							FieldChanged(this, args);
						}
						if (_baseField != null)
						{
							_baseField.RaiseFieldChanged(changeType, instance, value);
						}
					}
				}
				IData data = this.MetaClass.GetData(instance);
				if (data != null)
				{
					data.RaiseChanged(this, changeType, value);
				}
			}
			else
			{
				// With events off, the change is still validated by the meta class, so validation
				// does not depend on event emission.
				this.MetaClass.ValidateInstanceChange(instance, this, true);
			}
		}

		public event EventHandler Changed;

		/// <summary>
		/// Raises the changed event to indicate that a setting has changed.
		/// </summary>
		protected void RaiseChanged()
		{
			// Signals changes to the field's settings, such as formatter, visibility or access
			// flags, not changes to instance values.
			if (this.Changed != null)
			{
				EventArgs args = new EventArgs();
				this.Changed(this, args);
			}
		}

		#endregion

		#endregion

		#endregion

		#region BaseMetaField member methods

		protected PropertyReflector Reflector
		{
			get
			{
				return _reflector;
			}
		}

		public bool HasValueSetMethod
		{
			get
			{
				// Reads the property rather than the field, so a method assigned through
				// ValueSetMethod counts.
				return ValueSetMethod != null;
			}
		}

		public bool HasCanChangeMethod
		{
			get
			{
				return CanChangeMethod != null;
			}
		}

		public IMethod CanChangeMethod
		{
			get
			{
				if (_lookupCanChangeMethod)
				{
					// The lookup runs once, even when it finds nothing. Assigning through the
					// setter turns the lookup off, so an explicitly assigned null stays null.
					_canChangeMethod = this.Methods.GetMethodByType(MethodType.CanChange);
					_lookupCanChangeMethod = false;
				}
				return _canChangeMethod;
			}
			set
			{
				_lookupCanChangeMethod = false;
				_canChangeMethod = value;
			}
		}

		public IMethod ValueSetMethod
		{
			get
			{
				return _valueSetMethod;
			}
			set
			{
				_valueSetMethod = value;
			}
		}

		private void AnalyseBaseField()
		{
			IMetaClass metaClass = _metaClass;
			// Walks from the field's own class up through BaseClass and stops at the first level
			// that yields a match. At each level the interfaces are searched first; at ancestor
			// levels the class's own same-named field then replaces any interface match from that
			// level.
			while (metaClass != null && _baseField == null)
			{
				foreach (IMetaClass interfaceClass in metaClass.Interfaces)
				{
					if (interfaceClass.MetaFields.Contains(this.Name))
					{
						_baseField = interfaceClass.MetaFields[this.Name];
						break;
					}
				}
				// The field's own class is skipped, so the field never becomes its own base.
				if (!Object.ReferenceEquals(metaClass, _metaClass) && metaClass.MetaFields.Contains(this.Name))
				{
					_baseField = metaClass.MetaFields[this.Name];
					break;
				}
				metaClass = metaClass.BaseClass;
			}
		}

		private void AnalyseProperties()
		{
			// Persistence depends only on whether PersistentFieldAttribute is present.
			_isPersistent = _reflector.GetAttribute(typeof(PersistentFieldAttribute)) != null;
			// The property must carry ManagedFieldAttribute; the flags and the default value are
			// read from it without a null check.
			ManagedFieldAttribute attribute = (ManagedFieldAttribute) _reflector.GetAttribute(typeof(ManagedFieldAttribute));
			_isLookupField = attribute.LookupField;
			_isProxyField = attribute.ProxyField;
			_isManadatory = attribute.Mandatory;
			_defaultValue = attribute.Default;
		}

		private void AnalyseVisibilities()
		{
			foreach (Attribute attribute in _reflector.GetAttributes(typeof(VisibilityContextAttribute)))
			{
				VisibilityContextAttribute visibilityAttribute = (VisibilityContextAttribute) attribute;
				// Each VisibilityContextAttribute registers its context and position; a repeated
				// context name keeps the last position.
				this.AddContextVisibility(visibilityAttribute.ContextName, visibilityAttribute.Position);
			}
		}

		private void AnalyseRelationship()
		{
			RelationshipAttribute relationshipAttribute = (RelationshipAttribute) _reflector.GetAttribute(typeof(RelationshipAttribute));
			if (relationshipAttribute != null)
			{
				// When both flags are set, _relation and _reference are both filled, but
				// Relationship ends up as the reference. When both flags are false, all three
				// values stay null.
				if (relationshipAttribute.Relation)
				{
					BaseMetaRelation metaRelation = new BaseMetaRelation(this, relationshipAttribute);
					_relationship = metaRelation;
					_relation = metaRelation;
				}
				if (relationshipAttribute.Reference)
				{
					BaseMetaReference metaReference = new BaseMetaReference(this, relationshipAttribute);
					_relationship = metaReference;
					_reference = metaReference;
				}
			}
			else
			{
				if (this.BaseField != null)
				{
					// Without an attribute, the field inherits all three values from its base
					// field, which may be that field's NoRelationship.
					_relationship = this.BaseField.Relationship;
					_reference = this.BaseField.Reference;
					_relation = this.BaseField.Relation;
				}
				else
				{
					_relationship = new NoRelationship(this);
				}
			}
		}

		private void AnalyseValueSet()
		{
			ValueSetAttribute attribute = (ValueSetAttribute) _reflector.GetAttribute(typeof(ValueSetAttribute));
			if (attribute != null)
			{
				ClassReflector classReflector = (ClassReflector) this.MetaClass.Reflector;

				// The named member is tried first as a method and then as a property getter, each
				// looked up with IReadSet. If neither is found, construction fails.
				MethodReflector method = classReflector.GetMethod(attribute.MethodName, typeof(IReadSet));
				if (method != null)
				{
					_valueSetMethod = new ManagedMethod(this, method);
				}

				if (_valueSetMethod == null)
				{
					PropertyReflector property = classReflector.GetProperty(attribute.MethodName, typeof(IReadSet));
					if (property != null)
					{
						MethodInfo getter = property.Property.GetGetMethod(true);
						// A matching property with no getter cannot supply values, so it is
						// rejected with its own message.
						if (getter == null)
						{
							string msg = "Sepcified value set property '" + attribute.MethodName + "' was found for meta-field '" + this.Name + "' but has no getter method.";
							throw new MetaFieldException(msg, this);
						}
						_valueSetMethod = new ManagedMethod(this, getter);
					}
				}
				if (_valueSetMethod == null)
				{
					string msg = "Could not find value set method or property '" + attribute.MethodName + "' for meta-field '" + this.Name + "'.";
					throw new MetaFieldException(msg, this);
				}
			}
			else if (this.Type.IsEnum)
			{
				// Only when there is no ValueSetAttribute do enum fields get a value set built
				// from the enum type.
				_valueSet = new EnumValueSet(this.Application, this.Type);
			}
		}

		private void AnalyseValueRange()
		{
			ValueRangeAttribute attribute = (ValueRangeAttribute) _reflector.GetAttribute(typeof(ValueRangeAttribute));
			if (attribute != null)
			{
				_valueRange = new ValueRange();
				if (attribute.LowerBound != null)
				{
					// Bounds are converted to the field type; for example, 0.0 and 100.0 on an int
					// field become 0 and 100. A converted bound that is not IComparable is stored
					// as null through the "as" cast.
					object lower = Convert.ChangeType(attribute.LowerBound, this.Type);
					_valueRange.LowerBound = lower as IComparable;
				}

				if (attribute.UpperBound != null)
				{
					object upper = Convert.ChangeType(attribute.UpperBound, this.Type);
					_valueRange.UpperBound = upper as IComparable;
				}
			}
		}

		private void AnalyseTaggedsValues()
		{
			// Tagged values are added in the order the reflector returns their attributes.
			foreach (Attribute attribute in _reflector.GetAttributes(typeof(TaggedValueAttribute)))
			{
				TaggedValueAttribute taggedValueAttribute = (TaggedValueAttribute) attribute;
				_taggedValues.Add(taggedValueAttribute.Name, taggedValueAttribute.Value);
			}
		}

		#endregion
	}
}
