/*
 * Presents a named list of items for display, fed either by a fixed read set or by a query. The
 * list is chosen through one of the two Initialize overloads, and the query wins if both have been
 * given.
 */
using System;
using System.Drawing;
using Quavito.Eva;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core.Formatters;
using Quavito.Collections;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
	[ManagedClass(Application=typeof(Application))]
    [Resource("SingleIcon", ResourceType.Image, "CoreListSingleItem")]
	[Formatter(typeof(DefaultClassFormatter), "DescribingField=DisplayName")]
	public class CoreListView
	{
		public class Fields
		{
			public const string Items = "Items";
			public const string DisplayName = "DisplayName";
			public const string Name = "Name";
		}
		
		[Quavito.Goma.Attributes.DataField()]
		private Quavito.Eva.Core.IData _data;


		public Application Application
		{
			get
			{
				return (Application)_data.Application;
			}
		}
		
		
		private IReadSet _readSet;
        /// <summary>
        /// Stores a read set whose contents are returned as they are.
        /// </summary>
        [ManagedMethod(MethodType.Initialize)]
		public void Initialize( IReadSet readSet )
		{
			_readSet = readSet;
		}


        [Relationship(typeof(IListObjectDummy), Relation = true)]
		[ManagedField( ProxyField = true)]
		public IReadSet Items
		{
			get
			{
				// A query is run again on every read, so its results reflect the current data.
				// With neither source set, Items is null.
				if ( _query != null )
					return _query.Execute();
				if ( _readSet != null )
					return _readSet;
				return null;
			}
		}


		private Query _query;
        /// <summary>
        /// Stores a query; its MetaClass name also serves as the DisplayName fallback.
        /// </summary>
        [ManagedMethod(MethodType.Initialize)]
		public void Initialize( Quavito.Goma.Query q )
		{
			_query = q;
		}
		
		
		[ManagedField( ProxyField = true)]
		public string DisplayName
		{
			get
			{
				// Fallback order: a non-empty Name, then the query's MetaClass name, then "No
				// Name". For example, an empty Name with a query set gives the query's class name.
				if (this.Name != null && this.Name != String.Empty )
					return this.Name;
				if (this._query != null )
					return _query.MetaClass.Name;
				return "No Name";
			}
		}

		[ManagedField()]
    	public string Name
    	{
			get
			{
				return (string)_data["Name"];
			}
			set
			{
				_data["Name"] = value;
			}
		}
		
	}
}
