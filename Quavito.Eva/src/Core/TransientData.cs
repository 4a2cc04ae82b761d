/*
 * Holds the data of a transient instance: the instance itself, which must not be null, and a
 * deleted flag that starts false.
 */
using System;

namespace Quavito.Eva.Core {
	/// <summary>
	/// Transient data
	/// </summary>
	internal class TransientData : BaseData {

		private object _instance = null;

		public override object Instance {
			get {
				return _instance;
			}
		}

		private bool _isDeleted = false;

		public override bool IsDeleted {
			get {
				return _isDeleted;
			}
		}

		public override bool IsValid {
			get {
				return true;
			}
		}

		/// <summary>Initializes a new instance of the TransientData class.</summary>
		public TransientData(IMetaClass metaClass, object instance) : base(metaClass) {
			if(instance == null) {
				throw new ArgumentNullException("instance");
			}
			_instance = instance;
		}

		/// <summary>
		/// TransientMetaClass.InternalDeleteInstance sets this flag before it raises the deleted
		/// event, so handlers already see IsDeleted as true.
		/// </summary>
		internal void InternalSetDeleted() {
			_isDeleted = true;
		}
	}
}
