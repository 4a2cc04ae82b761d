/*
 * Pairs a file with a delete flag, and deletes the file through DeleteRecord only when that flag
 * was set.
 */
using System.IO;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// Summary description for TempFileRecord.
	/// </summary>
	internal class TempFileRecord
	{
		private FileInfo _info;
		private bool _delete;
		
		public TempFileRecord(FileInfo fi, bool delete)
		{
			_info = fi;
			_delete = delete;
		}

		public void DeleteRecord()
		{
			if(_delete)
			{				
				_info.Delete();
			}
		}
	}
}
