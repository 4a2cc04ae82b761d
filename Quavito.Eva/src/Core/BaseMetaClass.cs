namespace Quavito.Eva.Core
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Collections;
	using Quavito.Reflection;
	using Quavito.Services.Commands;
	using Quavito.Eva.Attributes;
	using Quavito.Eva.Core.Navigation;
	using Quavito.Eva.Core.Persistence;
	using ChangeType = Quavito.Eva.ChangeType;

	/// <summary>
	/// Abstract base class for all meta classes. The subclasses create the fields and decide how
	/// instances are created, deleted and found.
	/// </summary>
	public abstract class BaseMetaClass : IMetaClass, ITaggedValueContainer, IApplicationBoundObject, IResourceOwner
	{
		#region BaseMetaClass member variables

		private static readonly Hashtable _dataFields = Hashtable.Synchronized(new Hashtable());

		private readonly Application _application;
		private readonly ClassReflector _reflector;
		private readonly MetaClassType _metaClassType;
		private readonly Type _type;
		private IMetaClass _baseClass = null;
		private IMetaClass[] _interfaces;
		private IMetaClassResources _resources;
		private IMetaConstraintCollection _metaConstraints = new MetaConstraintCollection();
		private MetaFieldCollection _metaFields;
		private MetaFieldCollection _objectIdFields;
		private MethodCollection _methods;
		private ClassValidatorCollection _validators;
		private IClassFormatter _formatter = null;
		private TaggedValueCollection _taggedValues;
		private ICommandCollection _commands = null;
		// instances whose initialization is running
		private Hashtable _initializing = Hashtable.Synchronized(new Hashtable());

		// event management
		private EventEmitType _eventEmitType = EventEmitType.ParentSetting;

		#endregion

		#region BaseMetaClass constructors

		/// <summary>
		/// Internal constructor: builds everything the fields need (base class, interfaces, methods)
		/// before the subclass creates them.
		/// </summary>
		protected BaseMetaClass(Application application, ClassReflector reflector, MetaClassType metaClassType)
		{
			if (application == null)
			{
				throw new ArgumentNullException("application");
			}
			if (reflector == null)
			{
				throw new ArgumentNullException("reflector");
			}
			_application = application;
			_reflector = reflector;
			_type = reflector.Class;
			_metaClassType = metaClassType;
			_taggedValues = new TaggedValueCollection(this);
			_resources = new MetaClassResources(this);
			_metaFields = new MetaFieldCollection(this);
			_objectIdFields = new MetaFieldCollection(this, true);
			_validators = new ClassValidatorCollection(this);
			AnalyseBaseClass();
			AnalyseMethods();
			AnalyseTaggedValues();
			_application.ValidatorFactory.Instantiate(this);
			_application.FormatterFactory.Instantiate(this);
		}

		#endregion

		#region BaseMetaClass IMetaClass Members

		public Application Application
		{
			get
			{
				return _application;
			}
		}

		public MetaClassType MetaClassType
		{
			get
			{
				return _metaClassType;
			}
		}

		IReflector IMetaClass.Reflector
		{
			get
			{
				return _reflector;
			}
		}

		public IMetaClass BaseClass
		{
			get
			{
				return _baseClass;
			}
		}

		public IMetaClass[] Interfaces
		{
			get
			{
				return _interfaces;
			}
		}

		public IMetaClassResources Resources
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
				return _metaConstraints;
			}
		}

		public IMetaFieldCollection MetaFields
		{
			get
			{
				return _metaFields;
			}
		}

		public IMetaFieldCollection ObjectIdFields
		{
			get
			{
				return _objectIdFields;
			}
		}

		public IMethodCollection Methods
		{
			get
			{
				return _methods;
			}
		}

		public IClassValidatorCollection Validators
		{
			get
			{
				return _validators;
			}
		}

		public IClassFormatter Formatter
		{
			get
			{
				return _formatter;
			}
			set
			{
				_formatter = value;
				RaiseChanged();
			}
		}

		public string FullName
		{
			get
			{
				return _type.FullName;
			}
		}

		public string Name
		{
			get
			{
				return _type.Name;
			}
		}

		public Type Type
		{
			get
			{
				return _type;
			}
		}

		public virtual bool IsPersistent
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsTransient
		{
			get
			{
				return !this.IsPersistent;
			}
		}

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
		/// ParentSetting defers to the application; only EmitEvents enables events regardless of it.
		/// </summary>
		public bool IsEmittingEvents
		{
			get
			{
				return this.EventEmitType == EventEmitType.EmitEvents || (this.EventEmitType == EventEmitType.ParentSetting && this.Application.IsEmittingEvents);
			}
		}

		public virtual bool DeleteInstancesLogical
		{
			get
			{
				return false;
			}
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

		#region IMetaClass queries and sets

		/// <summary>
		/// Only persistent classes can be queried.
		/// </summary>
		public virtual Query CreateQuery(QueryStateType searchType)
		{
			throw new NotSupportedException("Meta-class '" + this.Name + "' is not persistent and can not be queried.");
		}

		public virtual Query CreateQuery()
		{
			return CreateQuery(QueryStateType.Active);
		}

		public virtual FunctionQuery CreateFunctionQuery()
		{
			throw new NotSupportedException("Meta-class '" + this.Name + "' is not persistent and can not be queried.");
		}

		public abstract IObjectSet CreateObjectSet(ObjectSetType setType);

		/// <summary>
		/// A manual set, which every kind of class supports.
		/// </summary>
		public IObjectSet CreateObjectSet()
		{
			return CreateObjectSet(ObjectSetType.Manual);
		}

		public IndexSet CreateIndexSet()
		{
			return new IndexSet(this);
		}

		/// <summary>
		/// The named fields make up the key of the set, in the given order.
		/// </summary>
		public IndexSet CreateIndexSet(params string[] fieldNames)
		{
			IndexSet indexSet = new IndexSet(this);
			foreach (string fieldName in fieldNames)
			{
				indexSet.AddKeyProvider(this.MetaFields[fieldName]);
			}
			return indexSet;
		}

		public IFieldNavigator CreateNavigator(IMetaField metaField)
		{
			return new FieldNavigator(metaField);
		}

		public IFieldNavigator CreateNavigator(string fieldName)
		{
			return CreateNavigator(this.MetaFields[fieldName]);
		}

		public ClassComparer CreateComparer()
		{
			return new ClassComparer(this);
		}

		#endregion

		#region IMetaClass instance life cycle

		public object CreateInstance(params object[] parameters)
		{
			object instance = InternalCreateInstance();
			InitializeInstance(instance, parameters);
			return instance;
		}

		public object CreateInstance()
		{
			return CreateInstance(new object[0]);
		}

		/// <summary>
		/// The new instance is put into the container through its part reference before it is
		/// initialized, so its initialization can read the container.
		/// </summary>
		public object CreatePart(object container, params object[] parameters)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			IMetaField partField = null;
			for (IMetaClass metaClass = this; metaClass != null && partField == null; metaClass = metaClass.BaseClass)
			{
				foreach (IMetaField metaField in metaClass.MetaFields)
				{
					if (metaField.IsReference && metaField.Relationship.IsPart && metaField.Relationship.TargetType.IsInstanceOfType(container))
					{
						partField = metaField;
						break;
					}
				}
			}
			if (partField == null)
			{
				throw new ArgumentException("Meta-class '" + this.Name + "' has no part reference to a container of type '" + container.GetType().FullName + "'.", "container");
			}
			object instance = InternalCreateInstance();
			partField.SetValue(instance, container);
			InitializeInstance(instance, parameters);
			return instance;
		}

		public object CreatePart(object container)
		{
			return CreatePart(container, new object[0]);
		}

		public object CloneInstance(object managedInstance, bool deepCopy)
		{
			return CloneInstance(managedInstance, deepCopy, false, new IMetaField[0]);
		}

		public object CloneInstance(object managedInstance, bool deepCopy, bool copyUniques)
		{
			return CloneInstance(managedInstance, deepCopy, copyUniques, new IMetaField[0]);
		}

		public object CloneInstance(object managedInstance, bool deepCopy, IMetaField[] excludes)
		{
			return CloneInstance(managedInstance, deepCopy, false, excludes);
		}

		public object CloneInstance(object managedInstance, bool deepCopy, bool copyUniques, IMetaField[] excludes)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			object copy = CreateInstance();
			CopyInstance(managedInstance, copy, deepCopy, copyUniques, excludes);
			return copy;
		}

		public void CopyInstance(object original, object copy, bool deepCopy)
		{
			CopyInstance(original, copy, deepCopy, false, new IMetaField[0]);
		}

		public void CopyInstance(object original, object copy, bool deepCopy, bool copyUniques)
		{
			CopyInstance(original, copy, deepCopy, copyUniques, new IMetaField[0]);
		}

		public void CopyInstance(object original, object copy, bool deepCopy, IMetaField[] excludes)
		{
			CopyInstance(original, copy, deepCopy, false, excludes);
		}

		/// <summary>
		/// Copies the writable values of this class and its base classes. Object ids, view and proxy
		/// fields are never copied, unique values only on request, and a part reference the copy
		/// already has is kept. Relations are copied only for a deep copy, with each element cloned.
		/// </summary>
		public void CopyInstance(object original, object copy, bool deepCopy, bool copyUniques, IMetaField[] excludes)
		{
			if (original == null)
			{
				throw new ArgumentNullException("original");
			}
			if (copy == null)
			{
				throw new ArgumentNullException("copy");
			}
			ArrayList excluded = new ArrayList(excludes != null ? excludes : new IMetaField[0]);
			for (IMetaClass metaClass = this; metaClass != null; metaClass = metaClass.BaseClass)
			{
				foreach (IMetaField metaField in metaClass.MetaFields)
				{
					if (excluded.Contains(metaField) || metaField.IsObjectId || metaField.IsViewField || metaField.IsProxyField || (metaField.IsUnique && !copyUniques))
					{
						continue;
					}
					if (metaField.IsRelation)
					{
						if (deepCopy)
						{
							foreach (object element in new ArrayList((ICollection) metaField.GetValue(original)))
							{
								IMetaClass elementClass = metaField.Relationship.TargetClass;
								metaField.Relation.AddValue(copy, elementClass.CloneInstance(element, true, copyUniques));
							}
						}
					}
					else if (metaField.IsWritable)
					{
						if (metaField.IsReference && metaField.Relationship.IsPart && metaField.GetValue(copy) != null)
						{
							continue;
						}
						metaField.SetValue(copy, metaField.GetValue(original));
					}
				}
			}
		}

		public void InitializeInstance(object managedInstance)
		{
			InitializeInstance(managedInstance, new object[0]);
		}

		/// <summary>
		/// Sets the default values, runs the create-time initializers and the Initialize method
		/// whose parameters match, then raises InstanceCreated. While this runs the instance counts
		/// as initializing and raises no field events.
		/// </summary>
		public virtual void InitializeInstance(object managedInstance, params object[] parameters)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			if (parameters == null)
			{
				parameters = new object[0];
			}
			_initializing[managedInstance] = managedInstance;
			try
			{
				BaseData data = GetData(managedInstance) as BaseData;
				if (data != null)
				{
					data.InitializeData();
				}
				foreach (IMetaField metaField in this.MetaFields)
				{
					IInitializer initializer = metaField.Initializer;
					if (initializer != null && initializer.InitializerType == InitializerType.Create)
					{
						metaField.SetValue(managedInstance, initializer.GetValue(managedInstance));
					}
				}
				IMethodCollection methods = this.Methods.GetMethodsByParameters(parameters, MethodType.Initialize);
				if (methods.Count > 0)
				{
					methods[0].Invoke(managedInstance, parameters);
				}
				else if (parameters.Length > 0)
				{
					throw new ArgumentException("Meta-class '" + this.Name + "' has no initialize method matching the parameters.", "parameters");
				}
			}
			finally
			{
				_initializing.Remove(managedInstance);
			}
			RaiseInstanceCreated(managedInstance);
		}

		public virtual void DeleteInstance(object managedInstance)
		{
			DeleteInstance(managedInstance, false);
		}

		/// <summary>
		/// Deletes an instance that is not yet deleted, raising InstanceDeleting and InstanceDeleted
		/// around it.
		/// </summary>
		public virtual void DeleteInstance(object managedInstance, bool forced)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			if (!IsDeleted(managedInstance))
			{
				RaiseInstanceDeleting(managedInstance, false);
				InternalDeleteInstance(managedInstance);
				RaiseInstanceDeleted(managedInstance, false);
			}
		}

		#endregion

		#region IMetaClass instance state and validation

		public bool IsValid(object managedInstance)
		{
			IData data = GetData(managedInstance);
			return data != null && data.IsValid && !data.IsDeleted;
		}

		public bool IsInitializing(object managedInstance)
		{
			return managedInstance != null && _initializing.ContainsKey(managedInstance);
		}

		public bool IsDeleted(object managedInstance)
		{
			IData data = GetData(managedInstance);
			return data != null && data.IsDeleted;
		}

		public bool IsModified(object managedInstance)
		{
			IData data = GetData(managedInstance);
			return data != null && data.IsModified();
		}

		/// <summary>
		/// Runs the change and commit validators of every field, then those of the class.
		/// </summary>
		public bool ValidateInstance(object managedInstance, bool throwException)
		{
			try
			{
				for (IMetaClass metaClass = this; metaClass != null; metaClass = metaClass.BaseClass)
				{
					foreach (IMetaField metaField in metaClass.MetaFields)
					{
						Validate(metaField.Validators.GetValidatorsByType(ValidatorType.Change), managedInstance);
						Validate(metaField.Validators.GetValidatorsByType(ValidatorType.Commit), managedInstance);
					}
				}
				Validate(this.Validators.GetValidatorsByType(ValidatorType.Change), managedInstance);
				Validate(this.Validators.GetValidatorsByType(ValidatorType.Commit), managedInstance);
			}
			catch (System.Exception)
			{
				if (throwException)
				{
					throw;
				}
				return false;
			}
			return true;
		}

		public void ValidateInstance(object managedInstance)
		{
			ValidateInstance(managedInstance, true);
		}

		/// <summary>
		/// Runs the change validators of the changed field, then those of the class.
		/// </summary>
		public bool ValidateInstanceChange(object managedInstance, IMetaField changedField, bool throwException)
		{
			try
			{
				if (changedField != null)
				{
					Validate(changedField.Validators.GetValidatorsByType(ValidatorType.Change), managedInstance);
				}
				Validate(this.Validators.GetValidatorsByType(ValidatorType.Change), managedInstance);
			}
			catch (System.Exception)
			{
				if (throwException)
				{
					throw;
				}
				return false;
			}
			return true;
		}

		public void ValidateInstanceChange(object managedInstance, IMetaField changedField)
		{
			ValidateInstanceChange(managedInstance, changedField, true);
		}

		/// <summary>
		/// Runs at commit for every created and changed instance: the OnCommit methods of this class
		/// and its base classes (an inherited method once), then the commit validators of the fields
		/// and of the class. A failure is thrown on to the commit, which then rolls back.
		/// </summary>
		internal void CommitInstance(object managedInstance)
		{
			ArrayList invoked = new ArrayList();
			for (IMetaClass metaClass = this; metaClass != null; metaClass = metaClass.BaseClass)
			{
				foreach (IMethod method in metaClass.Methods.GetMethodsByType(MethodType.OnCommit))
				{
					RuntimeMethodHandle handle = method.Reflector.Method.GetBaseDefinition().MethodHandle;
					if (!invoked.Contains(handle))
					{
						invoked.Add(handle);
						method.Invoke(managedInstance);
					}
				}
			}
			for (IMetaClass metaClass = this; metaClass != null; metaClass = metaClass.BaseClass)
			{
				foreach (IMetaField metaField in metaClass.MetaFields)
				{
					Validate(metaField.Validators.GetValidatorsByType(ValidatorType.Commit), managedInstance);
				}
			}
			Validate(this.Validators.GetValidatorsByType(ValidatorType.Commit), managedInstance);
		}

		private static void Validate(IFieldValidator[] validators, object managedInstance)
		{
			foreach (IFieldValidator validator in validators)
			{
				validator.Validate(managedInstance);
			}
		}

		private static void Validate(IClassValidator[] validators, object managedInstance)
		{
			foreach (IClassValidator validator in validators)
			{
				validator.Validate(managedInstance);
			}
		}

		/// <summary>
		/// A valid instance can change unless the class's CanChange method says no.
		/// </summary>
		public bool CanChange(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			return IsValid(managedInstance) && InvokeCanMethod(MethodType.CanChange, managedInstance);
		}

		/// <summary>
		/// A valid instance can be deleted unless the class's CanDelete method says no.
		/// </summary>
		public bool CanDelete(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			return IsValid(managedInstance) && InvokeCanMethod(MethodType.CanDelete, managedInstance);
		}

		/// <summary>
		/// Instances of a concrete class can be deleted; each one is asked by CanDelete(object).
		/// </summary>
		public bool CanDelete()
		{
			return !_type.IsAbstract && !_type.IsInterface;
		}

		/// <summary>
		/// The mandatory fields are filled and the validators pass.
		/// </summary>
		public bool CanCommit(object managedInstance)
		{
			IData data = GetData(managedInstance);
			return data != null && data.CanCommit() && ValidateInstance(managedInstance, false);
		}

		/// <summary>
		/// The class method of the given type without parameters decides; without one the answer is
		/// true.
		/// </summary>
		private bool InvokeCanMethod(MethodType methodType, object managedInstance)
		{
			foreach (IMethod method in this.Methods.GetMethodsByParameters(new object[0], methodType))
			{
				if (method.MetaField == null)
				{
					return (bool) method.Invoke(managedInstance);
				}
			}
			return true;
		}

		/// <summary>
		/// The defined commands plus those the instance provides itself.
		/// </summary>
		public ICommandCollection GetCommands(object managedInstance)
		{
			ICommandCollection commands = new CommandCollection();
			if (managedInstance != null)
			{
				if (_commands != null && _commands.Count > 0)
				{
					commands.AddRange(_commands);
				}
				ICommandProvider provider = managedInstance as ICommandProvider;
				if (provider != null)
				{
					ICommandCollection providedCommands = provider.GetCommands(new CommandRequest(this));
					if (providedCommands != null)
					{
						commands.AddRange(providedCommands);
					}
				}
			}
			return commands;
		}

		public object[] GetObjectId(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			object[] objectId = new object[_objectIdFields.Count];
			for (int i = 0; i < objectId.Length; i++)
			{
				objectId[i] = _objectIdFields[i].GetValue(managedInstance);
			}
			return objectId;
		}

		/// <summary>
		/// The data object kept in the instance's field marked with DataFieldAttribute.
		/// </summary>
		public IData GetData(object managedInstance)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			return (IData) GetDataField(managedInstance.GetType()).GetValue(managedInstance);
		}

		public void SetData(object managedInstance, IData data)
		{
			if (managedInstance == null)
			{
				throw new ArgumentNullException("managedInstance");
			}
			GetDataField(managedInstance.GetType()).SetValue(managedInstance, data);
		}

		#endregion

		#region IMetaClass IResourceOwner Members

		public string GetResourceString(string name)
		{
			return this.Application.ResourceContext.GetResourceString(name, new object[] { });
		}

		public Icon GetResourceIcon(string name)
		{
			return this.Application.ResourceContext.GetResourceIcon(name);
		}

		#endregion

		#region IMetaClass framework events

		public event InstanceChangingEventHandler InstanceChanging;
		public event InstanceEventHandler InstanceRefreshing;
		public event InstanceEventHandler InstanceDeleting;
		public event InstanceEventHandler InstanceCreated;
		public event InstanceChangedEventHandler InstanceChanged;
		public event InstanceEventHandler InstanceRefreshed;
		public event InstanceEventHandler InstanceDeleted;
		public event EventHandler Changed;

		public void RaiseInstanceChanged(object managedInstance)
		{
			RaiseInstanceChanged(managedInstance, new InstanceChangedEventArgs(this, managedInstance, ChangeType.Reset, null));
		}

		public void RaiseInstanceChanged(object managedInstance, IMetaField field)
		{
			RaiseInstanceChanged(managedInstance, field, ChangeType.Reset, null);
		}

		/// <summary>
		/// A change made while the instance initializes raises nothing; any other change is validated
		/// first.
		/// </summary>
		public void RaiseInstanceChanged(object managedInstance, IMetaField field, ChangeType changeType, object value)
		{
			if (!IsInitializing(managedInstance))
			{
				ValidateInstanceChange(managedInstance, field, true);
				RaiseInstanceChanged(managedInstance, new InstanceChangedEventArgs(field, managedInstance, changeType, value));
			}
		}

		private void RaiseInstanceChanged(object managedInstance, InstanceChangedEventArgs args)
		{
			if (!IsInitializing(managedInstance) && this.IsEmittingEvents && InstanceChanged != null)
			{
				InstanceChanged(this, args);
			}
			BaseMetaClass baseClass = _baseClass as BaseMetaClass;
			if (baseClass != null)
			{
				baseClass.RaiseInstanceChanged(managedInstance, args);
			}
		}

		public void RaiseInstanceChanging(object instance, IMetaField field, object currentValue, object newValue)
		{
			if (!IsInitializing(instance) && this.IsEmittingEvents && InstanceChanging != null)
			{
				InstanceChanging(this, new InstanceChangingEventArgs(field, instance, currentValue, newValue));
			}
			if (_baseClass != null)
			{
				_baseClass.RaiseInstanceChanging(instance, field, currentValue, newValue);
			}
		}

		protected void RaiseInstanceCreated(object managedInstance)
		{
			RaiseInstanceEvent(InstanceCreated, new InstanceEventArgs(this, managedInstance));
			BaseMetaClass baseClass = _baseClass as BaseMetaClass;
			if (baseClass != null)
			{
				baseClass.RaiseInstanceCreated(managedInstance);
			}
		}

		/// <summary>
		/// Called when the stored values of an instance were read again or rolled back.
		/// </summary>
		protected internal void RaiseInstanceRefreshed(object managedInstance)
		{
			RaiseInstanceEvent(InstanceRefreshed, new InstanceEventArgs(this, managedInstance));
			BaseMetaClass baseClass = _baseClass as BaseMetaClass;
			if (baseClass != null)
			{
				baseClass.RaiseInstanceRefreshed(managedInstance);
			}
		}

		/// <summary>
		/// Called before an instance is deleted, logically or for good; its data is told too.
		/// </summary>
		protected internal void RaiseInstanceDeleting(object managedInstance, bool deleteLogical)
		{
			RaiseInstanceEvent(InstanceDeleting, new InstanceDeletedEventArgs(this, managedInstance, deleteLogical));
			BaseData data = GetData(managedInstance) as BaseData;
			if (data != null)
			{
				data.RaiseDeleting();
			}
		}

		/// <summary>
		/// Called after an instance was deleted, logically or for good; its data is told too.
		/// </summary>
		protected internal void RaiseInstanceDeleted(object managedInstance, bool deleteLogical)
		{
			RaiseInstanceEvent(InstanceDeleted, new InstanceDeletedEventArgs(this, managedInstance, deleteLogical));
			BaseData data = GetData(managedInstance) as BaseData;
			if (data != null)
			{
				data.RaiseDeleted();
			}
		}

		private void RaiseInstanceEvent(InstanceEventHandler handler, InstanceEventArgs args)
		{
			if (handler != null && this.IsEmittingEvents)
			{
				handler(this, args);
			}
		}

		/// <summary>
		/// Raises the changed event to indicate that a setting has changed.
		/// </summary>
		protected void RaiseChanged()
		{
			if (this.Changed != null)
			{
				this.Changed(this, new EventArgs());
			}
		}

		#endregion

		#endregion

		#region BaseMetaClass member methods

		protected ClassReflector Reflector
		{
			get
			{
				return _reflector;
			}
		}

		/// <summary>
		/// Adds a field to the object id, in the order the fields are created.
		/// </summary>
		protected void AddObjectIdField(IMetaField metaField)
		{
			_objectIdFields.IsReadOnly = false;
			_objectIdFields.Add(metaField);
			_objectIdFields.IsReadOnly = true;
		}

		protected abstract object InternalCreateInstance();

		protected abstract void InternalDeleteInstance(object managedInstance);

		/// <summary>
		/// The field marked with DataFieldAttribute in the type or one of its base types; the result
		/// is kept per type.
		/// </summary>
		public static FieldInfo GetDataField(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			FieldInfo dataField = (FieldInfo) _dataFields[type];
			for (Type current = type; dataField == null && current != null; current = current.BaseType)
			{
				foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(Quavito.Goma.Attributes.DataFieldAttribute), false))
					{
						dataField = field;
						_dataFields[type] = field;
						break;
					}
				}
			}
			if (dataField == null)
			{
				throw new ArgumentException("Type '" + type.FullName + "' has no field marked with DataFieldAttribute.", "type");
			}
			return dataField;
		}

		/// <summary>
		/// The base class and the interfaces count only if they are managed classes themselves.
		/// </summary>
		private void AnalyseBaseClass()
		{
			Type baseType = _type.BaseType;
			if (baseType != null && IsManaged(baseType))
			{
				_baseClass = _application.GetMetaClass(baseType);
			}
			ArrayList interfaces = new ArrayList();
			foreach (Type interfaceType in _type.GetInterfaces())
			{
				if (IsManaged(interfaceType))
				{
					interfaces.Add(_application.GetMetaClass(interfaceType));
				}
			}
			_interfaces = (IMetaClass[]) interfaces.ToArray(typeof(IMetaClass));
		}

		private static bool IsManaged(Type type)
		{
			return new ClassReflector(type).GetAttribute(typeof(ManagedClassAttribute)) != null;
		}

		private void AnalyseMethods()
		{
			_methods = new MethodCollection(this);
			foreach (MethodReflector method in _reflector.GetMethodsByAttribute(typeof(ManagedMethodAttribute)))
			{
				_methods.Add(new ManagedMethod(this, method));
			}
		}

		private void AnalyseTaggedValues()
		{
			foreach (Attribute attribute in _reflector.GetAttributes(typeof(TaggedValueAttribute)))
			{
				TaggedValueAttribute taggedValueAttribute = (TaggedValueAttribute) attribute;
				_taggedValues.Add(taggedValueAttribute.Name, taggedValueAttribute.Value);
			}
		}

		#endregion
	}
}
