using System;
using System.Collections;
using System.Reflection;

namespace Quavito.Reflection
{
	/// <summary>
	/// Summary description for ParameterReflector.
	/// </summary>
	public class ParameterReflector : Reflector
	{
		private readonly ParameterInfo _parameter;

		public ParameterReflector(ParameterInfo parameterInfo)
		{
			_parameter = parameterInfo;
		}

		public override Attribute[] GetAttributes(Type attributeType) {
			ArrayList list = new ArrayList();
			// Inherited attributes are not included.
			foreach(Attribute attrib in _parameter.GetCustomAttributes(attributeType, false)) {
				list.Add(attrib);
			}
			// The array is typed to the requested attribute type so callers can cast it directly.
			return (Attribute[])list.ToArray(attributeType);
		}

		public override Attribute[] GetAttributes() {
			return ConvertArray(_parameter.GetCustomAttributes(false));
		}

		public string GetName() {
			return _parameter.Name;
		}
		
		/// <summary>
		/// Provides a reference to the meta data for this parameter.
		/// </summary>
		public ParameterInfo Parameter {
			get { return _parameter; }
		}

	}
}
