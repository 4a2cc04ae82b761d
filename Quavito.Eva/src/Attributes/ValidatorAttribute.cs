/*
 * Names a validating type and a ValidatorType for a class, interface or property, repeatable on
 * one target, with an optional configuration string.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | 
		AttributeTargets.Property, AllowMultiple=true)]
	public sealed class ValidatorAttribute : Attribute
	{
		private readonly ValidatorType _validatorType;
		private readonly Type _validatingClass = null;
		private string _configuration = null;
		/// <summary>
		/// This form requires a non-empty configuration. The two-argument constructor is the way to
		/// give none, and it leaves Configuration null.
		/// </summary>
		public ValidatorAttribute(Type validatingClass, ValidatorType validatorType, 
			string configuration)
		{
			if (validatingClass == null) {
				throw new ArgumentNullException("validatingClass"); }
			if (configuration == null || configuration.Length == 0) {
				throw new ArgumentNullException("configuration"); }
			_validatingClass = validatingClass;
			_validatorType = validatorType;
			_configuration = configuration;
		}
		public ValidatorAttribute(Type validatingClass, ValidatorType validatorType)
		{
			if (validatingClass == null) { 
				throw new ArgumentNullException("validatingClass"); }
			_validatingClass = validatingClass;
			_validatorType = validatorType;
		}
		/// <summary>
		/// The setter does not repeat the constructor's non-empty check, so Configuration can be
		/// set to null or empty afterwards.
		/// </summary>
		public string Configuration
		{
			get { return _configuration; }
			set { _configuration = value; }
		}	
		public ValidatorType ValidatorType
		{
			get { return _validatorType; }
		}
		public Type ValidatingClass
		{
			get { return _validatingClass; }
		}
	}
}
