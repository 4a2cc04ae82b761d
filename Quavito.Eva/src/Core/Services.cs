using System;
using Quavito.Configuration;
using Quavito.Reflection;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for initializing and configuring this
	/// Eva Framework.
	/// </summary>
	internal sealed class Services
	{
		/// <summary>
		/// Configures the specified <paramref name="target"/> object
		/// using the information from the <paramref name="configuration"/>
		/// string.
		/// </summary>
		/// <param name="target">
		/// The object to be configured.
		/// </param>
		/// <param name="configuration">
		/// The configuration string.
		/// </param>
		public static void Configure(object target, string configuration)
		{
			if (target == null)
				throw new ArgumentNullException("target");
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			else if (configuration.Length > 0)
			{
				// One reflector is built per call; the same instance serves every pair in the
				// string.
				ClassReflector reflector = new ClassReflector(target.GetType());

				// The format is "Prop=Value;Prop2=Value2". Empty segments, such as a trailing ';',
				// are skipped because their value is null or empty.
				foreach (string keyValuePair in configuration.Split(';'))
				{
					// Only the text between the first and the second '=' is used as the value;
					// "A=x=y" sets A to "x".
					string[] items = keyValuePair.Split('=');
					string val = items.Length > 1 ? items[1] : null;
					string prop = items[0];
					// Pairs with no value or an empty value are skipped silently, and the property
					// name is not even checked.
					if (val != null && val.Length > 0)
					{
						PropertyReflector propertyReflector = reflector.GetProperty(prop);
						if (propertyReflector == null)
							throw new ArgumentException("Target type '" + target.GetType().Name +
								"' does not have a property named '" + prop + "'.");
						System.Reflection.PropertyInfo property = propertyReflector.Property;
						Type type = property.PropertyType;
						object value = null;
					
						// Type values are loaded with throwOnError and ignoreCase set; enum
						// parsing is case-insensitive.
						if ( type == typeof(Type) )
							value = Type.GetType(val, true, true);
						else if (type.IsEnum)
							value = Enum.Parse(type, val, true);
						else
							value  =new Converter().Convert(type, val);
					
						// The setter is fetched with nonPublic true, so private setters are
						// reachable. A read-only property gives a null setter here and fails on
						// Invoke.
						property.GetSetMethod(true).Invoke(target,
							new object[1] { value });
					}
				}
			}
		}
	}
}
