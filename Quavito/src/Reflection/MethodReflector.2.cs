/*
 * Wraps a MethodInfo so callers can read the method's name and the custom attributes declared on
 * it, either all of them or only those of one type.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{

	/// <summary>
	/// Provides the metadata for a method.
	/// </summary>
	public class MethodReflector : Reflector
	{
		private readonly MethodInfo _method;

		public MethodReflector(MethodInfo methodInfo)
		{
			_method = methodInfo;
		}

		public override Attribute[] GetAttributes(Type attributeType) {
			ArrayList list = new ArrayList();
			foreach(Attribute attrib in _method.GetCustomAttributes(attributeType, false)) {
				list.Add(attrib);
			}
			// ToArray with attributeType builds an array of that element type, so the Attribute[]
			// cast holds even when no attribute was found.
			return (Attribute[])list.ToArray(attributeType);
		}

		public override Attribute[] GetAttributes() {
			return ConvertArray(_method.GetCustomAttributes(false));
		}

		public string GetName() {
			return _method.Name;
		}

		public MethodInfo Method {
			get { return _method; }
		}
	}
}
