/*
 * Base for the ediBOX sender and receiver: maps the slot type to an external slot executable and
 * runs it synchronously with a mode, the quoted slot name and a slot keyword.
 */
using System;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib;


using System.IO;
using System.Diagnostics;


namespace ixneVio.ClassLib.Channels
{
	public class ediBOXChannelBase
	{
		private ediBOXSlotType _ebSlotType;
		private string _ebSlotName;
		#region Properties
		public ediBOXSlotType SlotType
		{
			get
			{
				return _ebSlotType;
			}
			set
			{
				_ebSlotType = value;
			}
		}
		public String SlotName
		{
			get
			{
				return _ebSlotName;
			}
			set
			{
				_ebSlotName = value;
			}
		}
		#endregion

		#region implementation

		public int RunSlot(String mode)
		{
			String slotfile = null;
			String slot = null;
			// Only hdsk and egate are mapped; any other slot type makes RunSlot return -1 without
			// starting a process.
			switch(_ebSlotType)
			{
				case ediBOXSlotType.hdsk:
					slotfile = "ebshdsk.exe";
					slot = "hdsk";
					break;
				case ediBOXSlotType.egate:
					slotfile = "ebsinet.exe";
					slot = "egate";
					break;
			}
			if(slotfile == null)
				return -1;
			
			// The path is relative, so it resolves against the process's current directory.
			String slotpath = "ebSlots"+Path.DirectorySeparatorChar+slotfile;
			// Blocks until the slot program exits, and its exit code becomes the result.
			Process p = Process.Start(slotpath,mode+" "+QuoteArgument(this.SlotName)+" "+slot);
			p.WaitForExit();
			return p.ExitCode;
		}

		private static string QuoteArgument(string value)
		{
			// Strips embedded double quotes and wraps the value in quotes, so a slot name with
			// spaces stays one argument; null or empty is passed on as is.
			if (string.IsNullOrEmpty(value))
				return value;
			return "\"" + value.Replace("\"", string.Empty) + "\"";
		}
		#endregion
	}
}
