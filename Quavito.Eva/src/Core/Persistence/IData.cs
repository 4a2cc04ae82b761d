using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.DbAdapter;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>
	/// Persistent state of one object, tracking load, change and null per field.
	/// </summary>
	public interface IData
	{
		/// <summary>
		/// Will be called if the value of a field changes.
		/// </summary>
		event DataChangingEventHandler Changing;

		/// <summary>
		/// Will be called after changes of fields in this instance.
		/// </summary>
		event DataChangedEventHandler Changed;

		/// <summary>
		/// Raised after this instance's changes were committed.
		/// </summary>
		event DataEventHandler ChangeCommitted;

		/// <summary>
		/// Raised after this instance was reloaded from storage.
		/// </summary>
		event DataEventHandler Refreshed;

		/// <summary>
		/// Raised after this instance's changes were undone.
		/// </summary>
		event DataEventHandler RolledBack;

		/// <summary>
		/// Can be used to testify if a field was loaded or not. If not there is no data in it and so we don't know the field's value.
		/// </summary>
		bool IsLoaded(MetaField field);

		/// <summary>
		/// Can be used to testify if a field was loaded or not. If not there is no data in it and so we don't know the field's value.
		/// </summary>
		bool IsLoaded(string fieldName);

		/// <summary>
		/// Checks if this field was changed after a "load" or a "create".
		/// </summary>
		bool IsModified(MetaField field);

		/// <summary>
		/// Checks if this field was changed after a "load" or a "create".
		/// </summary>
		bool IsModified(string fieldName);
		
		/// <summary>
		/// Checks if this instance was changed after a "load" or a "create".
		/// </summary>
		bool IsModified();

		/// <summary>This field/attribute is unknown - NULL </summary>
		bool IsNull(MetaField field);

		/// <summary>This field/attribute is unknown - NULL </summary>
		bool IsNull(string fieldName);

		/// <summary>
		/// Marks the instance for deletion; IsDeleted then reflects it.
		/// </summary>
		void Delete();

		/// <summary>
		/// Indicates that all changes done to object as objectset or "Instance.DataField", in case of listening to MetaField events, have to be commited.
		/// </summary>
		void SetChanged();

		bool IsDeleted {get;}

		bool IsValid {get;}

		/// <summary>
		/// Use this indexer if you have name of the field as a string e.g. "Name" for "Vendor.Name".
		/// </summary>
		object this[string fieldName] {get;set;}
		
		/// <summary>
		/// Same as the string indexer but addressed by field metadata.
		/// </summary>
		object this[MetaField field] {get;set;}
		
		/// <summary>
		/// Business object backed by this data.
		/// </summary>
		object Instance{get;}

		MetaClass MetaClass{get;}

		Context Context{get;}
	}
}
