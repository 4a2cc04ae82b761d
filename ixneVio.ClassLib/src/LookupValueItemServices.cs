/*
 * Books the items of a LookupValueDocument into a lookup table and into the value provider of that
 * table's type, all inside one write transaction. BookLookupValueItemDocument stores the document
 * and table name in fields. HandleLookupValueItemDocument then finds the table by name, loads the
 * existing entries of the table and the provider into hashtables, and books the items in order.
 * Each item first gets a value provider entry, reused by key or newly created, and then a lookup
 * table entry linked to it. The first failing item or any exception rolls back the whole
 * transaction; otherwise it commits.
 */
using System;
using System.Collections;
using ixneVio.Api;
using ixneVio.Data;
using Quavito.Collections;

namespace ixneVio.ClassLib
{
	public class LookupValueItemServices
	{
		private Document _document = null;
		private LookupValueDocument _lookupValueDocument = null;

		private ixneVio.Data.Application _app = null;
		private LookupTableValueProvider _vp = null;
		/// <summary>
		/// Value provider entries looked up by ValueProviderKey. Entries created during booking are
		/// added here, so a key repeated later in the same document reuses the first entry.
		/// </summary>
		private Hashtable _htVpEntries = null;
		private string _lookupTableName = null;
		private LookupTable _lt = null;
		private Hashtable _htLtEntries = null;
		/// <summary>
		/// When set by the Node constructor, GetLookupTable searches this node's lookup table types
		/// instead of those of _app.Node.
		/// </summary>
		private Node _n = null;
		private ILogContext _logContext = null;

		public LookupValueItemServices (ixneVio.Data.Application app, ILogContext lc)
		{
			_logContext = lc;
			_app = app;
		}//end CTOR

		public LookupValueItemServices (Node n, ILogContext lc)
		{
			_logContext = lc;
			_n = n;
			_app = _n.Application;
		}//end CTOR

		private ILogContext Log
		{
			get { return  this._logContext; }
		}


		/// <summary>
		/// Only the table's name is taken from lvDoc. The table itself is looked up again by that
		/// name. Returns false if the table or value provider is missing, if any item fails, or if
		/// an exception is thrown.
		/// </summary>
		public bool BookLookupValueItemDocument(LookupValueDocument lvDoc)
		{
			_lookupValueDocument = lvDoc;
			_lookupTableName = lvDoc.LookupTable.Name;
			return HandleLookupValueItemDocument();
		}	//end bookLookupValueItemDocument


		public bool BookLookupValueItemDocument(LookupValueDocument lvDoc, Document doc)
		{
			_document = doc;
			return BookLookupValueItemDocument(lvDoc);
		}	//end bookLookupValueItemDocument



		private bool HandleLookupValueItemDocument()
		{
			// Progress is reported only when i is 0, 100, 200 and so on. With 250 items the last
			// value reported is 200.
			Log.StartProgressAction(0, _lookupValueDocument.LookupValueItem.Count);

			bool res = true;
			int i = 0;

			/*** Use Transaction ***/
			using ( Quavito.Eva.Core.ITransaction t = _app.WriteTransaction())
			{
				try
				{
					_lt = GetLookupTable();

					// Returning false here leaves the using block without calling Commit or
					// Rollback, and EndProgressAction is skipped.
					if (_lt == null)
					{
						Log.Error("Unable to get the LookupTable: {0} in [{1}]",	_lookupTableName, "bookValueProviderEntry.bookItem");
						return false;
					}

					_vp = _lt.LookupTableType.ValueProvider;
					if (_vp == null)
					{
						Log.Error("Unable to get the correspondant ValueProvider in [bookValueProviderEntry.bookItem]");
						return false;
					}

					// Must run after _lt and _vp are set, because it reads their Entries.
					GetEntries();

					for (i = 0; i < _lookupValueDocument.LookupValueItem.Count; i++) 
					{
						// The `as` cast turns any element that is not a LookupValueItem into null.
						// bookValueProviderEntry reports that as an error, which stops the loop
						// like any other failed item.
						if (!bookItem(_lookupValueDocument.LookupValueItem[i]as LookupValueItem)) 
						{
							res = false;
							break;
						}
						if ((i % 100) == 0) 
						{
							Log.Progress = i;
						}
					}
				}
				catch (Exception ex)
				{
					Log.Exception(ex);
					res = false;
				}
				// One failed item also undoes the items booked before it.
				if (res)
				{
					t.Commit();
				}
				else
				{
					t.Rollback();
				}
			}
			Log.EndProgressAction();
			return res;
		}//end HandleLookupValueItemDocument



		private void GetEntries()
		{
			_htLtEntries = _app.GetHashtable(this._lt.Entries, "Key");
			_htVpEntries = _app.GetHashtable(this._vp.Entries, "Val");
		}//end GetEntries



		/// <summary>
		/// Returns the first table whose Name matches, searching every lookup table type in
		/// iteration order. Returns null if no table matches.
		/// </summary>
		private LookupTable GetLookupTable()
		{
			IReadSet read_set = null;

			if (this._n != null) 
			{
				read_set = _n.LookupTableTypes;
			}
			else {
				read_set = _app.Node.LookupTableTypes;
			}

			foreach (LookupTableType ltt in read_set) 
			{
				foreach (LookupTable lt in ltt.LookupTables) 
				{
					if (lt.Name == _lookupTableName) 
					{
						return lt;
					}
				}
			}
			return null;
		}//end GetLookupTable



		/// <summary>
		/// Failures of either booking are logged and return false, so one bad item stops the loop
		/// and causes a rollback.
		/// </summary>
		protected bool bookItem(LookupValueItem lvi)
		{
			//*** HANDLE VALUE_PROVIDER_ENTRY TABLE ***

			LookupTableValueProviderEntry vpe = null;
			string Message = null;
			// vpe is passed by ref so that the entry found or created here is the one the lookup
			// table entry links to.
			if (!bookValueProviderEntry(lvi, ref vpe, ref Message))
			{
				Log.Error("Unable to write ValueProviderEntry to DataBase: {0}  {1} ", lvi.ValueProviderKey, Message);
				return false;
			}

			//*** HANDLE LOOKUP_TABLE_ENTRY TABLE ***

			if (!bookLookupTableEntry(lvi, vpe, ref Message))
			{
				Log.Error("Unable to write LookupTableEntry to DataBase: {0}  {1} ", lvi.LookupTableKey, Message);
				return false;
			}

			return true;
		}//end BookItem


		private bool bookValueProviderEntry(LookupValueItem lvi, ref LookupTableValueProviderEntry vpe, ref string Message)
		{
			try
			{
				if (lvi == null || lvi.ValueProviderKey == null)
				{
					throw new Exception("Unable to get LookupValueItem or lvi.ValueProviderKey [LookupValueItemServices.bookValueProviderEntry]");
				}

				// The Hashtable indexer yields null for an unknown key, and that leads to the
				// creation branch below.
				vpe = _htVpEntries[lvi.ValueProviderKey] as LookupTableValueProviderEntry;

				//it it already exist, we just update possibly new description-fields
				if (vpe != null)
				{
					//update values_provider_table descr
					if ((lvi.ValueProviderKeyDescription != null) && (lvi.ValueProviderKeyDescription != string.Empty) 
						&& (vpe.Description != lvi.ValueProviderKeyDescription))
					{
						vpe.Description = lvi.ValueProviderKeyDescription;
					}
				}
				else
				{
					//create new vpe
					vpe = _vp.CreateEntry();
					vpe.Val = lvi.ValueProviderKey;

					if ((lvi.ValueProviderKeyDescription != null) && (lvi.ValueProviderKeyDescription != string.Empty))
					{
						vpe.Description = lvi.ValueProviderKeyDescription;
					}
					// Registering the new entry means a later item with the same ValueProviderKey
					// takes the branch above instead of creating another entry.
					_htVpEntries.Add(lvi.ValueProviderKey, vpe);
				}
				return true;
			}
			catch (Exception ex)
			{
				Message = ex.Message;
				return false;
			}
		}//end bookValueProviderEntry


		private bool bookLookupTableEntry(LookupValueItem lvi, LookupTableValueProviderEntry vpe, ref string Message)
		{
			LookupTableEntry lte = null;

			try
			{
				if (lvi == null || lvi.LookupTableKey == null)
				{
					throw new Exception("Unable to get LookupValueItem or lvi.LookupTableKey [LookupValueItemServices.bookLookupTableEntry]");
				}

				lte = _htLtEntries[lvi.LookupTableKey] as LookupTableEntry;

				//not existent, new entry
				if (lte == null)
				{
					lte = _lt.CreateEntry();
					lte.Key = lvi.LookupTableKey;
					// Only new entries get LastRequested, set to today's date without the time of
					// day.
					lte.LastRequested = DateTime.Now.Date;
				}

				// Always relinks, so an existing key is pointed at this item's value provider
				// entry.
				lte.ValueEntry = vpe;

				// A null or empty description never overwrites an existing one.
				if ((lvi.LookupTableKeyDescription != null) && (lvi.LookupTableKeyDescription != string.Empty))
				{
					lte.Description = lvi.LookupTableKeyDescription;
				}
				return true;
			}
			catch (Exception ex)
			{
				
				Message = ex.Message;
				return false;
			}
		}//end bookLookupTableEntry
	} //end class LookupValueItemServices
}
