/*
 * Spools outgoing messages as header and data file pairs in a per-slot directory and hands them to
 * an external backend program. Open empties the spool directory, SpoolMessage writes one .hdr/.dat
 * pair per attachment and keeps the message, and SendMessages runs the backend with "send". When
 * the backend's exit code is nonzero, LoadStates reads the [State] sections back into the spooled
 * messages. Close drops the path and list, so spooling and sending must happen between Open and
 * Close.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using ixneVio.BaseLib;
using ixneVio.Api;

namespace ixneVio.ClassLib.Slots
{

	/// <summary>
	/// Summary description for ebSlotSender.
	/// </summary>
	[LazySerialize, Serializable]
	public class ebSlotSender : SlotBatchSender 
    {
        #region Declarations

		/// <summary>
		/// Rebuilt by Open, so these are not serialized.
		/// </summary>
		[NonSerialized]
        private string _spoolPath;
		[NonSerialized]
        private SlotMessageList _Messages;
		private ebSlotType _ebSlotType;
		private string _ebSlotName;

        #endregion

        #region "Properties ...."

        public ebSlotType SlotType {
            set { _ebSlotType = value; }
            get { return _ebSlotType; }
        }

        public string SlotName {
            set { _ebSlotName = value; }
            get { return _ebSlotName; }
        }

        /// <summary>
        /// egate maps to EMail, hdsk to Harddisk, every other slot type to VPAA.
        /// </summary>
        public override AddressType AddressType {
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
        /// Deleting all old files means a spool only ever holds messages spooled since this Open.
        /// </summary>
        public override bool Open() {
            // create spool path and housekeeping, then create filelist
            _spoolPath = @"./ebSlots/slots/spool/"+SlotName+@"/s/";
		    // create directory if not exist
		    FileTools.CheckCreatePath(_spoolPath, false);
		    // remove all old files in directory
		    FileTools.RemoveFiles(_spoolPath, "*");

            _Messages = new SlotMessageList();

            return true;
        }

        public override bool Close() {
            _spoolPath = null;
            _Messages = null;
            return true;
        }

        /// <summary>
        /// Each attachment gets its own GUID as file name, formatted "n" as 32 hex digits without
        /// hyphens, so the .hdr and .dat of one attachment share that name.
        /// </summary>
        public override void SpoolMessage(SlotMessage sm) 
        {
			ebSlotMessage m = sm as ebSlotMessage;
			Guid fname;
			foreach (ebSlotAttachment att in m.Attachments) 
			{
				fname = Guid.NewGuid();
				WriteHeader(m, att, fname);
				WriteData(m, att, fname);
			}
			_Messages.Add(m);
        }

        /// <summary>
        /// Any nonzero exit code, including -1 for a slot type without a backend, returns false
        /// after the states are loaded.
        /// </summary>
        public override bool SendMessages() 
        {
            // start backend processing
			int error = RunSlot();

            // when transfer started successfully: return
            if (error == 0) return true;

            // otherwise load states for the error messages
            LoadStates();
            return false;
        }

        public override SlotMessage CreateMessage() 
        {
            return new ebSlotMessage(this);
        }

		private void WriteHeader(ebSlotMessage msg, ebSlotAttachment att, Guid g) 
		{
			StreamWriter sw = new StreamWriter(_spoolPath + g.ToString("n") + ".hdr");
			sw.WriteLine("[Header]");
			sw.WriteLine("Subject={0}", msg.Subject);
			// The header stores the receiver address in the backend's form from ConvertAddress.
			sw.WriteLine("TNrAddr={0}", ConvertAddress(msg.ComAddr_Receiver));
			sw.WriteLine("Type={0}", "C");
			sw.Close();
		}

		private string ConvertAddress(string src) 
		{
			string s = string.Empty;
		    
			switch (_ebSlotType) {
				case ebSlotType.egate:
					// The split parts fill the placeholders, e.g. "user@host" becomes
					// "egate:(d=host;u=user):():()"; slot types other than egate give an empty
					// string.
					s = String.Format(@"egate:(d={1};u={0}):():()", src.Split(new char[] {'@'}));
					break;
			}
			return s;
		}

		private void WriteData(ebSlotMessage msg, ebSlotAttachment att, Guid g) 
		{
			string fname = _spoolPath + g.ToString("n") + ".dat";
			Stream outFile = new FileStream(fname, FileMode.Create, FileAccess.Write);
			// The creation stream is copied into the .dat file, then closed and released.
			FileTools.WriteThrough(att.CreationStream, outFile);
			att.CreationStream.Close();
            att.CreationStream = null;
			// Filename now points at the .dat file, which LoadStates uses to find the matching
			// .hdr.
			att.Filename = fname;
    		
			outFile.Close();
        }

		/// <summary>
		/// Run the slot backend modules
		/// </summary>
		/// <returns></returns>
		private int RunSlot() {
			string exename = null;
			switch (_ebSlotType) {
				case ebSlotType.hdsk:
					exename = "ebshdsk.exe";					
					break;
				case ebSlotType.egate:
                    exename = "ebsinet.exe";
					break;
			}

			// Only hdsk and egate have a backend program; the call blocks until that process
			// exits.
			if (exename == null) return -1;

            string execmd = "ebSlots" + Path.DirectorySeparatorChar + exename;
			Process p = Process.Start(execmd, "send " + SlotName + " " + Enum.GetName(typeof(ebSlotType), _ebSlotType));
			p.WaitForExit();

			return p.ExitCode;
		}

		/// <summary>
		/// Load transfer states for messages in spool path
		/// </summary>
		private void LoadStates()
		{
            // A message keeps the highest state among its attachments, e.g. states 2 and 5 give 5
            // with that attachment's StateText and StateInfo, as long as the message's current
            // state is lower.
            foreach (ebSlotMessage msg in _Messages)
            {
                foreach (ebSlotAttachment att in msg.Attachments)
                {
                    Hashtable ht = LoadStateInfo(Path.ChangeExtension(att.Filename, ".hdr"));
                    string s = ht["State"] as string;
                    
                    // Missing, empty or "0" states are skipped; any other value must parse as an
                    // integer or Convert throws.
                    if (s != null && s != "0" && s != string.Empty)
                    {
                        int n = Convert.ToInt32(s);
                        if (n > msg.State)
                        {
                            msg.State = n;
                            msg.StateText = ht["StateText"] as string;
                            msg.StateInfo = ht["StateInfo"] as string;
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Load slot message headers into a hashtable
		/// </summary>
		/// <param name="filename">Filename of the slot message header</param>
		/// <returns>Hashtable with header data</returns>
		private Hashtable LoadStateInfo(string filename) {
			StreamReader sr = new StreamReader(filename);
			Hashtable ht = new Hashtable();
			
			string s = sr.ReadLine();
			while (s != null) 
			{
				if (s.StartsWith("[State]")) 
				{
					s = sr.ReadLine();

					while (s != null) 
					{
						if (s.StartsWith("[")) break;						
						// Splitting at the first '=' only lets values contain '='; a line with no
						// '=' has no second part and throws.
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
        #endregion
	}
}
