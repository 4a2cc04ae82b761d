using System;
using Quavito.Eva;

namespace Quavito.Eva
{
	/// <summary>
	/// Specifies the type of change that is or has occurred.
	/// </summary>
	public enum ChangeType{Set, Reset, Add, Remove, Initialize, Inserted, Modified, InternalAdd, InternalDelete, InternalReplace};

	/// <summary>
	/// Defines the modes of concurrency checking.
	/// </summary>
	public enum ConcurrencyMode 
	{
		/// <summary>
		/// Should be automatically determined by the framework.
		/// </summary>
		Default,
		/// <summary>
		/// Check concurrency with a where clause.
		/// </summary>
		WhereClause       = 0x00000003,
		/// <summary>
		/// Use the object's timestamp.
		/// </summary>
		TimeStamp         = 0x00000004,
		/// <summary>
		/// No concurrency checking.
		/// </summary>
		None              = 0x00000005,
		/// <summary>
		/// Use optimized concurrency checking.
		/// </summary>
		Optimized         = 0x00000006
  }

	/// <summary>
	/// Defines the valid constraint types.
	/// </summary>
	public enum ConstraintType
	{
		/// <summary>
		/// Undefined is the default (zero) value.
		/// </summary>
		Undefined,
		Unique
	}

	/// <summary>
	/// Defines the valid field types in the Eva framework.
	/// </summary>
	public enum EvaFieldType
	{
		/// <summary>
		/// Persistent, transient and view fields are the three kinds a meta-field can be.
		/// </summary>
		EvaPersistentField,
		EvaTransientField,
		EvaViewField
	}

	/// <summary>
	/// Defines the event emit behavior.
	/// </summary>
	public enum EventEmitType {EmitEvents, HideEvents, ParentSetting}

	/// <summary>
	/// Defines the possible format types.
	/// </summary>
	public enum FormatType{Display, Edit, Value, Text, Default, Storage, Internal, External, String}

	/// <summary>
	/// Defines the initializer types in the framework.
	/// </summary>
	public enum InitializerType{Create, Commit, AutoIncrement}

	/// <summary>
	/// Defines the valid meta class types in the Eva framework.
	/// </summary>
	public enum MetaClassType {Independent, Composite}

	/// <summary>
	/// Defines the possible types of methods.
	/// </summary>
	public enum MethodType
	{
		/// <summary>
		/// Undefined is the default (zero) value; Custom covers methods outside the named kinds.
		/// </summary>
		Undefined,
		Create,
		Initialize,
		Delete,
		Add,
		Remove,
		Refresh,
		CanCreate,
		CanDelete,
		CanAdd,
		CanRemove,
		CanChange,
		OnCommit,
		OnInsert,
		OnUpdate,
		Custom
	}

	/// <summary>
	/// Defines possible query state.
	/// </summary>
	public enum QueryStateType { Active, All, Inactive }

	/// <summary>
	/// Defines possible query source.
	/// </summary>
	public enum QuerySearchType { DefaultQuery, SourceQuery, CacheQuery }

	/// <summary>
	/// Defines the possible relationship types in the Eva framework.
	/// </summary>
	public enum RelationshipType {Aggregation, Association}

	/// <summary>
	/// Defines the possible resource types available.
	/// </summary>
	public enum ResourceType {String, Icon, Image, Binary}

	/// <summary>
	/// Defines the options for sorting.
	/// </summary>
	public enum SortType {Ascending, Descending}

	/// <summary>
	/// Defines the urgency types in the framework.
	/// </summary>
	public enum UrgencyType {Error, Warning, FatalError, Information}

	/// <summary>
	/// Defines the validator types in the framework.
	/// </summary>
	public enum ValidatorType {Change, Commit}
}
