/*
 * Names a method, by string, that supplies a property's value set, with validation flags that both
 * default to true.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Property,
		AllowMultiple=false)]
	public sealed class ValueSetAttribute : Attribute
	{
		private string _methodName;
		private bool _implicitValidation = true;
		private bool _validateCommit = true;
		public ValueSetAttribute(string methodName)
		{
			_methodName = methodName;
		}
		public string MethodName
		{
			get { return _methodName; }
		}
		public bool ValidateCommit
		{
			get { return _validateCommit; }
			set { _validateCommit = value; }
		}
		/// <summary>
		/// Inverse view of ValidateCommit over the same field: setting ValidateChange true turns
		/// ValidateCommit false.
		/// </summary>
		public bool ValidateChange
		{
			get { return !_validateCommit; }
			set { _validateCommit = !value; }
		}
		public bool ImplicitValidation
		{
			get { return _implicitValidation; }
			set { _implicitValidation = value; }
		}	
	}
}
