/*
 * Holds the files reported by one FileListener poll as an array snapshot; Dispose only drops that
 * array and leaves the files themselves untouched.
 */
using System;
using System.IO;
using System.Collections;

using ixneVio.Api;


namespace ixneVio.ClassLib
{
	/// <summary>
	///	Event for File Directory Events
	/// </summary>
	public class FileListenerEvent : IListenerEvent, IDisposable
	{
		private FileInfo[] _fileInfos;
		
		public FileListenerEvent(ArrayList fileInfos)
		{
			_fileInfos = fileInfos.ToArray(typeof(FileInfo)) as FileInfo[];
		}
		
		public void Dispose()
		{
			_fileInfos = null;
		}
		
	
		public FileInfo[] FileInfos
		{
			get
			{
				return _fileInfos;
			}
		}
	}
}
