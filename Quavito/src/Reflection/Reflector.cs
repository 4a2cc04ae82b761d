using System;
using System.Collections;

namespace Quavito.Reflection
{
	/// <summary>
	/// The base class for the reflectors.
	/// </summary>
	public abstract class Reflector: IReflector
	{
		/// <summary>
		/// Binds the public and non-public instance members.
		/// </summary>
		public const System.Reflection.BindingFlags AllFlags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		/// <summary>
		/// Gets the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public abstract Attribute[] GetAttributes( Type attributeType );
		/// <summary>
		/// Gets all the attributes as an array of <see cref="Attribute"/> instances.
		/// </summary>
		/// <returns>An array of <see cref="Attribute"/>.</returns>
		public abstract Attribute[] GetAttributes();
		/// <summary>
		/// Returns an instance of a specified <see cref="Attribute"/> class if found.
		/// </summary>
		/// <param name="attributeType">The attribute type to search for.</param>
		/// <returns>An instance of a <see cref="Attribute"/> or <see langword="null"/> if not found.</returns>
		public virtual object GetAttribute( Type attributeType )
		{
			// A type that carries the attribute more than once yields the first instance, because
			// any non-empty array counts as found.
			Array array = GetAttributes( attributeType );
			return ( array.Length > 0 ) ? array.GetValue( 0 ) : null;
		}
		/// <summary>
		/// Determines whether a specified attribute exists.
		/// </summary>
		/// <param name="attributeTyp">The attribute type to search for.</param>
		/// <returns>
		/// <see langword="true"/> if one or more attributes found, otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool HasAttriute( Type attributeTyp )
		{
			bool hasAttribute = false;

			// Relies on GetAttribute, so an attribute applied twice reports true as it exists.
			if( GetAttribute( attributeTyp ) != null )
			{
				hasAttribute = true;
			}

			return hasAttribute;
		}
		/// <summary>
		/// Determines whether at least one of the attributes in the collection is set.
		/// </summary>
		/// <param name="attributeTypes">The attribute types to search for.</param>
		/// <returns>
		/// <see langword="true"/> if one or more attributes (any attribute in the collection) found, otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool HasOneAttribute( Type[] attributeTypes )
		{
			bool hasOneAttribute = false;

			// The loop does not stop at the first match; every type is still looked up. An empty
			// array returns false.
			foreach( Type attributeType in attributeTypes )
			{
				if( GetAttribute( attributeType ) != null )
				{
					hasOneAttribute = true;
				}
			}

			return hasOneAttribute;
		}
		/// <summary>
		/// Determines whether all of the specified attributes exist.
		/// </summary>
		/// <param name="attributeTypes">The attribute types to search for.</param>
		/// <returns>
		/// <see langword="true"/> if all attributes found, otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool HasAllAttributes( Type[] attributeTypes )
		{
			ArrayList matchArray = new ArrayList();
			bool hasAllAttributes = false;

			// An empty array records no false entries, so the result is true.
			foreach( Type attributeType in attributeTypes )
			{
				if( GetAttribute( attributeType ) != null )
				{
					matchArray.Add( true );
				}
				else
				{
					matchArray.Add( false );
				}
			}

			// A single missing attribute leaves a false entry in the list, and that is enough to
			// fail.
			if( !matchArray.Contains( false ) )
			{
				hasAllAttributes = true;
			}

			return hasAllAttributes;
		}
		/// <summary>
		/// Converts a weakly typed collection of attributes to a strongly typed collection of 
		/// attribtutes.
		/// </summary>
		/// <param name="attributes">The collection to convert.</param>
		/// <returns>A typed collection of <see cref="System.Attribute"/> objects.</returns>
		protected Attribute[] ConvertArray( object[] attributes )
		{
			// Each element is cast to Attribute, so an element of another type throws
			// InvalidCastException at the cast.
			if( attributes == null )
			{
				throw new ArgumentNullException( "attributes" );
			}

			Attribute[] array = new Attribute[ attributes.Length ];

			for( int i = 0; i < attributes.Length; i++ )
			{
				array[ i ] = (Attribute)attributes[ i ];
			}

			return array;
		}
	}
}
