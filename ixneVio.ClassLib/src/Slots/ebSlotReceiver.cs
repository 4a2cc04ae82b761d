using System;
using System.Diagnostics;
using System.IO;
using System.Collections;
using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.ClassLib.Slots
{
	/// <summary>
	/// Summary description for ebSlotReceiver.
	/// </summary>
	[Serializable]
	public class ebSlotReceiver : SlotReceiver 
    {
        #region Declarations

        /// <summary>
        /// Spool directory and message list are rebuilt by Open, never serialized.
        /// </summary>
        [NonSerialized]
        private System.IO.DirectoryInfo _DInfo;
		[NonSerialized]
        private SlotMessageList _Messages;
		private ebSlotType _ebSlotType;
		private string _ebSlotName;
		private bool _autoGrouping;

        internal class FileInfoComparer : IComparer {
			public int Compare(object x, object y) 
			{
				return ((FileInfo) x).Name.CompareTo(((FileInfo) y).Name);
			}
        }

        #endregion

        #region "Properties ...."

        public ebSlotType SlotType 
        {
            set { _ebSlotType = value; }
            get { return _ebSlotType; }
        }
		
        public string SlotName 
        {
            set { _ebSlotName = value; }
            get { return _ebSlotName; }
        }
          
        public bool AutoGrouping 
        {
            set { _autoGrouping = value; }
            get { return _autoGrouping; }
          }
        
        /// <summary>
        /// Maps the slot type to the address type: egate to emal, hdsk to grln, every other type to
        /// VPAA.
        /// </summary>
        public override AddressType AddressType 
        {
            get { 
                switch (_ebSlotType) {
                    case ebSlotType.egate: return AddressType.EMail;
                    case ebSlotType.hdsk: return AddressType.Harddisk;
                    default: return AddressType.VPAA; 
                }
            }
        }

        #endregion
    
        #region "Methods ...."

		/// <summary>
		/// Öffnet den Slot
		/// </summary>
		/// <returns>True wenn erfolgreich oder false für Fehlernachricht</returns>
		public override bool Open() {
			// Relative path, so the spool folder depends on the current working directory; "r" is
			// the receive spool of this slot name.
			String s = "./ebSlots/slots/spool/" + SlotName + "/r";
			_DInfo = FileTools.CheckCreateDirectory(s);
			if (_DInfo != null && _DInfo.Exists) 
			{
				// Clears the receive spool before the backend fills it, so only files from this
				// run are loaded.
				FileTools.RemoveFiles(s, "*");

                // get new updates from the backend
				RunSlot();
                
                // load messages
                LoadMessages();
                
                return true;
			}
			return false;
		}

		/// <summary>
		/// Schliesst den Slot
		/// </summary>
		/// <returns>True wenn erfolgreich oder false für Fehlernachricht</returns>
		public override bool Close() {
			_DInfo = null;
			_Messages = null;
			return true;
		}

		public override IEnumerable Messages {
			get 
			{
				return _Messages;
			}
		}

		/// <summary>
		/// Run the slot backend modules
		/// </summary>
		/// <returns></returns>
		private int RunSlot() {
			// Only hdsk and egate have a backend program; other types return -1 and nothing is
			// started.
			string exename = null;
			switch (_ebSlotType) {
				case ebSlotType.hdsk:
					exename = "ebshdsk.exe";					
					break;
				case ebSlotType.egate:
					exename = "ebsinet.exe";
					break;
			}

			if (exename == null) return -1;

			// Blocks until the backend exits; arguments are "receive", the slot name and the type
			// name, e.g. "receive IN1 egate".
			Process p = Process.Start("ebSlots" + Path.DirectorySeparatorChar + exename, "receive "+ SlotName + " " + Enum.GetName(typeof(ebSlotType), _ebSlotType));
			p.WaitForExit();

			return p.ExitCode;
		}

        /// <summary>
        /// Convert the address obtained by the ebSlot-backend into a standardised form
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
		private string ConvertAddress(string src) {
            // Only egate addresses are converted; any other slot type yields an empty sender
            // address.
            string s = string.Empty;
		    
            switch (SlotType) {
                    case ebSlotType.egate:
                        // Expects a form like "egate:(d=DOM;u=USR):...": the second colon part has
                        // its parentheses stripped, the first pair gives the domain and the second
                        // the user, giving "USR@DOM". Input without that form throws.
                        string[] colonParts = src.Split(new char[] {':'});
                        string domainAndUser = colonParts[1].Substring(1, colonParts[1].Length-2);

                        s = domainAndUser.Split(new char[]{';'})[1].Split(new char[]{'='})[1] +"@"+ domainAndUser.Split(new char[]{';'})[0].Split(new char[]{'='})[1];
                        break;
            }
            return s;
        }

		/// <summary>
		/// Load messages from the header files in the spool directory
		/// </summary>
		private void LoadMessages() {
			if (_DInfo == null) 
				throw new Exception("Slot not opened");
            _Messages = new SlotMessageList();

			// Every message is driven by a .hdr file; the matching .dat file with the same base
			// name holds the content.
			FileInfo[] hdata = _DInfo.GetFiles("*.hdr");

            ebSlotMessage m = null;
            for (int n = 0; n < hdata.Length; n++) {
                Hashtable ht = LoadHeaderInfo(hdata[n].FullName);
				// OrigFile from the header becomes the attachment name; it is null when the header
				// lacks that key.
				ebSlotAttachment att = new ebSlotAttachment(m, ht["OrigFile"] as string);
                att.Fullname = Path.ChangeExtension(hdata[n].FullName, ".dat");
	            // Size is taken from the .dat file the header points at.
	            att.Size = new FileInfo(att.Fullname).Length;

                // With auto grouping, consecutive headers with the same non-empty subject and
                // sender join one message. Headers are not sorted, so this depends on directory
                // order.
                if (_autoGrouping && m != null 
                    && ht["Subject"] != null && (ht["Subject"] as string).Length > 0
                    && ht["Subject"] as string == m.Subject && ht["TNrAddr"] as string == m.ComAddr_Sender) {
                    m.AddAttachment(att);
                    continue;
                }

                m = new ebSlotMessage(this);
                m.ComAddr_Sender = ht["TNrAddr"] as string;
                m.Subject = ht["Subject"] as string;
				m.AddAttachment(att);

				_Messages.Add(m);

            }

            // Addresses are converted only after grouping, since grouping compares raw sender
            // strings.
            foreach (ebSlotMessage mx in _Messages) {
                mx.ComAddr_Sender = this.ConvertAddress(mx.ComAddr_Sender);
            }
		}		

		/// <summary>
		/// Load slot message headers into a hashtable
		/// </summary>
		/// <param name="filename">Filename of the slot message header</param>
		/// <returns>Hashtable with header data</returns>
		private Hashtable LoadHeaderInfo(string filename) 
		{
			// Reads only the [Header] section; keys and values split at the first '=', so values
			// may contain '='. A line without '=' throws.
			StreamReader sr = new StreamReader(filename);
			Hashtable ht = new Hashtable();
			
			string s = sr.ReadLine();
			while (s != null) 
			{
				if (s.StartsWith("[Header]")) 
				{
					s = sr.ReadLine();

					while (s != null) {						
						if (s.StartsWith("[")) break;

                        string[] e = s.Split(new Char[] {'='}, 2);
                        ht[e[0]] = e[1];                                                
						s = sr.ReadLine();
					}
					break;
				}
				s = sr.ReadLine();
			}
            
			sr.Close();
			return ht;
		}

        /// <summary>
        /// Removes a message and the corresponding files from the slot
        /// </summary>
        /// <param name="m"></param>
		public void DeleteMessage(ebSlotMessage m)
		{
			// Removes both the .hdr and the .dat file of each attachment.
			foreach (ebSlotAttachment a in m.Attachments) 
			{
				File.Delete(Path.ChangeExtension(a.Fullname, ".hdr"));
				File.Delete(a.Fullname);
			}
        }

        #endregion
	}
}
