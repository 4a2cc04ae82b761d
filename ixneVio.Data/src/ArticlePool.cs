/*
 * Links an Article to a Location and a Node as one pool entry, with entry, change and send dates
 * and a deactivation flag. Every property reads and writes the IData store in _data by string key.
 * Deactivate and the Deactivated property share the key "Deactivated", so both routes change the
 * same value. Location and Article are declared as parts paired with fields named ArticlePool,
 * while Node is declared as an association. Delete forwards removal to the store.
 */
using System;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Services;
using Quavito.Eva.Core.Persistence;
using IData = Quavito.Eva.Core.IData;
using Quavito.Goma.Attributes;
using Quavito.Goma;
using ixneVio;
using ixneVio.Api;
namespace ixneVio.Data
{
	[PersistentClass(
		"ArticlePool",
		typeof(Quavito.Goma.InstanceTable))]
	[Table(
		"ArticlePool",
		typeof(ArticlePool))]
	[ManagedClass(Application = typeof(Application))]
	public class ArticlePool
	{
		/// <summary>
		/// Sole holder of state. Every property and both methods work on this store.
		/// </summary>
		[DataField]
		private IData _data;
		public class Fields
		{
			public const string Oid = "Oid";
			public const string Location = "Location";
			public const string Article = "Article";
			public const string Node = "Node";
			public const string EntryDate = "EntryDate";
			public const string LastChangeDate = "LastChangeDate";
			public const string LastSendDate = "LastSendDate";
			public const string Deactivated = "Deactivated";
		}

		/// <summary>
		/// Public and writable, so the record key can be read or assigned by callers. A null key
		/// throws on unboxing.
		/// </summary>
		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField( Mandatory = true)]
		[PersistentField("Oid")]
		public System.Guid Oid
		{
			get {
				return ((Guid)_data["Oid"]);
			}
			set {
				_data["Oid"] = value;
			}
		}
		
		public Application Application
		{
			get {
				return ((ixneVio.Data.Application)(_data.Application));
			}
		}

		[Column("Location_oid", Mandatory = true)]
		[ManagedField(  Mandatory = true)]
		[VisibilityContext("Default", 1)]
		[VisibilityContext("Detailed.TreeNode", 1)]
		[PersistentField("Location")]
		[Relationship(
			typeof(ixneVio.Data.Location),
			Part=true,
			Reference=true,
		 PairField="ArticlePool")]
		[Reference(
		"ArticlePoolArticlePoolLocationLocation", typeof(ixneVio.Data.Location),
		Part = true)]
		public Location Location
		{
			get {
				return ((Location)_data["Location"]);
			}
			set {
				_data["Location"] = value;
			}
		}

		/// <summary>
		/// Location, Article and Node are all declared Mandatory, so a record needs each of them
		/// set.
		/// </summary>
		[ManagedField( Mandatory = true)]
		[VisibilityContext("Detailed", 1)]
		[VisibilityContext("Detailed.TreeNode", 1)]
		[VisibilityContext("Default", 2)]
		[PersistentField("Article")]
		[Relationship(
			typeof(ixneVio.Data.Article),
			Part=true,
			Reference=true,
		 PairField="ArticlePool")]
		[Reference(
		"ArticlePoolArticlePoolArticleArticle", typeof(ixneVio.Data.Article),
		Part = true)]
		[Column("Article_oid", Mandatory = true)]
		public Article Article
		{
			get {
				return ((Article)_data["Article"]);
			}
			set {
				_data["Article"] = value;
			}
		}
		
		/// <summary>
		/// Unlike Location and Article, Node is not marked Part. Its Reference attribute sets
		/// Association and First instead, so the node is linked without being declared part of this
		/// record.
		/// </summary>
		[Column("Node_oid", Mandatory = true)]
		[ManagedField( Mandatory = true)]
		[PersistentField("Node")]
		[Relationship(
			typeof(ixneVio.Data.Node),
			Reference=true,
		 PairField="ArticlePool")]
		[Reference(
		"ArticlePoolArticlePoolNodeNode", typeof(ixneVio.Data.Node),
		Association = true, First = true)]
		public Node Node
		{
			get {
				return ((Node)_data["Node"]);
			}
			set {
				_data["Node"] = value;
			}
		}
		
		/// <summary>
		/// Carries a string default of "01/01/1980". Reading it still throws if the store holds
		/// null.
		/// </summary>
		[Column("EntryDate")]
		[ManagedField( Default = "01/01/1980")]
		[VisibilityContext("Detailed.TreeNode", 3)]
		[VisibilityContext("Default", 3)]
		[PersistentField("EntryDate")]
		public System.DateTime EntryDate
		{
			get {
				return ((DateTime)_data["EntryDate"]);
			}
			set {
				_data["EntryDate"] = value;
			}
		}
		
		/// <summary>
		/// A one-way switch that only ever sets true, under the same key as the Deactivated
		/// property, so clearing it means assigning Deactivated = false. The record stays in the
		/// store, unlike with Delete.
		/// </summary>
		[ManagedMethod(MethodType.Custom)]
		public void Deactivate()
		{
			_data["Deactivated"] = true;
		}
		
		[Column("LastChangeDate")]
		[ManagedField( Default = "01/01/1980")]
		[VisibilityContext("Default", 4)]
		[PersistentField("LastChangeDate")]
		public System.DateTime LastChangeDate
		{
			get {
				return ((DateTime)_data["LastChangeDate"]);
			}
			set {
				_data["LastChangeDate"] = value;
			}
		}
		
		/// <summary>
		/// Has no Default, unlike EntryDate and LastChangeDate, so reading it before a send date is
		/// stored throws if the store holds null.
		/// </summary>
		[Column("LastSendDate")]
		[ManagedField()]
		[VisibilityContext("Default", 5)]
		[PersistentField("LastSendDate")]
		public System.DateTime LastSendDate
		{
			get {
				return ((DateTime)_data["LastSendDate"]);
			}
			set {
				_data["LastSendDate"] = value;
			}
		}

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}		
		
		/// <summary>
		/// The same value that Deactivate sets. This property is the only route in this class back
		/// to false.
		/// </summary>
		[Column("Deactivated")]
		[ManagedField()]
		[VisibilityContext("Default", 6)]
		[PersistentField("Deactivated")]
		public bool Deactivated
		{
			get {
				return ((bool)_data["Deactivated"]);
			}
			set {
				_data["Deactivated"] = value;
			}
		}
	}
}
