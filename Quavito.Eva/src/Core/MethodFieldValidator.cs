/*
 * Checks a field by calling a parameterless method, picked by name, on the instance that owns the
 * field. Method must be set before Validate, which invokes the stored MethodInfo directly. A
 * bool-returning method fails the check by returning false. Any other method fails only by
 * throwing. A failed bool check raises a ValidateException tied to this field.
 */
using System;
using System.Reflection;
using Quavito.Reflection;

namespace Quavito.Eva.Core {
	/// <summary>
	/// Validator, which calls a verification method.
	/// </summary>
	public class MethodFieldValidator : FieldValidator {

		private bool _boolEvaluation = false;
        public string Method 
        {
            get
            {
                if(_method != null)
                {
                    return _method.Name;
                }
                return string.Empty;
            }
            set
            {
                Quavito.Reflection.ClassReflector reflClass;
                reflClass = new ClassReflector(MetaField.MetaClass.Type);
                // The method may be declared on a base class of the field's class, not only on the
                // class itself.
                reflClass.SearchInBaseClasses = true;
                MethodReflector method = reflClass.GetMethod(value);
                if(method == null)
                {
                    // If the plain lookup by name finds nothing, a second lookup asks for a method
                    // of that name that returns bool and takes no parameters.
                    method = reflClass.GetMethod(value, typeof(bool), Type.EmptyTypes);
                }
                if(method == null)
                {
                    throw new CoreException("Could not find proper validation method.");
                }
                if(method.Method.ReturnType == typeof(bool))
                {
                    _boolEvaluation = true;
                }
                _method = method.Method;
            }
        } 
		private MethodInfo _method = null;

		/// <summary>Initializes a new instance of the MethodFieldValidator class.</summary>
		public MethodFieldValidator(CreationContext context) : base(context) {
		}

		#region IValidator Members

		/// <summary>Validates an instance.</summary>
		public override void Validate(object instance) {
   			object[] parameters = new object[0];
			try
			{

				if(_boolEvaluation)
				{
					if( (bool)_method.Invoke(instance, parameters) != true)
					{
						throw new ValidateException("@MethodFieldValidator", MetaField);
					}
				}
				else
				{
					_method.Invoke(instance, parameters);
				}
			}
			catch(TargetInvocationException invocationEx)
			{
				// Rethrowing the inner exception lets callers catch the validation method's own
				// exception instead of the reflection wrapper.
				if(invocationEx.InnerException != null)
				{
					ExceptionServices.SetInnerStackTrace(invocationEx);
					throw invocationEx.InnerException;
				}
				throw;
			}
		}

		#endregion
		
	}
}
