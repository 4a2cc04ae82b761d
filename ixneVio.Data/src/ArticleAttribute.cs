/*
 * Stores one extra field of an article master record, belonging to exactly one Location, as a
 * persisted managed class. Each property reads and writes the _data container under a string key
 * that matches a Fields constant. Type, Id and the Location link are declared mandatory, while
 * Text is optional. DisplayString joins Id and Text for list and combo box display.
 */
using System;
using Quavito.Collections;
using Quavito.Goma.Attributes;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;

using ixneVio.Api;

namespace ixneVio.Data
{
	/// <summary>
	/// Zusatzfelder eines Artikelstamms (werden aus Lst/DtmSeg, Lst/FhaSeg und Lst/~/BgmSeg/3035 3035 entnommen.
	/// </summary>
	[ManagedClass(Application = typeof(Application))]
	[PersistentClass("ArticleAttribute",typeof(Quavito.Goma.InstanceTable))]
	[Table("ArticleAttribute",typeof(ArticleAttribute))]
	[Formatter( typeof( DefaultClassFormatter ), "DescribingField=DisplayString")]
	public class ArticleAttribute : ixneVio.Api.IMapObjectItem
	{
		/// <summary>
		/// These constants must stay equal to the keys passed to _data below, or lookups by field
		/// name will miss.
		/// </summary>
		public class Fields
		{
			/// <summary>
			/// Artikelzusatzfeldtyp
			/// </summary>
			public const string Type = "Type";

			/// <summary>
			/// Artikelzusatzfeldwert
			/// </summary>
			public const string Text = "Text";
			/// <summary>
			/// Id des Artikelzusatzfelds
			/// </summary>
			public const string Id = "Id";
			/// <summary>
			/// Location, zugehörig zu einem Artikelzusatzfeld
			/// </summary>
			public const string Location = "Location";
			/// <summary>
			/// Oid des Artikelzusatzfelds
			/// </summary>
			internal const string Oid = "Oid";
			/// <summary>
			/// Anzeigestring des Artikelzusatzfelds im ComboBox-Stil
			/// </summary>
			public const string DisplayString = "DisplayString";
		}
		
        [Quavito.Goma.Attributes.DataField]
		IData _data;
		
		#region Properties

		/// <summary>
		/// Private, so code outside this class cannot read or set the key, though it is declared as
		/// the table's mandatory Oid column.
		/// </summary>
		[Column("Oid", Oid=true, Mandatory=true)]
		[PersistentField("Oid")]
		[ManagedField(Mandatory=true)]
		private Guid Oid
		{
			get { return (Guid)_data["Oid"]; }
			set { _data["Oid"] = value; }
		}

		public Application Application
		{
			get { return (Application)_data.Application; }
		}
		
		/// <summary>
		/// There is no setter here; the link comes through the Part relationship paired with
		/// Location.ArticleAttributes, and the Location_oid column is mandatory.
		/// </summary>
		[Reference("ArticleAttributeArticleAttributesLocationLocation", typeof(Location), Part = true)]
		[Column("Location_oid", Mandatory = true)]
		[PersistentField("Location")]
		[ManagedField(Mandatory = true)]
		[Relationship(typeof(Location), Part = true, Reference = true, PairField = "ArticleAttributes")]
		public Location Location
		{
			get { return (Location)_data["Location"]; }
			
		}

		/// <summary>
		/// Falls back to ArticleAttributeType.Color when no value is given.
		/// </summary>
		[PersistentField("Type")]
		[Column("Type", Mandatory = true)]
		[ManagedField(Mandatory=true, Default = ArticleAttributeType.Color)]
		public ArticleAttributeType Type
		{
			get { return (ArticleAttributeType)_data["Type"]; }
			set { _data["Type"] = value; }
		}

		[Column("Id", Mandatory = true)]
		[PersistentField("Id")]
		[ManagedField(Mandatory=true)]
		public string Id
		{
			get { return (string)_data["Id"]; }
			set { _data["Id"] = value; }
		}
		
		[Column("Text")]
		[PersistentField("Text")]
		[ManagedField]
		public string Text
		{
			// Optional, so this can return null.
			get { return (string)_data["Text"];	}
			set { _data["Text"] = value; }
		}
		
		[ManagedField(ProxyField = true)]
		public string DisplayString
		{
			// With Id "R" and Text null this returns "R - ", because string concatenation treats
			// null as empty.
			get { return Id + " - " + Text; }
		}

		#endregion
	}
}
