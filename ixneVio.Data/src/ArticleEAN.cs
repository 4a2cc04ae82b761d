/*
 * Records one EAN string for an ArticleDetail, together with the date it last changed. Properties
 * read and write the IData store in _data by string keys mirrored in Fields. The ArticleDetail
 * reference is mandatory and declared as a part of its owner. Delete forwards to the store.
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
		"ArticleEAN",
		typeof(Quavito.Goma.InstanceTable))]
	[Table(
		"ArticleEAN",
		typeof(ArticleEAN))]
	[ManagedClass(Application = typeof(Application))]
	public class ArticleEAN
	{
		[DataField]
		private IData _data;
		public class Fields
		{
			internal const string Oid = "Oid";
			public const string ArticleDetail = "ArticleDetail";
			public const string EAN = "EAN";
			public const string LastChangeDate = "LastChangeDate";
		}

		/// <summary>
		/// Private, and Fields.Oid is internal, so code outside this class cannot read the record
		/// key through either of them.
		/// </summary>
		[Column("Oid", Oid = true, Mandatory = true)]
		[ManagedField( Mandatory = true)]
		[PersistentField("Oid")]
		private System.Guid Oid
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
		
		[Column("ArticleDetail_oid", Mandatory = true)]
		[ManagedField(  Mandatory = true)]
		[MapIgnore]
		[PersistentField("ArticleDetail")]
		[Relationship(
			typeof(ixneVio.Data.ArticleDetail),
			Part=true,
			Reference=true,
		 PairField="ArticleEAN")]
		[Reference(
		"ArticleEANArticleEANArticleDetailArticleDetail", typeof(ixneVio.Data.ArticleDetail),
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
		
		/// <summary>
		/// Kept as plain text, with no length or check-digit rule enforced here.
		/// </summary>
		[Column("EAN")]
		[ManagedField()]
		[VisibilityContext("Default", 1)]
		[VisibilityContext("Detailed", 1)]
		[PersistentField("EAN")]
		public string EAN
		{
			get {
				return ((string)_data["EAN"]);
			}
			set {
				_data["EAN"] = value;
			}
		}
		
		/// <summary>
		/// The default is given as the string "01/01/1980" in the ManagedField attribute. The
		/// getter still unboxes to DateTime, so it throws if the store holds null.
		/// </summary>
		[Column("LastChangeDate")]
		[ManagedField( Default = "01/01/1980")]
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

		[ManagedMethod(MethodType.Delete)]
		public void Delete()
		{
			_data.Delete();
		}		
	}
}
