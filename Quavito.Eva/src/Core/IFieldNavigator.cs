using System;
using Quavito.Eva.Attributes;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Provides support for navigating an <see cref="IMetaField"/>
	/// and its associated <see cref="IData"/> instance in runtime tree-like
	/// data structure.
	/// </summary>
	[RepositoryObjectType(Constants.ObjectName, typeof(RepositoryFieldNavigator))]
	public interface IFieldNavigator : IClassBoundObject, IValueProvider
	{
		/// <summary>
		/// Gets the name of the field, as it might specifed for a specific
		/// root object.
		/// </summary>
		string Name {get;}

		/// <summary>
		/// Gets the <see cref="IMetaField"/> that this object navigates.
		/// </summary>
		IMetaField MetaField {get;}

		/// <summary>
		/// Gets the root <see cref="IMetaClass"/> that the
		/// <see cref="IMetaField"/> is parented to within
		/// the navigation tree.
		/// </summary>
		IMetaClass RootClass {get;}

		/// <summary>
		/// Gets the <see cref="IFieldNavigator"/> that this object
		/// is within the navigation tree.
		/// </summary>
		IFieldNavigator BaseNavigator {get;}

		/// <summary>
		/// Sets a value for the given managed instance at the
		/// current navigational tree location.
		/// </summary>
		/// <param name="root">The managed instance that should be set.</param>
		/// <param name="value">The value to set.</param>
		void SetValue(object root, object value);

		/// <summary>
		/// Returns an object that implments the
		/// <see cref="IFieldNavigator"/> interface that
		/// navigates the given <paramref name="fieldName"/>.
		/// </summary>
		/// <param name="fieldName">The name of the field to navigate.</param>
		IFieldNavigator CreateNavigator(string fieldName);
		
		/// <summary>
		/// Returns true if the instance at the end of this
		/// navigational tree branch can change, false
		/// otherwise.
		/// </summary>
		/// <param name="root">
		/// The managed instance from which to being checking for change ability.
		/// </param>
		/// <returns>
		/// A Boolean result indicating if the object can change.
		/// </returns>
		bool CanChange(object root);

		/// <summary>
		/// Returns true if the instance at the end of this
		/// navigational tree branch has been modified, false
		/// otherwise.
		/// </summary>
		/// <param name="root">
		/// The managed instance to check.
		/// </param>
		/// <returns>
		/// A Boolean result indicating if the object has been modified.
		/// </returns>
		bool IsModified(object root);

		/// <summary>
		/// Returns true if the instance at the end of this
		/// navigational tree branch is null, false
		/// otherwise.
		/// </summary>
		/// <param name="root">
		/// The managed instance to check.
		/// </param>
		/// <returns>
		/// A Boolean result indicating if the object is null.
		/// </returns>
		bool IsNull(object root);
	}
}
