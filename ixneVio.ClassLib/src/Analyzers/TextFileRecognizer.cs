/*
 * Accepts a string as text when it contains no control characters other than tab, newline,
 * carriage return and U+001A, and reports the Xml file type for it.
 */
using System;

using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// Decides whether the provided input stream is an unknown text file.
	/// </summary>
	public class TextFileRecognizer : IFileTypeRecognizer
	{

		#region IFileTypeRecognizer Members
		

		public bool CheckString(string input)
		{
			string allowedControls = "\t \n \r" + '\u001A';

			// Empty input contains no disallowed character, so it returns true.
			foreach(char c in input)
			{
				if(Char.IsControl(c) && allowedControls.IndexOf(c) == -1)
					return false;
			}
			return true;
		}


		
		public bool CheckBytes(byte[] input)
		{
			return false;
		}


		public bool WantsString
		{
			get{ return true; }
		}


		public ixneVio.Api.EdiFileType FileType
		{
			get{ return ixneVio.Api.EdiFileType.Xml; }
		}
		#endregion
	}
}
