/*
 * Maps attachments and documents to .dat files under a configured root and opens, checks or
 * deletes those files. Attachments go under the message's entry path and a year-month folder of
 * its entry date; documents go under a Temp folder and the month of their message; both are named
 * by their Oid in "N" format. Initialize must run before any other call, since it loads the root
 * path, buffer size and directory cache. Every stream opener first ensures the parent directory
 * exists through CheckCreatePath, which shares one lock-guarded cache across calls. An attachment
 * may also keep an ".Original." copy beside its current file, and deletion removes both.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.Api;

namespace ixneVio.Server
{
	public class MessageStore : IMessageStore
	{
		ApiServer _apiServer;
		private string _messageStorePath ;
		private int _fileBufferSize ;
		/// <summary>
		/// Keys are directories already ensured; only whether a key is present is checked, never
		/// the stored value.
		/// </summary>
		private Hashtable _existingPaths;
	    
		public MessageStore (ApiServer ap)
		{
			_apiServer = ap;
		}

		public void Initialize ()
		{
			_messageStorePath = ServerConfig.MessageStorePath ;
			_fileBufferSize = ServerConfig.MessageStoreFileBufferSize ;
			_existingPaths = new Hashtable();
			CheckCreatePath (_messageStorePath, true);
		}

		/// <summary>
		/// Creates each missing directory level of the path once, then caches it so later calls for
		/// the same directory skip all file-system checks.
		/// </summary>
		private void CheckCreatePath (string path, bool path_is_directory)
		{
			if (! path_is_directory) path = Path.GetDirectoryName (path);
			bool isUnc = false;
			lock (_existingPaths)
			{
				if (_existingPaths[path] != null) return ;
				if (path.StartsWith (@"\\"))
				{		     
					isUnc = true;
				}
				string[] subPaths = path.Split (new char [] {Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar}, StringSplitOptions.RemoveEmptyEntries);
				// Splitting drops the leading "/", so absolute Unix paths keep their root here.
				string currentPath = path.StartsWith ("/") ? "/" : string.Empty;
				if (isUnc)
				{
					// For @"\\srv\share\a" the parts become "", @"\\srv\share" and "a", so the
					// share root is treated as one existing level and is never created on its own.
					subPaths[1] = @"\\" + subPaths[0] + @"\" + subPaths[1] ;
					subPaths[0] = string.Empty ;
				}
				foreach (string subPath in subPaths)
				{
					if (subPath == string.Empty) continue ;
					currentPath = currentPath + subPath ;
					if (! Directory.Exists (currentPath))
					{
						Directory.CreateDirectory (currentPath) ;
					}
					currentPath = currentPath + Path.DirectorySeparatorChar ;
				}
				// Cached only after every level exists; if CreateDirectory throws, nothing is
				// cached and the next call tries again.
				_existingPaths[path] = currentPath;
			}
		}
		/// <summary>
		/// Needs the concrete Data attachment type, because the cast result is used without a null
		/// check.
		/// </summary>
		public string CalculateFileName(IAttachment attch)
		{
			ixneVio.Data.Attachment att = attch as ixneVio.Data.Attachment ;
			ixneVio.Data.Message msg = att.Message ;
			StringBuilder filename = new StringBuilder ();
			filename.Append (_messageStorePath);
			filename.Append (Path.DirectorySeparatorChar) ;
			filename.Append (msg.EntryPath) ;
			filename.Append (Path.DirectorySeparatorChar) ;
			filename.Append(msg.EntryDate.ToString ("yyyyMM")) ;
			filename.Append (Path.DirectorySeparatorChar) ;
			filename.Append(att.Oid.ToString("N")) ;
			filename.Append(".dat") ;
			return filename.ToString() ;
		}

		public string CalculateFileName(IDocument doc)
		{
			ixneVio.Data.Document document = doc as ixneVio.Data.Document ;
			// The date comes from the message that owns the document's interchange attachment, so
			// a document shares its month folder with that message.
			DateTime msgDate = document.Interchange.Attachment.Message.EntryDate ;
			StringBuilder filename = new StringBuilder ();
			filename.Append (_messageStorePath);
			filename.Append (Path.DirectorySeparatorChar) ;
			filename.Append ("Temp");
			filename.Append (Path.DirectorySeparatorChar) ;
			filename.Append(msgDate.ToString ("yyyyMM")) ;
			filename.Append (Path.DirectorySeparatorChar) ;
			filename.Append(document.Oid.ToString("N")) ;
			filename.Append(".dat") ;
			return filename.ToString () ;
		}

		public Stream OpenCreationStream(IAttachment a)
		{
			return InternalOpenCreationStream (CalculateFileName(a));
		}

		public Stream OpenReadStream(IAttachment a)
		{
			return InternalOpenReadStream (CalculateFileName (a)) ;
		}
		public Stream OpenStream(IAttachment a)
		{
			return InternalOpenStream(CalculateFileName(a));
		}
		
		public Stream OpenNewVersionCreationStream(IAttachment a)
		{
			string fn = CalculateFileName (a);
			string originalFn = GetOriginalFileName (fn) ;
			// The first version is kept as the original; a later new version replaces the current one.
			if (File.Exists (fn) && ! File.Exists (originalFn))
			{
				// The file is moved only while no original exists, so later versions overwrite the
				// current file and the original stays the first one.
				File.Move (fn, originalFn) ;
			}
			return InternalOpenCreationStream(fn);
		}

		public Stream OpenOriginalReadStream (IAttachment a)
		{
			// Falls back to the current file when no new version was ever created.
			string fn = CalculateFileName (a) ;
			string original = GetOriginalFileName (fn) ;
			if (File.Exists (original))
			{
				return InternalOpenReadStream(original) ;
			} else
			{
				return InternalOpenReadStream (fn) ;
			}
		}

		public Stream OpenCreationStream(IDocument d)
		{
			return InternalOpenCreationStream (CalculateFileName(d));
		}

		public Stream OpenReadStream(IDocument d)
		{
			return InternalOpenReadStream (CalculateFileName (d)) ;
		}

		public void DeleteFile (IAttachment a)
		{
			 InternalDelete (CalculateFileName (a)) ;
		}
		public void DeleteFile (IDocument d)
		{
			 InternalDelete (CalculateFileName (d)) ;
		}
		public bool FileExists (IAttachment a)
		{
			  return InternalCheckFileExists (CalculateFileName (a));
		}
		public bool FileExists (IDocument d)
		{
			  return InternalCheckFileExists (CalculateFileName (d));
		}
		private string GetOriginalFileName (string fn)
		{
			return Path.GetDirectoryName (fn) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension (fn) + ".Original." + Path.GetExtension (fn) ;
		}
		private void InternalDelete (string fn)
		{
			// The original copy is removed only when the current file exists.
			if (File.Exists (fn))
			{
				File.Delete (fn);
				string originalDocName = GetOriginalFileName (fn) ;
				if (File.Exists(originalDocName))
				{
                     File.Delete (originalDocName) ;
				}
			}
		}
		private Stream InternalOpenReadStream(string fn)
		{
			// The directory is ensured even for reads, so a missing file fails on the file itself,
			// not on its folder.
			CheckCreatePath(fn, false) ;
			return new FileStream(fn, FileMode.Open, FileAccess.Read, FileShare.Read, _fileBufferSize);
		}
		private Stream InternalOpenCreationStream(string fn)
		{
			CheckCreatePath (fn, false) ;
			// Create truncates any existing file, and no other stream may open it while this one
			// is open.
			return new FileStream(fn, FileMode.Create, FileAccess.Write, FileShare.None, _fileBufferSize);
		}
		private Stream InternalOpenStream(string fn)
		{
			CheckCreatePath (fn, false);
			// OpenOrCreate keeps existing content, and other readers may still open the file.
			Stream s = new FileStream(fn, FileMode.OpenOrCreate, FileAccess.ReadWrite 
				, FileShare.Read, _fileBufferSize);
			return s;
		}
		private bool InternalCheckFileExists(string fn)
		{
			return File.Exists (fn);
		}
	}
}
