/*
 * Attribute for a class or interface, one per target, carrying two optional string settings, a
 * configuration section name and a version id. Both stay null until set as named arguments.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, 
		AllowMultiple=false)]
	public sealed class ApplicationAttribute : Attribute
	{
		private string _configurationSection;
		private string _versionId;
		public ApplicationAttribute()
		{

		}
		public string ConfigurationSection
		{
			get { return _configurationSection; }
			set { _configurationSection = value; }
		}
		public string VersionId
		{
			get { return _versionId; }
			set { _versionId = value; }
		}
	}
}
