/*
 * Maps one key/value pair attached to an ArticleDetail onto a persistent record. Every property
 * reads and writes the same IData store in _data, using string keys that match the constants in
 * Fields. The attributes on each property bind it to a column and, for ArticleDetail, to the
 * owning record. Delete passes straight to that store.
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
		"ArticleDetailCustomItems", 
		typeof(Quavito.Goma.InstanceTable))]
	[Table(
		"ArticleDetailCustomItems", 
		typeof(ArticleDetailCustomItems))]
	[ManagedClass(Application = typeof(Application))]
	public class ArticleDetailCustomItems : IMapObjectItem
	{
		/// <summary>
		/// Backing store for every property. The class keeps no other state, so all values live
		/// here under string keys.
		/// </summary>
		[DataField]
		private IData _data;
		/// <summary>
		/// Key names for queries and mapping. Nothing ties them to the literals in the indexers
		/// below at compile time, so renaming one means renaming both.
		/// </summary>
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string ArticleDetail = "ArticleDetail";
			public const string ItemKey = "ItemKey";
			public const string ItemValue = "ItemValue";
		}

		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField(  Mandatory = true)]
		[PersistentField("Oid")]
		private System.Guid Oid
		{
			get {
				// Unboxing to Guid throws if the store holds null for this key, whereas the string
				// properties below simply return null.
				return ((Guid)_data["Oid"]);
			}
			set {
				_data["Oid"] = value;
			}
		}
		
		[Column("ArticleDetail_oid", Mandatory = true)]
		[ManagedField(  Mandatory = true)]
		[MapIgnore]
		[PersistentField("ArticleDetail")]
		[Relationship(
			typeof(ixneVio.Data.ArticleDetail),
			Part=true,
			Reference=true,
		 PairField="ArticleDetailCustomItems")]
		[Reference(
		"ArticleDetailCustomItemsArticleDetailCustomItemsArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleDetail),
		Part = true)]
		public ArticleDetail ArticleDetail
		{
			get {
				return ((ArticleDetail)_data["ArticleDetail"]);
			}
			set {
				_data["ArticleDetail"] = value;
			}
		}
		
		[Column("ItemKey")]
		[ManagedField()]
		[VisibilityContext("Default", 1)]
		[VisibilityContext("Detailed", 1)]
		[PersistentField("ItemKey")]
		public string ItemKey
		{
			get {
				return ((string)_data["ItemKey"]);
			}
			set {
				_data["ItemKey"] = value;
			}
		}
		
		[Column("ItemValue")]
		[ManagedField()]
		[VisibilityContext("Default", 1)]
		[VisibilityContext("Detailed", 1)]
		[PersistentField("ItemValue")]
		public string ItemValue
		{
			get {
				return ((string)_data["ItemValue"]);
			}
			set {
				_data["ItemValue"] = value;
			}
		}

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}		
	}
}
