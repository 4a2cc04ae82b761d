/*
 * Receives messages that an ediBOX slot has dropped into its spool directory. Initialize runs the
 * slot in receive mode and then lists every .hdr file there. Each .hdr is an INI file whose Header
 * section gives the subject, sender and original file name, and the payload lies in a .dat file
 * with the same base name. Messages are read in order by index, and CommitMessage deletes both
 * files.
 */
using System;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib;


using System.IO;
using System.Collections.Specialized;


namespace ixneVio.ClassLib.Channels
{
	public class ediBOXChannelReceiver: ediBOXChannelBase, IChannelReceiver
	{
		private FileInfo[]		_files;
		private int				_currentMessageIndex;
		private DirectoryInfo	_DInfo = null;
		private ediBOXReceiveChannel _channelConfig;

		#region public IChannelReceiver members

		public ediBOXChannelReceiver()
		{
		}

		public void Initialize(IChannel channelConfig)
		{
			_channelConfig = channelConfig as ediBOXReceiveChannel;
			int i = 0;
			// The receive spool is the "r" folder under the slot's spool directory, relative to
			// the current directory.
			String spoolpath = @"./ebSlots/slots/spool/"+this.SlotName+"/r";
			_DInfo = FileTools.CheckCreateDirectory(spoolpath);
			// If the directory cannot be made, the slot is not run and _files stays null, so
			// HasMoreMessages is false.
			if(_DInfo!=null && _DInfo.Exists)
			{
				 i = RunSlot("receive");
				 // Exit codes up to 2000 are accepted; only higher codes count as a communication
				 // failure.
				 if(i>2000)
					 throw new Exception("Slot communication problem");
				LoadMessages();
			}
		}

		public bool HasMoreMessages
		{
			get
			{
				return _files != null && _currentMessageIndex < _files.Length;
			}
		}

		public IChannelMessage ReceiveMessage()
		{
			if (!HasMoreMessages)
				throw new InvalidOperationException("no more messages available to receive");
			//we can't remove the current message from the list
			//due to concurrency problems - therefore use an index and loop over files
			IChannelMessage msg = LoadMessage(_files[_currentMessageIndex]);
			_currentMessageIndex++;
			return msg;
		}

		public void CommitMessage(IChannelMessage msg)
		{
			FileInfo fi = (msg as SimpleChannelMessage).Tag as FileInfo;
			// The .dat payload is deleted before the .hdr file.
			File.Delete(Path.ChangeExtension(fi.FullName,".dat"));
			fi.Delete();
		}

		public void RollbackMessage(IChannelMessage msg)
		{
			FileInfo fi = (msg as SimpleChannelMessage).Tag as FileInfo;
		}

		public IChannel ChannelConfig
		{
			get
			{
				return _channelConfig;
			}
		}

		public void Dispose()
		{
			_files = null;
			_DInfo = null;
		}

		#endregion

		private IChannelMessage LoadMessage(FileInfo fi)
		{
			NameValueCollection values = FileTools.LoadIniFileSection(fi.FullName,"Header");
			
			SimpleChannelMessage msg = new SimpleChannelMessage();
			msg.Tag = fi;
			msg.Subject = values["Subject"];
			msg.Sender = ConvertAddress(values["TNrAddr"]);

			// The attachment takes over this stream on the .dat file; the .hdr file is only read
			// for its header values.
			FileStream stream = new FileStream(Path.ChangeExtension(fi.FullName,".dat"),
				FileMode.Open, FileAccess.Read, FileShare.Read);
			SimpleChannelAttachment att = msg.CreateAttachment(stream) as SimpleChannelAttachment;
			att.FileName = values["OrigFile"];
			return msg;
		}

		private IChannelAddress ConvertAddress(string src)
		{
			SimpleChannelAddress addr = new SimpleChannelAddress();
			// Only egate addresses are parsed; for other slot types the sender address stays
			// empty.
			switch(SlotType)
			{
				case ediBOXSlotType.egate:
					// Expects the form "egate:(d=D;u=U):...": md[1] is "(d=D;u=U)", the brackets
					// are trimmed, and the two key=value pairs become "U@D". This is the reverse
					// of the sender's format.
					string[] md = src.Split(':');
					string data = md[1].Substring(1,md[1].Length-2);
					string[] items = data.Split(';');
					addr.Uri = items[1].Split('=')[1]+"@"+items[0].Split('=')[1];
					addr.Type = AddressType.EMail;
					break;
			}
			return addr;
		}

		private void LoadMessages()
		{
			if (_DInfo == null)
				throw new Exception("Slot not opened");
			_files = _DInfo.GetFiles("*.hdr");
			_currentMessageIndex = 0;
		}
	}
}
