/*
 * Supplies initial values for meta-fields. The abstract base holds the creation context, exposes
 * its application and requesting meta-field, and carries an initializer type that defaults to
 * Commit. Subclasses compute the value in GetValue. The method-based variant resolves a named
 * method on the field's owning class through reflection when Method is set, then invokes it with
 * no arguments on the instance.
 */
namespace Quavito.Eva.Core
{
	using Eva;

	public abstract class Initializer : IInitializer
	{
		readonly CreationContext _context;

		/// <summary>
		/// Creates a new initializer instance.
		/// </summary>
		/// <param name="context">Defines the context of this initializer</param>
		protected Initializer(CreationContext context)
		{
			if (context == null)
				throw new System.ArgumentNullException("context");

			_context = context;
		}

		public Application Application
		{
			get { return _context.Application; }
		}

		public IMetaField MetaField
		{
			get { return _context.RequestingMetaField; }
		}

		public abstract object GetValue(object instance);

		/// <summary>
		/// Gets or sets the type of the <see cref="InitializerType"/>
		/// </summary>
		public InitializerType InitializerType
		{
			get { return _initializerType; }
			set { _initializerType = value; }
		}

		private InitializerType _initializerType = InitializerType.Commit;
	}


	public class MethodInitializer : Initializer
	{
		public MethodInitializer(CreationContext context)
			: base(context)
		{
		}


		/// <summary>
		/// Method must be assigned before this is called, since _method starts null.
		/// </summary>
		public override object GetValue(object instance)
		{
			object[] param = new object[0];
			object value = null;
			try
			{
				value = _method.Invoke(instance, param);
			}
			catch (System.Reflection.TargetInvocationException ee)
			{
				// The reflection wrapper is unwrapped so callers see the initializer method's own
				// exception.
				if (ee.InnerException != null)
				{
					Quavito.Eva.ExceptionServices.SetInnerStackTrace(ee);
					throw ee.InnerException;
				}
				else
					throw;
			}

			return value;
		}

		public string Method
		{
			get
			{
				if (_method != null)
					return _method.Name;
				return string.Empty;
			}
			set
			{
				Quavito.Reflection.ClassReflector typeInfo = new Quavito.Reflection.ClassReflector(this.MetaField.MetaClass.Type);
				// The method is looked up by name together with the field's type; a failed lookup
				// raises CoreException and keeps any method set earlier.
				Quavito.Reflection.MethodReflector methodInfo = typeInfo.GetMethod(value, this.MetaField.Type);
				if (methodInfo == null)
				{
					throw new CoreException("Could not find proper initiazer method.");
				}
				_method = methodInfo.Method;
			}

		}

		System.Reflection.MethodInfo _method = null;
	}
}
