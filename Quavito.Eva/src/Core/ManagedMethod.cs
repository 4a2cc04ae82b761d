using System;
using System.Reflection;
using Quavito.Eva.Attributes;
using Quavito.Reflection;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// A method of a meta class or meta field, invoked through reflection.
	/// </summary>
	public class ManagedMethod : IMethod
	{
		#region Constructors
		/// <summary>
		/// A method bound to a class gets its field later, by the name taken from its attribute.
		/// </summary>
		public ManagedMethod (IMetaClass metaClass, MethodInfo methodInfo) {
			if(metaClass==null)
				throw new ArgumentNullException("metaClass");
			if(methodInfo==null)
				throw new ArgumentNullException("methodInfo");

			_metaClass=metaClass;
			_metaField=null;
			_reflector=new MethodReflector(methodInfo);

			AnalyseAttribute ();
		}
		public ManagedMethod (IMetaField metaField, MethodInfo methodInfo) {
			if(metaField==null)
				throw new ArgumentNullException("metaField");
			if(methodInfo==null)
				throw new ArgumentNullException("methodInfo");

			_metaClass=metaField.MetaClass;
			_metaField=metaField;
			_reflector=new MethodReflector(methodInfo);
			AnalyseAttribute ();
		}
		public ManagedMethod (IMetaClass metaClass, MethodReflector reflector) {
			if(metaClass==null)
				throw new ArgumentNullException("metaClass");
			if(reflector==null)
				throw new ArgumentNullException("reflector");

			_metaClass=metaClass;
			_metaField=null;
			_reflector=reflector;

			AnalyseAttribute ();
		}
		public ManagedMethod (IMetaField metaField, MethodReflector reflector) {
			if(metaField==null)
				throw new ArgumentNullException("metaField");
			if(reflector==null)
				throw new ArgumentNullException("reflector");

			_metaClass=metaField.MetaClass;
			_metaField=metaField;
			_reflector=reflector;
			AnalyseAttribute ();
		}
		#endregion

		#region Private Utility Methods
		/// <summary>
		/// With no ManagedMethodAttribute the method counts as Custom and has no field name, so
		/// MetaField stays null for it.
		/// </summary>
		private void AnalyseAttribute () {

			//retrieve the MetaField attribute
			ManagedMethodAttribute mfa=(ManagedMethodAttribute) _reflector.GetAttribute (typeof (ManagedMethodAttribute));
			if(mfa!=null) {
				_metaFieldName=mfa.Property;
				_methodType=mfa.MethodType;
			} else {
				_methodType=MethodType.Custom;
			}
		}
		#endregion

		#region IApplicationBoundObject
		public Application Application {
			get { return _metaClass.Application; }
		}
		#endregion

		#region IMethod Members

		#region Public Read-Only Properties

		public IMetaClass MetaClass {
			get { return _metaClass; }
		}
		public IMetaField MetaField {
			get {

				// calculate custom method if necessary
				if(_metaField==null) {
					// Resolved lazily, because the class may not have its fields yet while methods
					// are being built. A name the class lacks leaves the field null.
					if(_metaFieldName!=null && MetaClass.MetaFields.Contains(_metaFieldName)) {
						_metaField=MetaClass.MetaFields[_metaFieldName];
					}
				}
				return _metaField;
			}
		}
		public MethodReflector Reflector {
			get { return _reflector; }
		}
		public MethodType MethodType {
			get { return _methodType; }
		}
		public string FullName {
			get { return _metaClass.FullName+"."+Name; }
		}
		public string Name {
			get { return _reflector.GetName();	}
		}
		public Type Type {
			get { return _reflector.Method.ReturnType; }
		}

		/// <summary>
		/// These read the lazy MetaField property, so a method named by its attribute counts as a
		/// field method once the class has that field.
		/// </summary>
		public bool IsClassMethod { get { return MetaField==null; } }
		public bool IsFieldMethod { get { return MetaField!=null; } }

		#endregion


		#region Implementation

		/// <summary>
		/// Invokes the method on specified instance using given parameters.
		/// </summary>
		public object Invoke (object instance, object[] parameters) {

			object returnValue=null;
			try {
				returnValue=_reflector.Method.Invoke (instance, parameters);
			} catch(TargetInvocationException targetInvocationException) {
				if(targetInvocationException.InnerException!=null) {
					// Rethrows the method's own exception instead of the reflection wrapper; its
					// stack trace is saved first, since a rethrow would replace it.
					ExceptionServices.SetInnerStackTrace (targetInvocationException);
					throw targetInvocationException.InnerException;
				} else {
					throw;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Invokes the method on specified instance using given parameter.
		/// </summary>
		public object Invoke (object instance, object parameter) {
			object[] parameters=new object[] {parameter};
			return Invoke (instance, parameters);
		}

		/// <summary>
		/// Invokes the method on specified instance without parameters.
		/// </summary>
		public object Invoke (object instance) {
			return Invoke (instance, new object[] {});
		}

		#endregion

		#region Type matching helpers

		/// <summary>
		/// Returns whether or not the method has the same signature as provided using given argument types.
		/// Argument types may contain null values, which will match any object type, expect for value types.
		/// Please note that argument types is not checked to contain null values to ensure proper functionality of method type detection.
		/// </summary>
		public bool MatchesParameterTypes (Type[] argumentTypes) {
			if(argumentTypes==null)
				throw new ArgumentNullException("argumentTypes");

			bool matches=false;
			ParameterInfo[] parameters=_reflector.Method.GetParameters ();
			if(parameters.Length==argumentTypes.Length) {
				matches=true;
				for(int i=0; i<parameters.Length; i++) {
					// compare parameter types
					Type paramType=parameters[i].ParameterType;
					Type testType=argumentTypes[i];
					// A null entry matches any reference parameter, but not a value type.
					if(testType==null) {
						matches=!paramType.IsValueType;
					} else {
						// A subtype argument matches a base-type parameter. The counts must match
						// exactly, so optional or params parameters are not allowed for.
						matches=paramType.IsAssignableFrom (testType);
					}
					if(matches==false)
						break;
				}
			}
			return matches;
		}

		/// <summary>
		/// Returns whether or not the method has the same signature as provided using given arguments.
		/// Arguments may contain null values, which will match any object type, expect for value types.
		/// </summary>
		public bool MatchesParameters (object[] arguments) {
			return MatchesParameterTypes (GetParameterTypes (arguments));
		}

		/// <summary>
		/// Returns an array of argument types for arguments specified in the array, to be used with MatchesParameterTypes.
		/// </summary>
		protected Type[] GetParameterTypes (object[] arguments) {
			if(arguments==null)
				throw new ArgumentNullException("arguments");

			Type[] types=new Type[arguments.Length];
			for(int i=0; i<arguments.Length; i++) {
				if(arguments[i]!=null) {
					// Null arguments leave a null type, which MatchesParameterTypes treats as a
					// wildcard.
					types[i]=arguments[i].GetType();
				}
			}
			return types;
		}

		#endregion
		#endregion

		#region Private Members
		private readonly MethodReflector _reflector;
		private IMetaClass _metaClass=null;
		private IMetaField _metaField=null;
		private string _metaFieldName=null;
		private MethodType _methodType=MethodType.Undefined;
		#endregion
	}
}
