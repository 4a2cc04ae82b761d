/*
 * Carries one directory entry to handlers: the entry text alongside a file name, directory flag,
 * size and time text. Only the assembly fills these fields; they default to null, false and zero.
 */
namespace nsoftware.SynoVel {
    using System;
    using nsoftware.core.j2cs;

    public class As3senderDirListEventArgs : System.EventArgs {
        #region Fields
        public string DirEntry { get { return _DirEntry; } }
        internal System.String _DirEntry = null;

        public string FileName { get { return _FileName; } }
        internal System.String _FileName = null;

        public bool IsDir { get { return _IsDir; } }
        internal System.Boolean _IsDir = false;

        public long FileSize { get { return _FileSize; } }
        internal System.Int64 _FileSize = 0;

        public string FileTime { get { return _FileTime; } }
        internal System.String _FileTime = null;
        #endregion
    }
}
