using System.Diagnostics.CodeAnalysis;
using Quavito.Eva.Core;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Defines the set of common visibilities.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Visibilities
	{
		/// <summary>
		/// The default visibility name.
		/// </summary>
		public const string Default = "Default";

		/// <summary>
		/// The default tree node visibility name.
		/// </summary>
		public const string DefaultTree = Default + ".TreeNode";
	}
}
