using System;

using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Analyzers
{
	public class XmlTypeRecognizer: IFileTypeRecognizer
	{
		/// <summary>
		/// Any input that starts with "&lt;" and holds a "&gt;" somewhere counts as XML. A null
		/// input throws.
		/// </summary>
		public bool CheckString(string input)
		{
			if (input.StartsWith("<xml") || input.StartsWith("<XML") ||
				input.StartsWith("<") && input.IndexOf(">") != -1)
				return true;
			return false;
		}

		public bool CheckBytes(byte[] input)
		{
			return false;
		}

		/// <summary>
		/// Gibt an, ob dieser Erkenner Strings möchte, also Sample angegeben ist. Falsch, falls Rohdaten (Fallback) genutzt
		/// werden sollen.
		/// </summary>
		public bool WantsString
		{
			get
			{
				return true;
			}
		}

		public EdiFileType FileType
		{
			get
			{
				return EdiFileType.Xml;
			}
		}
	}
}
