/*
 * Recognizes ANSI X12 text by how it starts: input beginning with "ISA*" or "GS*" counts as
 * AnsiX12, and byte input is never accepted.
 */
using System;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for ANSIX12TypeRecognizer.
	/// </summary>
	public class AnsiX12TypeRecognizer : IFileTypeRecognizer
	{
		public AnsiX12TypeRecognizer()
		{
		}

		#region IFileTypeRecognizer Member
		public bool CheckString(string input)
		{
			// The prefix check is case-sensitive and needs the asterisk right after the segment
			// name.
			if(input.StartsWith("ISA*") || input.StartsWith("GS*"))
				return true;
			return false;
		}

		public bool CheckBytes(byte[] input)
		{
			return false;
		}

		public bool WantsString
		{
			get { return true; }
		}

		public ixneVio.Api.EdiFileType FileType
		{
			get { return EdiFileType.AnsiX12; }
		}
		#endregion
	}
}
