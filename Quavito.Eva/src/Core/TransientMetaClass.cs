using System;
using Quavito.Collections;
using Quavito.Reflection;

namespace Quavito.Eva.Core {
	
	/// <summary>
	/// MetaClass for managing transient classes.
	/// </summary>
	internal class TransientMetaClass : BaseMetaClass {
		
		/// <summary>Initializes a new instance of the TransientMetaClass class.</summary>
		public TransientMetaClass(Application application, ClassReflector reflector) : base(application, reflector, MetaClassType.Independent) {

			// loop trough all properties and create corresponding meta fields
			Type managedType = typeof(Attributes.ManagedFieldAttribute);
			// A persistent field on a transient class has nowhere to be stored, so construction
			// throws.
			Type persitentType = typeof(Quavito.Goma.Attributes.PersistentFieldAttribute);
			foreach(PropertyReflector prop in this.Reflector.GetPropertiesByAttribute(managedType)) {
				// Inherited properties are skipped; each class creates meta fields only for
				// properties it declares itself.
				if(prop.Property.DeclaringType == this.Type) {
					if(prop.HasAttriute(persitentType)) {
						throw new InvalidOperationException("Persistent fields are not allowed in transient classes.");
					}
					Attributes.ManagedFieldAttribute managedField = ((Attributes.ManagedFieldAttribute)prop.GetAttribute(managedType));
					if(managedField.ViewedField != null && managedField.ViewedField.Length > 0) {
						new ViewMetaField(this, prop);
					} else if(prop.IsAbstract == true) {
						new AbstractMetaField(this, prop);
					} else {
						new TransientMetaField(this, prop);
					}
				}
			}
		}

		/// <summary>Gets True, if the class is a transient class, otherwise False.</summary>
		public override bool IsTransient {
			get {
				return true;
			}
		}

		/// <summary>Deletes the instance.</summary>
		protected override void InternalDeleteInstance(object instance) {
			TransientData data = (TransientData)GetData(instance);
			// The flag is set before RaiseDeleted, so handlers already see IsDeleted as true.
			data.InternalSetDeleted();
			data.RaiseDeleted();
		}

		/// <summary>Creates an instance of the class.</summary>
		/// <returns>A new instance.</returns>
		protected override object InternalCreateInstance() {
			// Non-public constructors are allowed here too.
			object newInstance = Activator.CreateInstance(Type, true);
			if(newInstance == null){
				throw new InvalidOperationException("Could not create instance of managed class.");
			}
			// Data is attached at creation, so InitializeInstance later finds it and keeps it.
			SetData(newInstance, new TransientData(this, newInstance));
			return newInstance;
		}

		/// <summary>Creates an set instance.</summary>
		/// <returns>The instance of the set.</returns>
		public override IObjectSet CreateObjectSet(ObjectSetType setType) {
			IObjectSet newSet = null;
			switch(setType) {
				case ObjectSetType.Entire:
					// Transient instances are not stored anywhere, so there is no entire set to
					// query; only manual sets work.
					throw new NotSupportedException("ObjectSetType not supported.");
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

		/// <summary>Calls the initialization method of the class.</summary>
		public override void InitializeInstance(object instance, params object[] parameters) {
			
			// only create a new TransientData, if a user object was created outside the
			// persistence mechanism
			IData transientData = GetData(instance);
			if(transientData == null) {
				SetData(instance, new TransientData(this, instance));
			}

			base.InitializeInstance(instance, parameters);
		}
		
	}
}
