/*
 * Immutable request that targets either a meta class or a meta field. The constructor used sets
 * RequestType and fills the matching property, leaving the other property null.
 */
using System;

namespace Quavito.Eva.Core
{
	public sealed class CommandRequest
	{
		private readonly CommandRequestType _requestType;
		private readonly IMetaClass _metaClass;
		private readonly IMetaField _metaField;

		public CommandRequest(IMetaClass metaClass)
		{
			if (metaClass == null)
			{
				throw new ArgumentNullException("metaClass");
			}

			// Only MetaClass is set here, so MetaField reads null for a Class request.
			this._requestType = CommandRequestType.Class;
			this._metaClass = metaClass;
		}

		public CommandRequest(IMetaField metaField)
		{
			if (metaField == null)
			{
				throw new ArgumentNullException("metaField");
			}

			// Only MetaField is set here; MetaClass stays null and is not derived from the field.
			this._requestType = CommandRequestType.Field;
			this._metaField = metaField;
		}

		public CommandRequestType RequestType
		{
			get
			{
				return this._requestType;
			}
		}

		public IMetaClass MetaClass
		{
			get
			{
				return this._metaClass;
			}
		}

		public IMetaField MetaField
		{
			get
			{
				return this._metaField;
			}
		}
	}
}
