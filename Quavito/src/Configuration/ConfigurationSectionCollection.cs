using System;
using System.Collections;

namespace Quavito.Configuration
{
	/// <summary>
	/// A typed collection of configuration sections.
	/// </summary>
	public class ConfigurationSectionCollection: CollectionBase
	{
		public ConfigurationSectionCollection()
		{}

		#region Methods

		/// <summary>
		/// Adds a section to the collection.
		/// </summary>
		public void Add( ConfigurationSection section )
		{
			this.InnerList.Add( section );
		}
		public void Remove( ConfigurationSection section )
		{
			this.InnerList.Remove( section );
		}
		/// <summary>
		/// Determines whether the collection contains a specified <see cref="ConfigurationSection"/>.
		/// </summary>
		/// <param name="section">The <see cref="ConfigurationSection"/> to search for.</param>
		/// <returns><see langword="true"/> if collection contains the section, otherwise, <see langword="false"/>.</returns>
		public bool Contains( ConfigurationSection section )
		{
			return this.InnerList.Contains( section );
		}
		public bool Contains( string sectionName )
		{
			bool contains = false;

			for( int i = 0; i < InnerList.Count; i++ )
			{
				// The first section whose Name equals sectionName decides the answer. Comparison
				// is ordinal and case-sensitive, and a null name matches a section with a null
				// Name.
				if( this[ i ].Name == sectionName )
				{
					contains = true;

					break;
				}
			}

			return contains;
		}

		#endregion

		#region Properties

		public ConfigurationSection this[ int index ]
		{
			get
			{
				return (ConfigurationSection)this.InnerList[ index ];
			}
		}
		/// <summary>
		/// When names repeat, the first match in insertion order wins. A missing name returns null
		/// rather than throwing.
		/// </summary>
		public ConfigurationSection this[ string sectionName ]
		{
			get
			{
				ConfigurationSection section = null;

				for( int i = 0; i < InnerList.Count; i++ )
				{
					if( this[ i ].Name == sectionName )
					{
						section = this[ i ];

						break;
					}
				}

				return section;
			}
		}

		#endregion
	}
}
