/*
 * Attaches a resource reference (a name, a ResourceType and an id) to any of the listed code
 * elements, repeatable on the same target. EnumFormatter reads it from enum members, looking for
 * the name "EnumName" and using its Id as the resource id.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module |
		AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
		AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
		AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface |
		AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue,
		AllowMultiple=true)]
	public sealed class ResourceAttribute : Attribute
	{
		private readonly string _resourceName;
		private readonly ResourceType _resourceType;
		private readonly string _resourceId;
		/// <summary>
		/// Values are stored as given, with no null checks.
		/// </summary>
		public ResourceAttribute(string name, ResourceType type, string id)
		{
			_resourceName = name;
			_resourceType = type;
			_resourceId = id;
		}
		public string Name
		{
			get { return _resourceName; }
		}
		public ResourceType Type
		{
			get { return _resourceType; }
		}
		public string Id
		{
			get { return _resourceId; }
		}
	}
}
