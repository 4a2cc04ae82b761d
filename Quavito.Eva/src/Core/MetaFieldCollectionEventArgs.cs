using System;

namespace Quavito.Eva.Core
{
	/// <summary>
	/// Event arguments carrying the meta field affected by a collection change.
	/// </summary>
	public class MetaFieldCollectionEventArgs : EventArgs
	{
		#region Constructors
		/// <summary>
		/// A null field is refused so handlers can always rely on MetaField being set.
		/// </summary>
		public MetaFieldCollectionEventArgs(IMetaField metaField) {
			if(metaField==null)
				throw new ArgumentNullException("metaField");
			_metaField=metaField;
		}
		#endregion

		#region Properties
		public IMetaField MetaField {
			get { return _metaField; }
		}
		#endregion

		private readonly IMetaField _metaField;
	}
}
