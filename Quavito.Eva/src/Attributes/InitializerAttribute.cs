/*
 * Names an initializing type for a class or property, with an optional configuration string. The
 * two-argument constructor chains to the one-argument one, so the null-type check always runs
 * first.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property,
		AllowMultiple=false)]
	public sealed class InitializerAttribute : Attribute
	{
		private Type _initializingClass = null;
		private string _configuration = null;
		public InitializerAttribute(Type initializingClass)
		{
			if (initializingClass == null) { 
				throw new ArgumentNullException("initializingClass"); }
			_initializingClass = initializingClass;
		}
		public InitializerAttribute(Type initializingClass, string configuration) : 
			this(initializingClass)
		{
			if (configuration == null) {
				throw new ArgumentNullException("configuration"); }
			_configuration = configuration;
		}
		public Type InitializingClass
		{
			get { return _initializingClass; }
		}
		/// <summary>
		/// Left null by the one-argument constructor; the setter also accepts null.
		/// </summary>
		public string Configuration
		{
			get { return _configuration; }
			set { _configuration = value; }
		}
	}
}
