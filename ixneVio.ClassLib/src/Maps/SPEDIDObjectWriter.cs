using System;
using System.IO;
using System.Text;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
	/// Writes SPEDID files: fixed-length records like FixedLengthObjectWriter, each record ended by
	/// CR LF when UseCRLFDelimiter is set, otherwise following the previous one directly.
	/// </summary>
	public class SPEDIDObjectWriter : FixedLengthObjectWriter, IObjectWriter
	{
		private bool _useCRLFDelimiter;

		public SPEDIDObjectWriter()
		{
		}

		public bool UseCRLFDelimiter
		{
			get { return _useCRLFDelimiter; }
			set
			{
				_useCRLFDelimiter = value;
				if (_Writer != null)
					_Writer.NewLine = value ? "\r\n" : string.Empty;
			}
		}

		public new void Initialize(Stream s, Encoding encoding)
		{
			base.Initialize(s, encoding);
			UseCRLFDelimiter = _useCRLFDelimiter;
		}
	}
}
