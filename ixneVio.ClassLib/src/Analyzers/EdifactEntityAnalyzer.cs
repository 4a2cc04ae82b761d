using System;
using System.IO;

using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Analyzers
{
	/// <summary>
	/// EntityAnalyzer for edifact messages
	/// </summary>
	public class EdifactEntityAnalyzer : IEntityAnalyzer
	{
		/// <summary>
		/// Maximum segments to scan after start node
		/// </summary>
		public static int MaxScanSegments = 10;

		Stream _stream;
		EdiSegmentReader _reader;	
		IEntity _current;

		/// <summary>
		/// Constructor
		/// </summary>
		public EdifactEntityAnalyzer()
		{
		}

		/// <summary>
		/// Initialize analyzer
		/// </summary>
		/// <param name="s">Stream to seek in</param>
		public void Initialize(Stream s)
		{
			_stream = s;
			_reader = new EdiSegmentReader(_stream);
		}

		/// <summary>
		/// Get current entity
		/// </summary>
		public IEntity Current
		{
			get { return _current; }
		}

		/// <summary>
		/// Read next entity
		/// </summary>
		public bool ReadNext()
		{
			_current = null;

			while(_reader.Read())
			{
				EdiSegment seg = _reader.CurrentSegment;
				// Only start segments count. UNB gives an interchange, UNH a document, and other
				// start segments are passed over.
				if(seg.Type == SegmentType.UNSegment)
				{
					switch(seg.Name)
					{
						case "UNB" :
							_current = new EdifactInterchange(seg,
								_reader.LastSegmentPosition);
							break;
						case "UNH" :
							_current = new EdifactDocument(seg,
								_reader.LastSegmentPosition);
                            ReadDocumentValues(_current as EdifactDocument);
							break;
					}
				}
				if(_current != null)
					return true;
			}
			return false;
		}
    
    /// <summary>
    /// Stops at UNT or after MaxScanSegments segments. A BGM or DTM beyond that is not seen, and
    /// its field stays null.
    /// </summary>
    void ReadDocumentValues(EdifactDocument doc)
    {
      // ok start is found. search for interesting entities
      for(int i=0;i<MaxScanSegments;i++)
      {
        if(!_reader.Read())
          break;

        EdiSegment seg = _reader.CurrentSegment;
        switch(seg.Name)
        {
          case "BGM" :
            doc.BGM = seg;
            break;
          case "DTM" :
            // Only a DTM with qualifier 137 is kept as the document date; the last one found wins.
            if(seg[0,0] == "137")
              doc.DTM = seg;
            break;
          case "UNT" :
            return;
        }
      }
    }
	}
}
