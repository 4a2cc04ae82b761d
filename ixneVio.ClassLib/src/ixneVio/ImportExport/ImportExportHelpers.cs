/*
 * Looks up an object by one field value and, when it exists, settles whether it may be
 * overwritten. It stores the found object and hands out a fresh ImportArgs. In Ask mode it raises
 * the caller's OnObjectExists handlers, and a Yes-to-all or No-to-all answer becomes a lasting
 * Overwrite or NeverOverwrite mode in the caller's field.
 */
using Quavito.Collections;
using ixneVio.Data;

namespace ixneVio.ImportExport
{
	/// <summary>
	/// Gemeinsame Funktionalitäten
	/// </summary>
	public class ImportExportHelpers
	{
		public ImportExportHelpers()
		{
		}
		public static bool CheckIfObjectExists(IReadSet irs, string field, object val, ixneVio.Data.Application app, ref object o, ref ImportArgs importEventArgs, ref ImportExportRepository.Mode importMode, ref ixneVio.ImportExport.DelImport OnObjectExists, object oClass)
		{
			object found = app.FindObject(irs, field, val);
			if(found != null)
			{
				o = found;
				importEventArgs = new ImportArgs();
				//nachfragen, ob ueberschrieben werden darf
				if(importMode == ImportExportRepository.Mode.Ask && OnObjectExists != null)
				{
					OnObjectExists(oClass , importEventArgs);
					if(importEventArgs.YesToAll)
					{
						importMode = ImportExportRepository.Mode.Overwrite;
					}
					else if(importEventArgs.NoToAll)
					{
						importMode = ImportExportRepository.Mode.NeverOverwrite;
					}
					else
					{
						importMode = ImportExportRepository.Mode.Ask;
					}
				}
				return true;
			}
			// When nothing is found, o and importEventArgs are left as the caller passed them.
			return false;
		}

	}
}
