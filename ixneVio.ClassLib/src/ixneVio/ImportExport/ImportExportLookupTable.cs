/*
 * Copies lookup table types, their tables and their entries to and from an ExternalLookupTable
 * dump. Export nests one type dump per selected type, one table dump per table and one entry dump
 * per entry; a single table can also be exported inside a one-item type list. Import matches types
 * by name in the node, tables by name in their type and entries by key, updating matches and
 * creating the rest, with overwrite questions going through
 * ImportExportHelpers.CheckIfObjectExists. The overwrite mode, last answer and found object live
 * in fields, so an all-answer given for a type also covers its tables and later imports on this
 * instance.
 */
using System;
using System.Collections;
using ixneVio.Data;
using ixneVio.BaseLib;
using Quavito.Eva.Core;
using Quavito.Collections;
using System.Windows.Forms;

namespace ixneVio.ImportExport
{
	/// <summary>
	/// Export-/Import-Funktionen für LookupTables
	/// </summary>
	public class ImportExportLookupTable
	{		
		private DelImport _onObjectExists;
		public event ixneVio.ImportExport.DelImport OnObjectExists
		{
			add 
			{
				_onObjectExists = (ixneVio.ImportExport.DelImport)System.Delegate.Combine(_onObjectExists, value);
			}
			remove 
			{
				_onObjectExists = (ixneVio.ImportExport.DelImport)System.Delegate.Remove(_onObjectExists, value);
			}
		}
		private ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.Ask; //von ImportExportRepository

		private ArrayList _alLTs;
		private ExternalLookupTable _elt;
		private ixneVio.Data.Application _app;
		private ixneVio.Data.Node _node;
		private ixneVio.Data.LookupTableType _lt;

		private ImportArgs _importEventArgs;
		private object _o;

		public ImportExportLookupTable(ixneVio.Data.Application app)
		{
			_elt = new ExternalLookupTable();
			_node = app.Node;
			_app = app;
		}
		/// <summary>
		/// Exact type checks: a LookupTableType, Node or LookupTable sets _node and _app, a table's
		/// node being taken from its type; any other object leaves them null.
		/// </summary>
		public ImportExportLookupTable(System.Object obj)
		{
			_elt = new ExternalLookupTable();
			if(obj.GetType() == typeof(ixneVio.Data.LookupTableType)) 
			{
				ixneVio.Data.LookupTableType lt = obj as ixneVio.Data.LookupTableType;
				_node = lt.Node;
				_app = lt.Application;
				_lt = lt;
			}
			else if(obj.GetType() == typeof(ixneVio.Data.Node)) 
			{
				ixneVio.Data.Node n = obj as ixneVio.Data.Node;
				_node = n;
				_app = n.Application;
			}
			else if(obj.GetType() == typeof(ixneVio.Data.LookupTable)) 
			{
				ixneVio.Data.LookupTable lt = obj as ixneVio.Data.LookupTable;
				_node = lt.LookupTableType.Node;
				_app = lt.Application;
			}
		}
		/// <summary>
		/// Only this constructor fills the type list used by the parameterless ExportLookupTable;
		/// it does not set _node.
		/// </summary>
		public ImportExportLookupTable(System.Collections.ArrayList alLTs, ixneVio.Data.Application app)
		{
			_elt = new ExternalLookupTable();
			_alLTs = alLTs;
			_app = app;
		}
		
		/// <summary>
		/// Dump erzeugen
		/// </summary>
		/// <returns></returns>
		public ExternalLookupTable ExportLookupTable()
		{
			_elt.LookupTableTypeListe = new ArrayList();
			try
			{
				//für jedes Objekt der eben erzeugten Dump-Liste eine Export-Liste bilden
				using (ITransaction tr = _app.ReadTransaction())
				{
					LookupTableTypeDump lttd;
					ixneVio.Data.LookupTableType lt;
					foreach(object o in _alLTs)
					{
						lt = o as ixneVio.Data.LookupTableType;
						lttd = new LookupTableTypeDump();
						lttd.LookupTableListe = new ArrayList();
						_elt.LookupTableTypeListe.Add(lttd);
						lttd.Name = lt.Name;
						lttd.ValueProviderName = lt.ValueProvider.Name;
						lttd.AutoAddNewTables = lt.AutoAddNewTables;
						lttd.AutoAddKeysDefault = lt.AutoAddKeysDefault;
						// Overload resolution picks the private method, which adds each table of
						// this type, with its entries, to the new type dump.
						ExportLookupTable(lt, lttd);
					}
				}
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return _elt;
		}
		private void ExportLookupTable(ixneVio.Data.LookupTableType ltType, LookupTableTypeDump lttd)
		{
			LookupTableDump ltd;
			foreach(ixneVio.Data.LookupTable lt in ltType.LookupTables)
			{
				ltd = new LookupTableDump();
				ltd.LookupTableEntryListe = new ArrayList();
				lttd.LookupTableListe.Add(ltd);
				ltd.Name = lt.Name;
				ltd.LookupTableTypeName = lt.LookupTableType.Name;
				ltd.Public = lt.Public;
				ltd.AutoAddKeys = lt.AutoAddKeys;
				ExportLookupTableEntry(lt, ltd);
			}
		}
		/// <summary>
		/// Exports one table without a read transaction. The wrapping type dump holds only this
		/// table and its Name and other fields stay unset; ImportLT(elt) finds the type through the
		/// table's LookupTableTypeName instead.
		/// </summary>
		public ExternalLookupTable ExportLookupTable(ixneVio.Data.LookupTable lt)
		{
			_elt.LookupTableTypeListe = new ArrayList();
			LookupTableTypeDump lttd = new LookupTableTypeDump();
			lttd.LookupTableListe = new ArrayList();
			LookupTableDump ltd = new LookupTableDump();
			ltd.LookupTableEntryListe = new ArrayList();
			_elt.LookupTableTypeListe.Add(lttd);
			lttd.LookupTableListe.Add(ltd);
			ltd.Name = lt.Name;
			ltd.LookupTableTypeName = lt.LookupTableType.Name;
			ltd.Public = lt.Public;
			ltd.AutoAddKeys = lt.AutoAddKeys;
			ExportLookupTableEntry(lt, ltd);
			return _elt;
		}
		private void ExportLookupTableEntry(ixneVio.Data.LookupTable lt, LookupTableDump ltd)
		{
			LookupTableEntryDump lted;
			foreach(ixneVio.Data.LookupTableEntry lte in lt.Entries)
			{
				lted = new LookupTableEntryDump();
				ltd.LookupTableEntryListe.Add(lted);
				lted.Key = lte.Key;
				lted.Description = lte.Description;
				lted.Val = lte.Val;
				lted.ValDescription = lte.ValDescription;
				lted.LookupTableName = lte.LookupTable.Name;
			}
		}
		/// <summary>
		/// Dump einlesen
		/// </summary>
		/// <param name="elt"></param>
		public void ImportLookupTable(ExternalLookupTable elt)
		{
			bool b = false;
			if(elt == null) 
			{
				return;
			}

			try
			{
				// The wait cursor is reset in the finally block, also when the import fails.
				Cursor.Current = Cursors.WaitCursor;
				using (ITransaction tr = _app.WriteTransaction())
				{
					ixneVio.Data.LookupTableType ltType;
					ixneVio.Data.LookupTableValueProvider ltValueProvider;
					foreach(LookupTableTypeDump lttd in elt.LookupTableTypeListe)
					{
						_o = null;
						b = ImportExportHelpers.CheckIfObjectExists(_node.LookupTableTypes, "Name", lttd.Name, _app, ref _o, ref _importEventArgs, ref _importMode, ref _onObjectExists, this);
						// New names are always imported; existing types only when the mode is not
						// NeverOverwrite and the last answer was not No.
						if(!b || _importMode != ImportExportRepository.Mode.NeverOverwrite && !_importEventArgs.No)
						{
							ltType = _o as ixneVio.Data.LookupTableType;
							if(ltType == null) 
							{
								ltType = _node.CreateLookupTableType();
							}
							ltType.Name = lttd.Name;
							ltValueProvider = _app.FindObject(_node.ValueProviders, "Name", lttd.ValueProviderName) as ixneVio.Data.LookupTableValueProvider;
							ltType.ValueProvider = ltValueProvider;
							ltType.AutoAddNewTables = lttd.AutoAddNewTables;
							ltType.AutoAddKeysDefault = lttd.AutoAddKeysDefault;
							// Tables of the type are imported with the provider just assigned,
							// inside the same write transaction.
							ImportLT(lttd, ltType, ltValueProvider);
						}
					}
					tr.Commit();
				}//tr
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				Cursor.Current = Cursors.Default;

			}
		}
		/// <summary>
		/// Imports the tables of every type dump into the given type, using its value provider; it
		/// opens no transaction itself.
		/// </summary>
		public void ImportLT(ExternalLookupTable elt, ixneVio.Data.LookupTableType lTType)
		{
			foreach(LookupTableTypeDump lttd in elt.LookupTableTypeListe)
			{
				ImportLT(lttd, lTType, lTType.ValueProvider);
			}
		}
		/// <summary>
		/// Passing null makes the type and provider be looked up from the first table dump of each
		/// type dump.
		/// </summary>
		public void ImportLT(ExternalLookupTable elt)
		{
			foreach(LookupTableTypeDump lttd in elt.LookupTableTypeListe)
			{
				ImportLT(lttd, null, null);
			}
		}
		private void ImportLT(LookupTableTypeDump lttd, ixneVio.Data.LookupTableType lTType, ixneVio.Data.LookupTableValueProvider vProvider)
		{
			if(lttd.LookupTableListe == null) 
			{
				return;
			}

			ixneVio.Data.LookupTable lTable;
			bool b;
			foreach(LookupTableDump ltd in lttd.LookupTableListe)
			{
				lTable = null;
				b = false;
				_o = null;
				// Once set from the first table, lTType and vProvider keep their values for the
				// rest of this type dump, so later tables reuse that type even if their
				// LookupTableTypeName differs.
				if(lTType == null) 
				{
					lTType = _node.FindLookupTableTypeByName(ltd.LookupTableTypeName);
				}
				if(vProvider == null) 
				{
					vProvider = lTType.ValueProvider;
				}
				// The mode field is shared with the type-level check, so a Yes-to-all given for a
				// type also covers its tables.
				b = ImportExportHelpers.CheckIfObjectExists(lTType.LookupTables, "Name", ltd.Name, _app, ref _o, ref _importEventArgs, ref _importMode, ref _onObjectExists, this);
				if(!b || _importMode != ImportExportRepository.Mode.NeverOverwrite && !_importEventArgs.No)
				{
					lTable = _o as ixneVio.Data.LookupTable;
					if(lTable == null) 
					{
						lTable = lTType.CreateLookupTable();
					}
					lTable.LookupTableType = lTType;
					lTable.Name = ltd.Name;
					lTable.Public = ltd.Public;
					lTable.AutoAddKeys = ltd.AutoAddKeys;
					ImportLookupTableEntry(ltd, lTable, vProvider);
				}
			}
		}
		private void ImportLookupTableEntry(LookupTableDump ltd, ixneVio.Data.LookupTable lTable, ixneVio.Data.LookupTableValueProvider vProvider)
		{
			if(ltd.LookupTableEntryListe == null) 
			{
				return;
			}
			ixneVio.Data.LookupTableEntry lte;
			foreach(LookupTableEntryDump lted in ltd.LookupTableEntryListe)
			{
				// Entries are matched by key, so an existing key is updated and only unknown keys
				// are added.
				lte = lTable.FindEntry(lted.Key);
				if(lte == null) 
				{
					lte = lTable.CreateEntry();
				}
				lte.LookupTable = lTable;
				lte.Key = lted.Key; 
				lte.Description = lted.Description;
				// The value is restored by looking up Val in the provider; ValDescription from the
				// dump is not written back.
				lte.ValueEntry = vProvider.FindLookupEntry(lted.Val);
			}
		}

	}
}
