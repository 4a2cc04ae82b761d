using System.Drawing;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides access to the resources of an <see cref="IMetaClass"/>.
	/// </summary>
	public interface IMetaClassResources
	{
		/// <summary>
		/// Gets the singular name.
		/// </summary>
		string SingleName {get;}

		/// <summary>
		/// Gets the plural name.
		/// </summary>
		string PluralName {get;}

		/// <summary>
		/// Gets the tooltip text.
		/// </summary>
		string Tooltip {get;}

		/// <summary>
		/// Gets the icon for a single instance.
		/// </summary>
		Icon SingleIcon {get;}

		/// <summary>
		/// Gets the icon for several instances.
		/// </summary>
		Icon PluralIcon {get;}
	}
}
