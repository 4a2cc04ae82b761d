/*
 * Presents the files of one input directory as slot messages. Open builds the directory info and,
 * if the directory exists, LoadMessages lists the files, optionally filtered by mask and sorted by
 * name. It wraps each file, or each run of files sharing a base name, in a HarddiskMessage with
 * HarddiskAttachments. Messages exposes that list until Close clears it, and deleting a message
 * removes its files from disk.
 */
using System;
using ixneVio.BaseLib;
using System.IO;
using System.Collections;
using ixneVio.Api;

namespace ixneVio.ClassLib.Slots {


	/// <summary>
	/// Summary description for HarddiskSlotReceiver.
	/// </summary>
	[Serializable]
	public class HarddiskSlotReceiver : SlotReceiver 
	{
		/// <summary>
		/// Non-serialized fields are per-open state: Open creates them and Close sets them to null,
		/// so LoadMessages and Messages only work between those calls.
		/// </summary>
		[NonSerialized]
		private DirectoryInfo _DInfo;
		[NonSerialized]
		private SlotMessageList _Messages;
		[NonSerialized]
		private LogContext _logContext;
		/// <summary>
		/// The four settings below are serialized and read by Open and LoadMessages on each open.
		/// </summary>
		private string _InputDirectory;
		private string _FileMask;
        private FileGrouping _Grouping;
        private AddressGeneration _adressGeneration;
		
		#region Properties
		public string InputDirectory
		{
			set { _InputDirectory = value; }
			get { return _InputDirectory; }
		}

		public string FileMask
		{
			set { _FileMask = value; }
			get { return _FileMask; }
		}

        public FileGrouping Grouping 
        {
            set { _Grouping = value; }
            get { return _Grouping; }
        }

        public AddressGeneration AddressGeneration 
        {
            set { _adressGeneration = value; }
            get { return _adressGeneration; }
        }
		#endregion

		public class HarddiskAttachment : SlotAttachment 
		{
			/// <summary>
			/// Absolute path, used by OpenStream and by DeleteMessage to find the file.
			/// </summary>
			public string Fullname = null;
            public HarddiskAttachment(HarddiskMessage m, string fname) : base(m, fname) { }
			public override Stream OpenStream() 
			{
                // FileShare.None opens the file exclusively, so other opens of the same file fail
                // while this stream is open.
                return new FileStream(Fullname, FileMode.Open, FileAccess.Read, FileShare.None);
			}
		}

		public class HarddiskMessage : SlotMessage {
			private HarddiskSlotReceiver _Slot;
			private SlotAttachmentList _Attachments = new SlotAttachmentList();

			public HarddiskMessage(HarddiskSlotReceiver r) {
				_Slot = r;
			}

			public override IEnumerable Attachments 
			{
				get { return _Attachments; }
			}

            /// <summary>
            /// Removes the files of every attachment through the owning slot.
            /// </summary>
            public override void Delete() 
			{ 
                _Slot.DeleteMessage(this); 
            }

            public override void CreateAttachment(Stream s) 
            { 
                HarddiskAttachment a = new HarddiskAttachment(this, String.Empty);
                AddAttachment(a);
            }

            public void AddAttachment(HarddiskAttachment a) 
            {
                // The first attachment sets Size and later ones add to it, e.g. 100 then 50 gives
                // 150.
                if (_Attachments.Count == 0)
                    this.Size = a.Size;
                else
                    this.Size += a.Size;
                _Attachments.Add(a);
            }
		}



    /// <summary>
    /// IComparer implementation
    /// </summary>
    internal class FileInfoComparer : IComparer
    {
			/// <summary>
			/// Orders by file name so that files with the same base name end up next to each other
			/// for extension grouping.
			/// </summary>
			public int Compare(object x, object y) 
			{
				return ((FileInfo) x).Name.CompareTo(((FileInfo) y).Name);
			}
		}

		private int LoadMessages() 
		{
		    int nMessages = 0;

		    // Precondition: Open must have set the directory info.
		    if (_DInfo == null) 
					throw new Exception("Slot not opened");
            _Messages = new SlotMessageList();
	    	
		    _logContext.LogEnter("LoadMessages");
	    	
		    FileInfo[] files;
		    // A null or empty mask takes every file in the directory.
		    if (_FileMask != null && _FileMask.Length > 0) files = _DInfo.GetFiles(_FileMask);
            else files = _DInfo.GetFiles();
	    	
            if (_Grouping != FileGrouping.None) Array.Sort(files, new FileInfoComparer());
            
			HarddiskMessage m = null;

            for (int n = 0; n < files.Length; n++)
            {
                HarddiskAttachment att = new HarddiskAttachment(m, files[n].Name);
                att.Fullname = files[n].FullName;
                
                att.Size = files[n].Length;
                // Grouping compares the base name with the immediately preceding file, e.g. sorted
                // a.txt, a.xml, b.txt gives a message "FileGroup: a.*" with two attachments and a
                // message "File: b.txt"; files[n-1] exists because m is only non-null after the
                // first file.
                if (m!=null && _Grouping == FileGrouping.ExtensionDiffers)
                {
					string fname, lname;
					fname = files[n].Name.Substring(0, files[n].Name.Length-files[n].Extension.Length);
					lname = files[n-1].Name.Substring(0, files[n-1].Name.Length-files[n-1].Extension.Length);
					if (fname == lname)
					{
                        m.Subject = "FileGroup: " + fname + ".*";
                        m.AddAttachment(att);
                        continue;
                    }
                }
	            m = new HarddiskMessage(this);
                // RelativePath cuts off the directory path, e.g. C:\in with C:\in\x.edi gives
                // "\x.edi".
                switch(_adressGeneration)
                {
                    case AddressGeneration.FullPath:
                        m.ComAddr_Sender = files[n].DirectoryName;
                        break;
                    case AddressGeneration.None:
                        m.ComAddr_Sender = String.Empty;
                        break;
                    case AddressGeneration.RelativePath:
                        m.ComAddr_Sender = files[n].FullName.Substring(_DInfo.FullName.Length);
                        break;
                }
                m.Subject = "File: " + files[n].Name;
                m.AddAttachment(att);

				_Messages.Add(m);
                nMessages++;

                _logContext.LogTrace("Inserting {0}: {1}", nMessages, files[n].Name);
            }
            
            _logContext.LogLeave();

            return nMessages;
		}

        /// <summary>
        /// Deletes only the attachment files; the message stays in the loaded list.
        /// </summary>
        public void DeleteMessage(HarddiskMessage m)
    {
      foreach (HarddiskAttachment a in m.Attachments)
        File.Delete(a.Fullname);
    }

		/// <summary>
		/// Öffnet den Slot
		/// </summary>
		/// <returns>True wenn erfolgreich oder false für Fehlernachricht</returns>
		public override bool Open() 
		{
			bool rc = false;

            _logContext = LogMan.CreateLogContext("HarddiskSlotReceiver", "Open");

            _logContext.Enter("Open");

			_DInfo = new DirectoryInfo(_InputDirectory);
			// A missing directory makes Open return false with no messages loaded.
			if (_DInfo.Exists) 
			{
				int n = LoadMessages();

                _logContext.LogTrace("{0} messages loaded", n);

				rc = true;
			}

			_logContext.Leave();
			return rc;
		}

		/// <summary>
		/// Schliesst den Slot
		/// </summary>
		/// <returns>True wenn erfolgreich oder false für Fehlernachricht</returns>
		public override bool Close() 
    {
            _logContext.Action = "Close";
            _logContext.Trace("Closing message exchange");
            _logContext = null;

            _DInfo = null;
			_Messages = null;

			return true;
		}

		public override IEnumerable Messages 
		{
			get { return _Messages; }
		}

        public override AddressType AddressType { get { return AddressType.Harddisk; } }
    }
}
