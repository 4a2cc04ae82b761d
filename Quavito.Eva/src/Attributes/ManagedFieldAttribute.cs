/*
 * Holds per-property settings given as named arguments: a default value, mandatory, lookup and
 * proxy flags, and viewed and reference field names. The flags start false, the default starts
 * null, and the two names start as empty strings rather than null.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Property,
		AllowMultiple=false)]
	public sealed class ManagedFieldAttribute : Attribute
	{
		private object _default = null;
		private bool _mandatory = false;
		private bool _uniqueField = false;
		private bool _lookupField = false;
		private bool _proxyField = false;
		private string _viewedField = "";
		private string _referenceField = "";
		public ManagedFieldAttribute()
		{

		}
		public object Default
		{
			get { return _default; }
			set { _default = value; }
		}
		public bool Mandatory
		{
			get { return _mandatory; }
			set { _mandatory = value; }
		}
		/// <summary>
		/// The value is still stored and returned; only uses of the property are flagged as
		/// obsolete.
		/// </summary>
		[Obsolete("Information will be derived from Goma settings.")]
		public bool UniqueField
		{
			get { return _uniqueField; }
			set { _uniqueField = value; }
		}
		/// <summary>
		/// Has no backing field: reads always return false and writes are discarded.
		/// </summary>
		[Obsolete("SearchField is not supported anymore.")]
		public bool SearchField
		{
			get { return false; }
			set { }
		}
		public bool LookupField
		{
			get { return _lookupField; }
			set { _lookupField = value; }
		}
		public bool ProxyField
		{
			get { return _proxyField; }
			set { _proxyField = value; }
		}
		public string ViewedField
		{
			get { return _viewedField; }
			set { _viewedField = value; }
		}
		public string ReferenceField
		{
			get { return _referenceField; }
			set { _referenceField = value; }
		}
	}
}
