/*
 * Tells an object built by a factory which meta class, and optionally which meta field, asked for
 * it. Application is read through the requesting meta class.
 */
using System;

namespace Quavito.Eva.Core
{
	public class CreationContext
	{
		private readonly IMetaClass _requestingMetaClass = null;
		private readonly IMetaField _requestingMetaField = null;

        /// <summary>
        /// Application is looked up through the class on each call.
        /// </summary>
        public Application Application { get { return _requestingMetaClass.Application; } }
		public IMetaClass RequestingMetaClass { get { return this._requestingMetaClass; } }
		public IMetaField RequestingMetaField { get { return this._requestingMetaField; } }

		// RequestingMetaClass
		public CreationContext(IMetaClass metaClass)
		{
			if (metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}
			
			this._requestingMetaClass = metaClass;
		}

		// RequestingMetaField && RequestingMetaClass
		public CreationContext(IMetaField metaField)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}
	
			// The class is taken from the field, so Application and RequestingMetaClass also work
			// for a field-based context.
			this._requestingMetaClass = metaField.MetaClass;
			this._requestingMetaField = metaField;
		}
	}
}
