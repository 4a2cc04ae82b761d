using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Names the object type that the meta repository stores for an interface of the framework.
	/// Nothing in the framework reads it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface, AllowMultiple=false)]
	public sealed class RepositoryObjectTypeAttribute : Attribute
	{
		public RepositoryObjectTypeAttribute(string name, Type objectType)
		{
		}
	}

	internal sealed class Constants
	{
		private Constants() {}

		/// <summary>
		/// Repository name of the object types given by <see cref="RepositoryObjectTypeAttribute"/>.
		/// </summary>
		public const string ObjectName = "ObjectName";
	}

	// The meta repository's object types named by the interfaces; the repository is not part of
	// this assembly, only the names are held.
	internal sealed class RepositoryFieldFormatter {}
	internal sealed class RepositoryFieldNavigator {}
	internal sealed class RepositoryFieldParser {}
	internal sealed class RepositoryFormatStringProvider {}
	internal sealed class RepositoryMaskStringProvider {}
	internal sealed class FieldInitializer {}
}
