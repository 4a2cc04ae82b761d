using System;
using System.Collections;

namespace Quavito.Configuration
{
	/// <summary>
	/// A typed collection of configuration attributes.
	/// </summary>
	public class ConfigurationattributeCollection: CollectionBase
	{
		public ConfigurationattributeCollection()
		{}

		#region Methods

		/// <summary>
		/// Adds an attribute to the collection.
		/// </summary>
		public void Add( ConfigurationAttribute attribute )
		{
			// No check for duplicates or null, so the same attribute or same name can be held more
			// than once.
			this.InnerList.Add( attribute );
		}
		public void Remove( ConfigurationAttribute attribute )
		{
			this.InnerList.Remove( attribute );
		}
		/// <summary>
		/// Determines whether the collection contains a specified <see cref="ConfigurationAttribute"/>.
		/// </summary>
		/// <param name="attribute">The <see cref="ConfigurationAttribute"/> to search for.</param>
		/// <returns><see langword="true"/> if collection contains the attribute, otherwise, <see langword="false"/>.</returns>
		public bool Contains( ConfigurationAttribute attribute )
		{
			return this.InnerList.Contains( attribute );
		}

		#endregion

		#region Indexers
		/// <summary>
		/// Determines wheter the collection contains a <see cref="ConfigurationAttribute"/> with the specified name.
		/// </summary>
		/// <param name="attributeName">The name of the <see cref="ConfigurationAttribute"/> to search for.</param>
		/// <returns><see langword="true"/> if collection contains an attribute with the specified name, otherwise, <see langword="false"/>.</returns>
		public bool Contains( string attributeName )
		{
			bool contains = false;

			for( int i = 0; i < InnerList.Count; i++ )
			{
				// The first attribute whose Name equals attributeName decides the answer, with an
				// ordinal, case-sensitive comparison.
				if( this[ i ].Name == attributeName )
				{
					contains = true;

					break;
				}
			}

			return contains;
		}
		/// <summary>
		/// Indexer to return the specified <see cref="ConfigurationAttribute"/> in the collection
		/// by zero based index.
		/// </summary>
		public ConfigurationAttribute this[ int index ]
		{
			get
			{
				return (ConfigurationAttribute)this.InnerList[ index ];
			}
		}
		/// <summary>
		/// Indexer to return the specified <see cref="ConfigurationAttribute"/> in the collection
		/// by attribute <see cref="ConfigurationAttribute.Name"/>.
		/// </summary>
		public ConfigurationAttribute this[ string attributeName ]
		{
			get
			{
				ConfigurationAttribute attribute = null;

				for( int i = 0; i < InnerList.Count; i++ )
				{
					if( this[ i ].Name == attributeName )
					{
						attribute = this[ i ];

						break;
					}
				}

				return attribute;
			}
		}

		#endregion
	}
}
