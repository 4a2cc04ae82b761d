/*
 * Recognizes EDIFACT text that begins with a UNA service string or a UNB segment, and never
 * accepts byte input.
 */
using System;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Summary description for EdifactTypeRecognizer.
	/// </summary>
	public class EdifactTypeRecognizer : IFileTypeRecognizer
	{
		public EdifactTypeRecognizer()
		{
		}

		#region IFileTypeRecognizer Member
		public bool CheckString(string input)
		{
			// UNB must be followed by "+", while UNA matches on its three letters alone.
			if(input.StartsWith("UNA") || input.StartsWith("UNB+"))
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
			get { return EdiFileType.Edifact; }
		}
		#endregion
	}
}
