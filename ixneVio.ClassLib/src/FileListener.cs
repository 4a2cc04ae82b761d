/*
 * Polls a directory for files that match the configured watch mask and raises one event carrying
 * every file that is new or changed since it was last reported. HasEvent lists the files,
 * ValidateEvent drops those whose write time equals the cached one and requires the rest to be
 * ready, and GetEvent records their write times and prunes entries for files that are gone. Slow
 * mode starts after a failed scan, an unchanged file or a reported event, and _slowMode is never
 * reset, so from then on scans run at most every 30 seconds.
 */
using System;
using System.IO;
using System.Collections;

using ixneVio.Api;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Listener for File Directory Events
	/// </summary>
	public class FileListener : IActiveEventListener
	{
        // class variables

        static int _sSlowModeSeconds = 30;

        // constants

        const double _maximumTimeSpan = 2;

		// object variables
	
		private ixneVio.Data.FileEventListener _listenerConfig;
		
		/// <summary>
		/// Maps each reported file's full path to the LastWriteTime it had when reported;
		/// StartListen creates it and EndListen drops it.
		/// </summary>
		private Hashtable _cacheHash;
		
		private string _directory;
		private string _fileWatchMask;
				
		/// <summary>
		/// Result of the latest scan, reset to null at the start of each HasEvent.
		/// </summary>
		private string[] _eventFiles;

        private ArrayList _nonCachedFileInfos;

        private bool _slowMode = false;

        private DateTime _lastModeCheck;

        /// <summary>
        /// Full paths seen by the latest ValidateEvent; ClearOldCacheEntries keeps only cache
        /// entries found here.
        /// </summary>
        private Hashtable _preparedClearCacheEntries;

		public FileListener(ixneVio.Data.FileEventListener listenerConfig)
		{
			_listenerConfig = listenerConfig;
		}

		#region IActiveEventListener member

		public void StartListen()
		{
			_cacheHash = new Hashtable();
			// Splits the mask, e.g. C:\in\*.txt gives directory C:\in and pattern *.txt.
			_directory = Path.GetDirectoryName(_listenerConfig.WatchMask);
			_fileWatchMask = Path.GetFileName(_listenerConfig.WatchMask);
		}

		public void EndListen()
		{
			_cacheHash = null;
		}
			
		public bool HasEvent()
		{
			// File-Events currently ignore the Schedule Handling, so don't use SetNextTime in the first approach

            _eventFiles = null;

            if (_slowMode)
            {
                // A scan at 12:00:00 in slow mode blocks further scans until 12:00:30.
                TimeSpan ts = DateTime.Now.Subtract(_lastModeCheck);

                if (ts.TotalSeconds < _sSlowModeSeconds)
                    return false;

            }

            // The time is stamped before scanning, so a failing scan also starts a new 30-second
            // wait.
            _lastModeCheck = DateTime.Now;

            try
            {
                _eventFiles = Directory.GetFiles(_directory, _fileWatchMask);
            }

            catch
            {
                // Any GetFiles error, such as a missing directory, reports no event and turns on
                // slow mode.
                _slowMode = true;
                return false;
            }

            if (_eventFiles != null && _eventFiles.Length > 0)
			    return true;
			
			return false;
		}

		public bool ValidateEvent()
		{
            _nonCachedFileInfos = new ArrayList();

            _preparedClearCacheEntries = new Hashtable();

            foreach (string s in _eventFiles)
			{
				
				FileInfo fi = new FileInfo(s);

                if (fi != null)
                {
                    _preparedClearCacheEntries[fi.FullName] = fi;

                    if (_cacheHash.ContainsKey(fi.FullName))
                    {
                        DateTime fileTime = (DateTime)_cacheHash[fi.FullName];

                        // A file whose write time has not changed since it was reported is left
                        // out and turns on slow mode.
                        if (DateTime.Compare(fileTime, fi.LastWriteTime) == 0)
                        {
                            _slowMode = true;
                            continue;
                        }
                    }

                    _nonCachedFileInfos.Add(fi);
                }
            }

            // With no uncached files this loop does not run and valid stays false, so an event
            // needs at least one new or changed file.
            bool valid = false;

            foreach (FileInfo fi in _nonCachedFileInfos)
            {
                valid = false;
                // Files written less than two seconds ago count as not ready; a write 1.5 seconds
                // ago fails.
                TimeSpan ts = DateTime.Now - fi.LastWriteTime;
				
                if (ts.TotalSeconds >= _maximumTimeSpan)
                {
                    try
                    {
                        // An exclusive read-write open succeeds only when no other handle holds
                        // the file.
                        FileStream fs = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        if (fs != null)
                        {
                            fs.Close();
                            valid = true;
                        }

                    }
                    catch
                    {
                    }

                }

                // The event carries all uncached files, so every one of them must be ready.
                if (!valid)
                    break;
            }

            return valid;
		}
		
		public IListenerEvent GetEvent()
		{
            // The event takes an array copy, so clearing _nonCachedFileInfos below leaves the
            // event's files intact.
            FileListenerEvent le = new FileListenerEvent(_nonCachedFileInfos);

            foreach (FileInfo fi in _nonCachedFileInfos)
            {
                _cacheHash[fi.FullName] = fi.LastWriteTime;
            }

            ClearOldCacheEntries();

            _nonCachedFileInfos.Clear();
            _slowMode = true;

            return le;
        }

        private void ClearOldCacheEntries()
        {
            try
            {
                // The keys are copied first because a Hashtable cannot be changed while its key
                // collection is enumerated.
                foreach (string s in new ArrayList(_cacheHash.Keys))
                {
                    if (_preparedClearCacheEntries.ContainsKey(s) == false)
                    {
                        _cacheHash.Remove(s);
                    }
                }

                _preparedClearCacheEntries.Clear();
            }

            catch
            {
            }
        
        }

		public ixneVio.Data.IEventListener ListenerConfig
		{
			get
			{
				return _listenerConfig;
			}
		}

		#endregion
	}
}
