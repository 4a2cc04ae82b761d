using System;
using System.Diagnostics;
using Quavito.Eva.Core.Persistence;
using Quavito.Reflection;

namespace Quavito.Eva.Core {
	/// <summary>
	/// MetaClass for managing persistent classes.
	/// </summary>
	public class PersistentMetaClass : BaseMetaClass {
		
		/// <summary>
		/// Persistence-layer class this meta class wraps; every field, constraint, query and
		/// deletion is delegated to it.
		/// </summary>
		private readonly MetaClass _internalClass;
		/// <summary>Initializes a new instance of the PersistentMetaClass class.</summary>
		public PersistentMetaClass(Application application, ClassReflector reflector, MetaClass internalClass) : base(application, reflector, MetaClassType.Composite) {
			// The composite constructor takes the internal class from the caller instead of
			// looking it up by type, so it must not be null.
			if(internalClass == null) {
				throw new ArgumentNullException("internalClass");
			}
			_internalClass = internalClass;
			InitializeClass();
		}

		/// <summary>Initializes a new instance of the PersistentMetaClass class.</summary>
		public PersistentMetaClass(Application application, ClassReflector reflector) : base(application, reflector, MetaClassType.Independent) {
			// The independent constructor looks the internal class up by the managed type; a
			// missing entry is caught only by the debug assertion in InitializeClass.
			_internalClass = Application.Context.Classes[Type];
			InitializeClass();
		}

		#region initialization

		/// <summary>
		/// Runs from both constructors after _internalClass is set, because every step here reads
		/// it.
		/// </summary>
		private void InitializeClass() {

			// we need a strong connection between the classes in the core engine and EVA
			Debug.Assert(_internalClass != null, "no internal class");
			// Back-link so the persistence layer can find this meta class from its own class.
			_internalClass.EvaMetaClass = this;

			// listen to the events of the core engine (persistence) classes
			_internalClass.RolledBack += OnRolledBack;
			_internalClass.Refreshed += OnRefreshed;

			// Fields must exist before constraints, since InitializeConstraints resolves
			// constraint fields by name from MetaFields.
			InitializeFields();
			InitializeConstraints();
		}

		private void InitializeFields() {

			// loop trough all properties and create corresponding meta fields
			Type managedType = typeof(Attributes.ManagedFieldAttribute);
			Type persistentAttributeType = typeof(Quavito.Goma.Attributes.PersistentFieldAttribute);
			IMetaField newField;

			foreach(PropertyReflector prop in Reflector.GetPropertiesByAttribute(managedType)) {
				// Only persistent properties declared on this type map to internal fields;
				// inherited persistent properties fall through to the view, abstract or transient
				// branch.
				if(prop.HasAttriute(persistentAttributeType) && prop.Property.DeclaringType == Type) {
					Quavito.Goma.Attributes.ColumnAttribute attributeField = (Quavito.Goma.Attributes.ColumnAttribute)prop.GetAttribute(typeof(Quavito.Goma.Attributes.ColumnAttribute));
					MetaField persistentMetaField = _internalClass.Fields[prop.Property.Name];
					// A composite class skips its object id columns; every other persistent
					// property must have an internal field or initialization fails.
					if(MetaClassType.Composite != MetaClassType || attributeField.Oid == false) {
						if(persistentMetaField == null) {
							throw new InvalidOperationException("Could not load persistent meta-field '" + prop.Property.Name + "' from meta-class of type '" + Name + "'.");
						}
						newField = new PersistentMetaField(this, persistentMetaField, prop);
						if(newField.IsObjectId) {
							AddObjectIdField(newField);
						}
					}
				} else {
					Quavito.Eva.Attributes.ManagedFieldAttribute managedField = (Quavito.Eva.Attributes.ManagedFieldAttribute)prop.GetAttribute(managedType);
					if(managedField.ViewedField != null && managedField.ViewedField.Length > 0) {
						// The field constructors are expected to register themselves with this
						// class, so the created object is not kept here.
						new ViewMetaField(this, prop);
					} else if(prop.IsAbstract) {
						new AbstractMetaField(this, prop);
					} else {
						new TransientMetaField(this, prop);
					}
				}
			}
		}

		private void InitializeConstraints() {
			foreach(Persistence.MetaConstraint internalConstraint in _internalClass.Constraints) {
				IMetaConstraint constraint = CreateConstraint(internalConstraint);
				foreach(Persistence.MetaField internalField in internalConstraint.MetaFields) {
					// Throws or yields null if a constraint names a field that InitializeFields
					// did not create.
					constraint.MetaFields.Add(MetaFields[internalField.Name]);
				}
				MetaConstraints.Add(constraint);
			}
		}

		/// <summary>
		/// Only unique constraints are mapped; any other persistence constraint type stops
		/// initialization with an ArgumentException.
		/// </summary>
		private IMetaConstraint CreateConstraint(Persistence.MetaConstraint internalConstraint) {
			ConstraintType constraintType = ConstraintType.Undefined;

			switch(internalConstraint.ConstraintType) {
				case MetaConstraintTypes.Unique:
					constraintType = Eva.ConstraintType.Unique;
					break;
				default:
					throw new ArgumentException("The unknown Persistence.ConstraintType of name '" + internalConstraint.ConstraintType + "' must be mapped to Eva.", "internalConstraint");
			}

			return new MetaConstraint(this, constraintType, internalConstraint.Name);
		}

		#endregion

		/// <summary>Gets True, if the class is instanciated from a persistence service, otherwise False.</summary>
		public override bool IsPersistent {
			get {
				return true;
			}
		}

		/// <summary>Creates an instance of the class.</summary>
		/// <returns>A new instance.</returns>
		protected override object InternalCreateInstance() {
			return _internalClass.CreateObject();
		}

		/// <summary>Calls the initialization method of the class.</summary>
		public override void InitializeInstance(object instance, params object[] parameters) {

			// only create a new PersistentData, if a user object was created outside the
			// persistence mechanism
			IData persistentData = GetData(instance);
			if(persistentData == null) {
				// Objects created through the persistence layer already carry data from
				// InternalCreateInstance; only objects created elsewhere get fresh data with no
				// internal data.
				SetData(instance, new PersistentData(this, null));
			}

			base.InitializeInstance(instance, parameters);
		}

		/// <summary>Deletes the instance.</summary>
		public override void DeleteInstance(object instance) {

			// delete instance with default logical deletor
			DeleteInstance(instance, false);
		}

		/// <summary>Deletes the instance, either logical or right from the database.</summary>
		public override void DeleteInstance(object managedInstance, bool forced) {

			if(managedInstance == null) {
				throw new ArgumentNullException("instance");
			}

			// if object had been permanently removed, there is nothing left to do
			// we don't need to check the instance any further, because this will be done by
			// the InternalClass within the delete method call
			if(IsDeleted(managedInstance) == false) {

				PersistentData managedData = (PersistentData)GetData(managedInstance);

				// forced deletion deletes the instance from the database
				if(forced == true || DeleteInstancesLogical == false) {
					_internalClass.DeleteObject(managedInstance, false);
				// or we use the build in logical deletor
				} else {
					Persistence.Data pdata = _internalClass.GetData(managedInstance);
					// Logical deletion only marks the internal data; the object stays in the
					// database.
					LogicalDeletor.Mark(pdata);
					return;
				}
			}
		}

		/// <summary>Get whether instances of the class are logically deleted.</summary>
		public override bool DeleteInstancesLogical {
			get {
				return _internalClass.DeleteInstancesLogical;
			}
		}
		
		/// <summary>Deletes the instance.</summary>
		protected override void InternalDeleteInstance(object instance) {
			PersistentData data = (PersistentData)GetData(instance);
			// Unlike DeleteInstance, this always passes true to DeleteObject.
			_internalClass.DeleteObject(instance, true);
		}

		/// <summary>Creates an set instance.</summary>
		/// <returns>The instance of the set.</returns>
		public override IObjectSet CreateObjectSet(ObjectSetType setType) {
			IObjectSet newSet = null;
			switch(setType) {
				case ObjectSetType.Entire:
					// Entire yields a query set over the active instances; Query throws
					// NotSupportedException and unknown values ArgumentException.
					newSet = new QuerySet(this, CreateQuery());
					break;
				case ObjectSetType.Manual:
					newSet = new ObjectSet(this);
					break;
				case ObjectSetType.Query:
					throw new NotSupportedException("ObjectSetType not supported.");
				default:
					throw new ArgumentException("ObjectSetType not supported.", "setType");
			}
			return newSet;
		}

		/// <summary>Creates a new function query instance.</summary>
		/// <returns>The instance of the set.</returns>
		public override Persistence.FunctionQuery CreateFunctionQuery() {

			// create a internal instance
			return _internalClass.CreateFunctionQuery();
		}

		/// <summary>Creates a new query instance.</summary>
		/// <returns>The instance of the query.</returns>
		public override Persistence.Query CreateQuery() {
			// Defaults to active instances, so the query excludes whatever QueryStateType.Active
			// leaves out.
			return CreateQuery(QueryStateType.Active);
		}

		/// <summary>Creates a new query instance.</summary>
		/// <returns>The instance of the query.</returns>
		public override Persistence.Query CreateQuery(QueryStateType searchType) {

			// create a internal instance
			Persistence.Query internalInstance = _internalClass.CreateQuery(searchType);

			return internalInstance;
		}

		internal MetaClass InternalClass {
			get {
				return _internalClass;
			}
		}

		/// <summary>Creates an instance based on an internal persistence instance and binds the instance to the internal data.</summary>
		internal object InternalCreateInstance(object sender, Quavito.Eva.Core.Persistence.IData persistenceData) {

			// Passing true allows non-public constructors, so managed classes may hide their
			// constructors from callers.
			object newInstance = Activator.CreateInstance(Type, true);
			if(newInstance == null){
				throw new InvalidOperationException("Could not create instance of managed class.");
			}

			// set the persistence data
			PersistentData managedData = new PersistentData(this, persistenceData);
			// Binds the new managed object to existing persistence data instead of creating empty
			// data as InitializeInstance does.
			SetData(newInstance, managedData);

			return newInstance;
		}
		
		#region event
		private void OnExtractData(object sender, ExtractDataEventArgs e) {

			// get data
			PersistentData managedData = (PersistentData)GetData(e.Instance);

			// copy values
			e.Data = managedData.InternalData;
		}

		/// <summary>
		/// Rollback and refresh both change the stored values, so both report the instance as
		/// refreshed.
		/// </summary>
		private void OnRolledBack(object sender, Quavito.Eva.Core.Persistence.DataEventArgs e) {

			// refresh instance if we have a managed instance
			RaiseInstanceRefreshed(e.Data.Instance);
		}


		private void OnRefreshed(object sender, Quavito.Eva.Core.Persistence.DataEventArgs e) {

			// refresh instance if we have a managed instance
			RaiseInstanceRefreshed(e.Data.Instance);
		}			
		#endregion
		
	}
}
