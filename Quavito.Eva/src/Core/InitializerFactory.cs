/*
 * Sets the initializer of a meta field only when the field has an InitializerAttribute. If the
 * attribute names a class, that class must implement IInitializer. It is created with a
 * CreationContext and configured from the attribute's Configuration text.
 */
using System;
using Quavito.Eva.Attributes;
using Quavito.Reflection;

namespace Quavito.Eva.Core
{
	public class InitializerFactory : IInitializerFactory
	{
		private readonly Application _application;

        public Application Application { get { return _application; } }

        protected internal InitializerFactory(Application application)
		{
			_application = application;
		}

		public void Instantiate(IMetaField requester)
		{
			// A null requester makes the CreationContext constructor throw ArgumentNullException.
			CreationContext context = new CreationContext(requester);
			IReflector reflector = requester.Reflector;

			InitializerAttribute initializerAttribute = (InitializerAttribute) reflector.GetAttribute(typeof(InitializerAttribute));
			if (initializerAttribute != null)
			{
				IInitializer initializer = null;

				if (initializerAttribute.InitializingClass != null)
				{
					if (!typeof(IInitializer).IsAssignableFrom(initializerAttribute.InitializingClass))
					{
						throw new TypeException("Provided type does not implement IInitializer.", initializerAttribute.InitializingClass);
					}

					// The initializing class needs a public constructor that takes a
					// CreationContext.
					initializer = (IInitializer) Activator.CreateInstance(initializerAttribute.InitializingClass, new object[] {context});
					if (initializerAttribute.Configuration != null && initializerAttribute.Configuration.Length > 0)
					{
                        Services.Configure(initializer, initializerAttribute.Configuration);
					}
				}

				// When the attribute names no class, Initializer is set to null, which replaces
				// any earlier value. Without the attribute, Initializer is left untouched.
				requester.Initializer = initializer;
			}
		}
	}
}
