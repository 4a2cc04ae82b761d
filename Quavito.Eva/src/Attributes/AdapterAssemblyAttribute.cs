/*
 * Marks an assembly, at most once, with a factory type that callers read back through FactoryType;
 * a null type is stored as given.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
	public sealed class AdapterAssemblyAttribute : Attribute
	{
		private readonly Type _factoryType;
		public AdapterAssemblyAttribute(Type factoryType)
		{
			_factoryType = factoryType;
		}
		public Type FactoryType
		{
			get { return _factoryType; }
		}
	}
}
