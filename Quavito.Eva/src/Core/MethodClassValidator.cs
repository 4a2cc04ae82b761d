/*
 * Checks an instance of its meta class by calling a parameterless method on it, picked by name
 * through Method. Method must be set before Validate, which invokes the stored MethodInfo
 * directly. A bool-returning method fails the check by returning false. Any other method fails
 * only by throwing.
 */
using System;
using System.Reflection;
using Quavito.Reflection;

namespace Quavito.Eva.Core {
	
	/// <summary>
	/// Validator, which calls a verification method.
	/// </summary>
	public class MethodClassValidator : ClassValidator {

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
                reflClass = new ClassReflector(MetaClass.Type);
                MethodReflector method = reflClass.GetMethod(value);
                if(method == null)
                {
                    throw new CoreException("Could not find proper validation method.");
                }
                // The return type decides how Validate judges the call: bool CheckTotals() fails
                // on false, while void CheckTotals() passes unless it throws.
                if(method.Method.ReturnType == typeof(bool))
                {
                    _boolEvaluation = true;
                }
                _method = method.Method;
            }
        } 
		private MethodInfo _method = null;

		/// <summary>Initializes a new instance of the MethodClassValidator class.</summary>
		public MethodClassValidator(CreationContext context) : base(context) {
		}

		#region IClassValidator Members

		/// <summary>Validates an instance.</summary>
		public override void Validate(object instance) {
   			object[] parameters = new object[0];
			try
			{

				if(_boolEvaluation)
				{
					if( (bool)_method.Invoke(instance, parameters) != true)
					{
                        throw new ValidateException(this.Application.ResolveSystemResourceString("@MethodClassValidator"));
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
				// exception, such as a ValidateException, instead of the reflection wrapper.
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
