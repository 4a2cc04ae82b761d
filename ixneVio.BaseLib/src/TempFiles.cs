namespace ixneVio.BaseLib
{
	/// <summary>
	/// This object is used to keep track of temporary files.
	/// </summary>
	public class TempFiles
	{
		bool _ignoreFileExceptions;
		System.Collections.ArrayList _fileRecords;
		System.IO.DirectoryInfo _tempDir;

		public TempFiles(string tempDir): this(tempDir, true) {}

		/// <summary>
		/// Creates a record for tracking temp files, which are deleted by calling Delete.
		/// If the directory passed in does not exist, it will be created.
		/// </summary>
		/// <param name="tempDir">directory to use for temp files.</param>
		/// <exception cref="System.UnauthorizedAccessException">if access not granted to folder specified</exception>
		/// <exception cref="System.IO.IOException">if directory not created</exception>
		/// <exception cref="System.Security.SecurityException">no access to the file or directory</exception>
		/// <exception cref="System.IO.PathTooLongException">path too long</exception>
		/// <exception cref="ArgumentNullException">empty or null path</exception>
		public TempFiles(string tempDir, bool createDir)
		{
			// Failures while deleting are ignored by default; set IgnoreFileExceptions to false to
			// have Delete rethrow them.
			_ignoreFileExceptions = true;

			System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(tempDir);
			// A missing folder is created here, so files made later in it do not fail for lack of
			// a directory.
			if(!dir.Exists)
				dir.Create();

			_tempDir = dir;
			_fileRecords = new System.Collections.ArrayList();
		}


		/// <summary>
		/// Record an existing file to be tracked for deletion.
		/// Files that do not exist are ignored.
		/// </summary>
		/// <param name="fullFileName">file to track as a temporary file that we have created</param>
		public void AddFile(string fullFileName)
		{
			System.IO.FileInfo file = new System.IO.FileInfo(fullFileName);
			if(!file.Exists)
				return;
			// Only a file that exists at the time of the call is recorded; a missing one is
			// skipped without error.
			_fileRecords.Add(new TempFileRecord(file, true));
		}

		/// <summary>
		/// Create a unique file with the specified extension in the temp directory and track it for deletion.
		/// </summary>
		/// <param name="ext">extension to put on the file</param>
		/// <returns>full path of file name slected</returns>
		public string AddExtension(string ext)
		{
			System.IO.FileInfo file=null;
			string tryFileName=null;

			// Draw new names until one is not on disk; "N" gives 32 hex digits with no dashes, so
			// ext "xml" yields a 36-character file name.
			do
			{
				System.Guid guid = System.Guid.NewGuid();
				tryFileName = string.Format("{0}/{1:N}.{2}", _tempDir.FullName, guid, ext);
			}
			while (System.IO.File.Exists(tryFileName));

			file = new System.IO.FileInfo(tryFileName);
			// Creating and closing at once leaves the returned path existing and not held open.
			file.Create().Close();
			_fileRecords.Add(new TempFileRecord(file, true));
			
			return file.FullName;
		}


		/// <summary>
		/// Create and open a new file stream for a unique file in the temp directory
		/// and track the file for deletion.
		/// </summary>
		/// <param name="ext">extension caller like on new file</param>
		/// <returns>stream opened on the new file</returns>
		public System.IO.Stream GetNewFileStream(string ext)
		{
			System.IO.FileInfo file=null;
			string tryFileName=null;

			do
			{
				System.Guid guid = System.Guid.NewGuid();
				tryFileName = string.Format("{0}/{1:N}.{2}", _tempDir.FullName, guid, ext);
			}
			while (System.IO.File.Exists(tryFileName));

			file = new System.IO.FileInfo(tryFileName);
			// Recorded before Create, so the path is tracked even if opening throws. The caller
			// owns the stream and should close it before Delete.
			_fileRecords.Add(new TempFileRecord(file, true));
			return file.Create();
		}


		public void Delete()
		{
			// When a failure is rethrown, the loop stops and Clear is skipped, so every record
			// stays for a later call.
			foreach (TempFileRecord fr in _fileRecords)
			{
				try
				{
					fr.DeleteRecord();
				}
				catch
				{
					if(!IgnoreFileExceptions)
						throw;
					
				}
			}

			_fileRecords.Clear();
		}

		public bool IgnoreFileExceptions
		{
			get
			{
				return _ignoreFileExceptions;
			}
			set
			{
				_ignoreFileExceptions = value;
			}
		}
	}
}
