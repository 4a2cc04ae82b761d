/*
 * String constants used as base ids by the meta-class and meta-field commands; MetaFieldDelete is
 * also the id of MetaFieldDeleteAllCommand.
 */
using Quavito.Services.Commands;

namespace Quavito.Eva.Core.Commands
{
	public sealed class CommandId
	{
		public const string MetaFieldCreate = "metaFieldCreate";
		public const string MetaFieldDelete = "metaFieldDelete";
		public const string MetaFieldRemove = "metaFieldRemove";
		public const string MetaFieldUnassign = "metaFieldUnassign";
		public const string MetaFieldRemoveAll = "metaFieldRemoveAll";
		public const string MetaClassCreate = "metaClassCreate";
		public const string MetaClassDelete = "metaClassDelete";
	}
}
