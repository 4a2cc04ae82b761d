/*
 * Wraps one arbitrary object in a single-element set so the framework can present it through the
 * managed Instances relation; the set exists only after Initialize runs.
 */
using Quavito;
using Quavito.Collections;
using Quavito.Eva;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Goma.Attributes;

using ixneVio.Api;

namespace ixneVio.Data
{
	#region PropertyEditor
	[ManagedClass(Application=typeof(Application))]
	public class PropertyEditor
	{
		#region Fields
		[Quavito.Goma.Attributes.DataField]
		private IData	_data;
		private ISet	_instanceSet;
		#endregion

		public Application Application
		{
			get { return (Application) _data.Application; }
		}

		#region Instances
		[ManagedField(ProxyField=true)]
		[Relationship(typeof(IPropertyEditorDummy), Relation=true)]
		public IReadSet Instances
		{
			// Returns null until Initialize has run, because _instanceSet is created only there.
			get {return _instanceSet;}
		}
		#endregion

		[ManagedMethod(MethodType.Initialize)]
		public void Initialize(object o)
		{
			// Each call replaces any earlier set, so Instances holds just the last object passed.
			this._instanceSet = new Set();
			this._instanceSet.Insert(o);
		}


        /// <summary>
        /// Sub Class that contains constants for the names of managed fields.
        /// </summary>
		public class Fields
		{
            /// <summary>The name for the Instances field</summary>
			public const string Instances = "Instances";
		}
	}
	#endregion
}
