using System.Collections;

using ixneVio.BaseLib;
using ixneVio.Api;
using Quavito.Eva.Core;
using ixneVio.Data;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Document holding the LookupValueItems of a LookupTable.
	/// </summary>
	public class LookupValueDocument : IMapObjectRoot, IMapObjectItem
	{
		/// <summary>
		/// Defines the LookupTable of the LookupValueItems
		/// </summary>
		public LookupTableHeader LookupTable;

		/// <summary>
		/// The LookupValueItems
		/// </summary>
		[MapListType(typeof(LookupValueItem))]
		public ArrayList LookupValueItem;
	}

	/// <summary>
	/// Defines the LookupTable for the LookupValueItems
	/// </summary>
	public class LookupTableHeader : IMapObjectItem
	{
		/// <summary>
		/// Name of the LookupTable
		/// </summary>
		[MapRequired()]
		public string Name;
	}

	/// <summary>
	/// LookupValues to be written on LookupTableValueProvider
	/// </summary>
	public class LookupValueItem : IMapObjectItem
	{
		/// <summary>
		/// The key and description pairs map lookup-table keys to value-provider keys.
		/// </summary>
		public string LookupTableKey;
		public string LookupTableKeyDescription;
		public string ValueProviderKey;
		public string ValueProviderKeyDescription;
	}

	/// <summary>
	/// Receives LookupValueDocuments and books them.
	/// </summary>
	public class LookupValeItemBackendObjectReceiver : IBackendObjectReceiver, IAppBoundObject, ixneVio.Api.ILoggingObject
	{
		
		private ixneVio.Data.Application _app;
		private ILogContext _lc;

		/// <summary>
		/// App
		/// </summary>
		public ixneVio.Data.Application App
		{
			get	{	return _app; }
			set	{	_app = value; }
		}

		/// <summary>
		/// ReceiveObject
		/// </summary>
		/// <param name="backendObject">backend object instance</param>
		/// <returns>true</returns>
		public bool ReceiveObject(object backendObject)
		{
			// A new services object is made on each call with the current App and Log, so both
			// must be set before objects arrive.
			LookupValueItemServices lkis = new LookupValueItemServices(App, Log);
			// A backend object that is not a LookupValueDocument is passed on as null.
			return lkis.BookLookupValueItemDocument(backendObject as LookupValueDocument);
		}
		
		/// <summary>
		/// LogContext
		/// </summary>
		public ILogContext Log
		{
			get	{	return _lc; }
			set	{	_lc = value; }
		}
	}
}
