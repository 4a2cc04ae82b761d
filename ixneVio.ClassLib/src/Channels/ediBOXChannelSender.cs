/*
 * Sends messages in batches through an ediBOX slot. Initialize empties the send spool, and each
 * SendMessage writes one .hdr/.dat pair per attachment, named by a new GUID. SendBatch runs the
 * slot in send mode and, if the slot reports failure, reads error states back from the .hdr files.
 * It returns a state info for every message sent since Initialize.
 */
using System;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib;

using System.Collections;

using System.IO;
using System.Collections.Specialized;

namespace ixneVio.ClassLib.Channels
{
	public class ediBOXChannelSender: ediBOXChannelBase, IChannelBatchSender
	{
		/// <summary>
		/// Maps each attachment's GUID to its message's state info, so several spool file pairs can
		/// report into one state.
		/// </summary>
		private Hashtable _stateHash;
		private string _spoolPath;
		private ArrayList _stateInfos;
		private ediBOXSendChannel _channelConfig;

		#region IChannelSender

		public ediBOXChannelSender()
		{
		}

		public void Initialize(IChannel channelConfig)
		{
			_channelConfig = channelConfig as ediBOXSendChannel;
			_spoolPath = @"./ebSlots/slots/spool/"+this.SlotName+"/s/";
			FileTools.CheckCreatePath(_spoolPath,false);
			// Clears the spool so files left from an earlier run are not sent again.
			FileTools.RemoveFiles(_spoolPath,"*");
			_stateInfos = new ArrayList();
			_stateHash = new Hashtable();
		}

		public IChannelMessageStateInfo SendMessage(IChannelMessage message)
		{
			SimpleChannelStateInfo ci = new SimpleChannelStateInfo();
			ci.Message = message;
			Guid g;
			foreach(IChannelAttachment att in message.Attachments)
			{
				g = Guid.NewGuid();
				WriteHeader(message, att, g);
				WriteData(message,att,g);
				// All attachments of a message share the single state info ci.
				_stateHash[g] = ci;
			}
			_stateInfos.Add(ci);
			return ci;
		}

		public IChannelMessageStateInfo[] SendBatch()
		{

			int retCode = RunSlot("send");
			// States are read back only on a nonzero exit code; on success the state infos keep
			// their defaults.
			if(retCode != 0)
				this.LoadStates();
			return _stateInfos.ToArray(typeof(IChannelMessageStateInfo)) as IChannelMessageStateInfo[];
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
			_spoolPath = null;
			_stateInfos.Clear();
			_stateInfos = null;
		}

		#endregion IChannelSender

		private void WriteHeader(IChannelMessage msg, IChannelAttachment att, Guid g)
		{
			// The "n" format gives 32 hex digits with no hyphens, the same base name WriteData and
			// LoadStates use.
			StreamWriter hdr = new StreamWriter(_spoolPath+g.ToString("n")+".hdr");
			hdr.WriteLine("[Header]");
			hdr.WriteLine("Subject={0}",msg.Subject);
			hdr.WriteLine("TNrAddr={0}",ConvertAddress(msg.Recipient));
			hdr.WriteLine("Type={0}","C");
			hdr.Close();
		}

		private String ConvertAddress(IChannelAddress src)
		{
			string retVal = string.Empty;
			switch(SlotType)
			{
				case ediBOXSlotType.egate:
					// Splits "U@D" into {U, D} and writes "egate:(d=D;u=U):():()", the format the
					// receiver parses; other slot types write an empty address.
					retVal = string.Format("egate:(d={1};u={0}):():()",src.Uri.Split('@'));
					break;
			}
			return retVal;
		}

		private void WriteData(IChannelMessage msg, IChannelAttachment att, Guid g)
		{
			string file = _spoolPath+g.ToString("n")+".dat";
			Stream target = new FileStream(file, FileMode.Create, FileAccess.Write);
			FileTools.WriteThrough(att.Content,target);
			// The attachment's content stream is closed here after copying, so it cannot be read
			// again.
			att.Content.Close();
			target.Close();
		}

		private void LoadStates()
		{
			foreach(Guid g in _stateHash.Keys)
			{
				string file = _spoolPath+g.ToString("n")+".hdr";
				NameValueCollection stateinfo = FileTools.LoadIniFileSection(file,"state");
				string s = stateinfo["State"];
				if(s!=null && s!="0" && s!=String.Empty)
				{
					int i = Convert.ToInt32(s);
					if(i != 0)
					{
						SimpleChannelStateInfo ci = _stateHash[g] as SimpleChannelStateInfo;
						// With several attachments the highest error code wins, and its text is
						// StateText followed directly by StateInfo.
						if(i > ci.ErrorCode)
						{
							ci.ErrorCode = i;
							ci.ErrorText = stateinfo["StateText"]+stateinfo["StateInfo"];
						}
					}
				}
			}
		}

	}
}
