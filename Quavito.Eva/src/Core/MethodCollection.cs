/*
 * Keeps an ordered list of methods that belongs to either a meta class or one of its meta fields.
 * The query methods scan the list in order and copy the matches into a new collection, so this
 * collection is never changed by them and filters can be chained. Results are bound to the same
 * meta class, except GetMethodsByMetaField, which binds its result to the given field. Add and
 * Remove change the underlying ArrayList directly.
 */
using System;
using System.Collections;
using System.Drawing.Design;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// A collection of methods of a meta class or meta field.
	/// </summary>
	public class MethodCollection : IMethodCollection
	{
		#region Constructors
		protected internal MethodCollection(IMetaClass metaClass) {
			if(metaClass==null)
				throw new ArgumentNullException("metaClass");
			_metaClass=metaClass;
			_metaField=null;
		}
		/// <summary>
		/// The owning class is taken from the field, so MetaClass and Application are still
		/// available for a field-bound collection.
		/// </summary>
		protected internal MethodCollection(IMetaField metaField) {
			if(metaField==null)
				throw new ArgumentNullException("metaField");
			_metaClass=metaField.MetaClass;
			_metaField=metaField;
		}
		#endregion

		#region IApplicationBoundObject
		public Application Application {
			get { return _metaClass.Application; }
		}
		#endregion

		#region Public Read-Only Properties
		public IMetaClass MetaClass {
			get { return _metaClass; }
		}
		public IMetaField MetaField {
			get { return _metaField; }
		}
		/// <summary>
		/// Provides indexed access to this collection.
		/// </summary>
		public IMethod this[int index] {
			get { return (IMethod) _methods[index]; }
		}
		/// <summary>
		/// Returns the number of methods in this collection.
		/// </summary>
		public int Count {
			get { return _methods.Count; }
		}
		#endregion

		#region IMethodCollection Members

		#region Type Matching
		/// <summary>
		/// A method must pass both the signature test and the method-type test. For ManagedMethod,
		/// a null entry in parameterTypes matches any reference-type parameter, so {null} matches a
		/// method taking one string but not one taking an int.
		/// </summary>
		public IMethodCollection GetMethodsByParameterTypes (Type[] parameterTypes, MethodType methodType) {
			if(parameterTypes==null)
				throw new ArgumentNullException("parameterTypes");
			if(methodType==MethodType.Undefined)
				throw new ArgumentException("Undefined method types are not supported.","methodType");
			// The result is bound to the meta class only, so its MetaField is null even when this
			// collection belongs to a field.
			MethodCollection collection=new MethodCollection (_metaClass);
			for(int i=0; i<Count; i++) {
				IMethod testMethod=this[i];
				if(testMethod.MatchesParameterTypes (parameterTypes)&&testMethod.MethodType==methodType) {
					collection.Add (testMethod);
				}
			}
			return collection;
		}
		/// <summary>
		/// Each argument is matched by its runtime type, and null arguments behave like null types
		/// in the variant above.
		/// </summary>
		public IMethodCollection GetMethodsByParameters (object[] parameters, MethodType methodType) {
			if(parameters==null)
				throw new ArgumentNullException("parameter");
			if(methodType==MethodType.Undefined)
				throw new ArgumentException("Undefined method types are not supported.","methodType");
			MethodCollection collection=new MethodCollection (_metaClass);
			for(int i=0; i<Count; i++) {
				IMethod testMethod=this[i];
				if(testMethod.MatchesParameters (parameters)&&testMethod.MethodType==methodType) {
					collection.Add (testMethod);
				}
			}
			return collection;
		}
		public IMethodCollection GetMethodsByParameterTypes (Type[] parameterTypes) {
			if(parameterTypes==null)
				throw new ArgumentNullException("parameterTypes");
			MethodCollection collection=new MethodCollection (_metaClass);
			for(int i=0; i<Count; i++) {
				IMethod testMethod=this[i];
				if(testMethod.MatchesParameterTypes (parameterTypes)) {
					collection.Add (testMethod);
				}
			}
			return collection;
		}
		public IMethodCollection GetMethodsByParameters (object[] parameters) {
			if(parameters==null)
				throw new ArgumentNullException("parameter");
			MethodCollection collection=new MethodCollection (_metaClass);
			for(int i=0; i<Count; i++) {
				IMethod testMethod=this[i];
				if(testMethod.MatchesParameters (parameters)) {
					collection.Add (testMethod);
				}
			}
			return collection;
		}
		/// <summary>
		/// Compares by reference, and for ManagedMethod this reads the lazily resolved MetaField,
		/// so methods tied to the field only through their attribute are included as well.
		/// </summary>
		public IMethodCollection GetMethodsByMetaField (IMetaField metaField) {
			if(metaField==null)
				throw new ArgumentNullException ("metaField");
			MethodCollection collection=new MethodCollection (metaField);
			for(int i=0; i<Count; i++) {
				IMethod testMethod=this[i];
				if(testMethod.MetaField==metaField) {
					collection.Add (testMethod);
				}
			}
			return collection;
		}
		public IMethodCollection GetMethodsByType (MethodType methodType) {
			if(methodType==MethodType.Undefined)
				throw new ArgumentException("Undefined method types are not supported.","methodType");
			MethodCollection collection=new MethodCollection (_metaClass);
			for(int i=0; i<Count; i++) {
				IMethod testMethod=this[i];
				if(testMethod.MethodType==methodType) {
					collection.Add (testMethod);
				}
			}
			return collection;
		}
		/// <summary>
		/// Returns the first match in insertion order, or null when no method has that type.
		/// </summary>
		public IMethod GetMethodByType (MethodType methodType) {
			if(methodType==MethodType.Undefined)
				throw new ArgumentException("Undefined method types are not supported.","methodType");
			IMethod method=null;
			for(int i=0; i<Count; i++) {
				IMethod testMethod=this[i];
				if(testMethod.MethodType==methodType) {
					method=testMethod;
					break;
				}
			}
			return method;
		}
		#endregion

		#region Modifiers
		/// <summary>
		/// Duplicates are not checked, so the same method can be added more than once.
		/// </summary>
		public void Add (IMethod method) {
			if(method==null)
				throw new ArgumentNullException("method");
			_methods.Add (method);
		}
		public void Remove (IMethod method) {
			if(method==null)
				throw new ArgumentNullException("method");
			// ArrayList.Remove drops only the first occurrence and does nothing if the method is
			// absent.
			_methods.Remove (method);
		}
		#endregion

		#endregion

		#region IEnumerable Members
		/// <summary>
		/// Enumerates the live list, so adding or removing methods during enumeration throws.
		/// </summary>
		public IEnumerator GetEnumerator () {
			return _methods.GetEnumerator ();
		}
		#endregion

		#region Private Members
		private readonly IMetaClass _metaClass;
		private readonly IMetaField _metaField;
		private readonly ArrayList _methods=new ArrayList();
		#endregion
	}
}
