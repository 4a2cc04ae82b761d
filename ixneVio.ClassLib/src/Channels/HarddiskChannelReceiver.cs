/*
 * Receives messages from a local directory, one file per message. Initialize checks the input
 * directory and takes a snapshot of the matching files. ReceiveMessage then walks that snapshot by
 * index, wrapping each file in a message whose Tag keeps the FileInfo. CommitMessage uses that Tag
 * to delete or move the file as FileHandling says; with any other value the file stays where it
 * is.
 */
using System;
using System.IO;
using System.IO.Compression;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib;



namespace ixneVio.ClassLib.Channels
{
	public class HarddiskChannelReceiver : IChannelReceiver
	{
		private FileInfo _target;
		private FileInfo[]		_files;
		private int				_currentMessageIndex;
		private DirectoryInfo _DInfo = null;
		private HarddiskReceiveChannel _channelConfig;

		public HarddiskChannelReceiver()
		{
		}

		public void Initialize(IChannel channelConfig)
		{
			// The receiver needs HarddiskReceiveChannel settings: InputPath, InputFileMask,
			// FileHandling and MoveToPath.
			_channelConfig = channelConfig as HarddiskReceiveChannel;

			_DInfo = new DirectoryInfo(_channelConfig.InputPath);
			if (_DInfo == null || !_DInfo.Exists)
				throw new Exception("Directory "+_channelConfig.InputPath+" cannot be opened");
			LoadMessages();
		}

		public bool HasMoreMessages
		{
			get
			{
				// False before Initialize, because _files stays null until LoadMessages runs.
				return _files != null && _currentMessageIndex < _files.Length;
			}
		}

		public IChannelMessage ReceiveMessage()
		{
			if (!HasMoreMessages)
				throw new InvalidOperationException("no more messages available to receive");
			//we can't remove the current message from the list
			//due to concurrency problems - therefore use an index and loop over files
			IChannelMessage msg = null;
			try
			{
				msg = LoadMessage(_files[_currentMessageIndex]);
				return msg;
			}
			finally
			{
				// The index moves on even when LoadMessage throws, so a file that cannot be opened
				// is skipped on the next call and not retried.
				_currentMessageIndex++;
			}
		}

		public void CommitMessage(IChannelMessage msg)
		{ 
			FileHandling fh = this._channelConfig.FileHandling;
			// The FileInfo comes from the Tag that LoadMessage set, so only messages made by this
			// receiver can be committed.
			FileInfo fi = (msg as SimpleChannelMessage).Tag as FileInfo;
			try
			{
				if (FileHandling.Delete == fh)
				{
					fi.Delete();
				}
				else if (FileHandling.Move == fh)
				{
					_target = new FileInfo(_channelConfig.MoveToPath); 
					string newPath = _target.FullName;         
					// A MoveToPath with no extension is treated as a directory, and the file keeps
					// its own name there; one with an extension is treated as the full target file
					// name.
					if(_target.Extension == null ||_target.Extension == string.Empty)
					{ 
						newPath = System.IO.Path.Combine(_target.FullName,fi.Name);          
						if(System.IO.File.Exists(newPath))          
						{
							newPath = GenerateNewFileName(_target.FullName,System.IO.Path.GetFileNameWithoutExtension(fi.Name),fi.Extension);
						}          
					}
					else if (_target.Exists)
					{
						newPath = GenerateNewFileName(_target.DirectoryName,_target.Name.Substring(0,_target.Name.LastIndexOf('.')),_target.Extension);
					}

					fi.MoveTo(newPath);                
				}
				else if (FileHandling.MoveWithTimeStamp == fh)
				{
					_target = new FileInfo(_channelConfig.MoveToPath);              
					// The suffix is an underscore and 17 digits (year through milliseconds),
					// placed before the extension, e.g. "order.xml" becomes "order_" + 17 digits +
					// ".xml" in the target directory.
					string tmp = "_" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
					string newPath = null;
               

					if(_target.Extension == null || _target.Extension == string.Empty)
					{
						newPath = System.IO.Path.Combine(_target.FullName,System.IO.Path.GetFileNameWithoutExtension(fi.Name)+ tmp +
							fi.Extension);
					}                    
					else
					{
						newPath =  System.IO.Path.Combine(_target.DirectoryName,_target.Name.Substring(0,_target.Name.LastIndexOf('.')) +
							tmp  + _target.Extension);
					}
						
					fi.MoveTo(newPath);

				}
			}
			catch(Exception e)
			{
				// Any failure is rethrown as a plain Exception carrying only the inner message, so
				// the original exception type and stack trace are lost.
				throw new Exception("Could't move or handle the Message. Perhaps Path to target doesn't exist. \r\n"+e.Message + "  HarddiskChannelReceiver.CommitMessage");                    
			}
		}

		/// <summary>
		/// Builds the first free name "Name(n)Suffix" in Path. Example: "report.txt" exists, so the
		/// loop tries "report(1).txt"; if that exists too, the "1" is read back from the brackets,
		/// stripped, and "report(2).txt" is tried.
		/// </summary>
		private string GenerateNewFileName(string Path,string Name, string Suffix)
		{
			int i = 0;
			string newPath =  System.IO.Path.Combine(Path,Name + Suffix);
			while(System.IO.File.Exists(newPath))
			{               
				string NumInBrackets = null;
				// Only a number in trailing brackets is continued from; the content between the
				// last "(" and ")" must parse as an integer.
				if(Name.EndsWith(")"))
				{
					NumInBrackets = Name.Substring(Name.LastIndexOf("(")+1);
					if(NumInBrackets.EndsWith(")"))
					{
						NumInBrackets = NumInBrackets.Substring(0,NumInBrackets.LastIndexOf(")"));
					}
				}

				if(NumInBrackets != null && NumInBrackets!=string.Empty)
				{
					i = Convert.ToInt32(NumInBrackets);
					Name = Name.Substring(0,Name.LastIndexOf("("));
				}
				i++;
				Name = Name + "("+i.ToString()+")";
				newPath = System.IO.Path.Combine(Path,Name + Suffix);                  
			}
			return newPath;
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

		private void LoadMessages()
		{
			if (_DInfo == null)
				throw new Exception("Directory cannot be opened");

			if(_channelConfig.InputFileMask != null && _channelConfig.InputFileMask != string.Empty)
			{
				// Without a mask every file in the directory is taken. The list is fixed here, so
				// files arriving later are not seen until the next Initialize.
				_files = _DInfo.GetFiles(_channelConfig.InputFileMask);
			}
			else
				_files = _DInfo.GetFiles();
			_currentMessageIndex = 0;
		}

		private IChannelMessage LoadMessage(FileInfo fi)
		{
			SimpleChannelMessage msg = new SimpleChannelMessage();
			msg.Tag = fi;
			msg.Subject = fi.Name;
			SimpleChannelAddress addr = new SimpleChannelAddress();
			addr.Uri = fi.Name;
			addr.Type = AddressType.Harddisk;
			msg.Sender = addr;

			// The stream is opened read-only and shared for reading, and the attachment takes it
			// over, so the file is still open when CommitMessage runs.
			FileStream stream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
			SimpleChannelAttachment att = msg.CreateAttachment(stream) as SimpleChannelAttachment;
			att.FileName = fi.Name;
			return msg;
		}
        
	}
}
