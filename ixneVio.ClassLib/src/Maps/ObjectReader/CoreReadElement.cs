namespace ixneVio.ClassLib.Maps.ObjectReader
{
	/// <summary>
	/// Represents an element of the original message to be evaluated
	/// </summary>
	public class CoreReadElement : ixneVio.Api.ICoreReadElement
	{
		/// <summary>
		/// Holds one raw segment or line from the input together with its tag and its offset in the
		/// stream.
		/// </summary>
		string _tag, _rawContent;
		long _offset;

		#region ICoreReadElement Members

		public string RawContent
		{
			get{ return _rawContent; }
			set{ _rawContent = value; }
		}

		public string Tag
		{
			get{ return _tag; }
			set{ _tag = value; }
		}

		public long Offset
		{
			get{ return _offset; }
			set{ _offset = value; }
		}

		#endregion
		#region Constructor

		public CoreReadElement()
		{
		}

		#endregion
	}
}
