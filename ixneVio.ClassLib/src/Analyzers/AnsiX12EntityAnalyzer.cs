using System;
using System.IO;

using ixneVio.Api;
using ixneVio.BaseLib.AnsiX12;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// EntityAnalyzer for ANSI-X12 messages
    /// </summary>
    public class AnsiX12EntityAnalyzer : IEntityAnalyzer
    {
        /// <summary>
        /// Maximum segments to scan after start node
        /// </summary>
        public static int MaxScanSegments = 10;

        Stream _stream;
        AnsiX12SegmentReader _reader;
        IEntity _current;

        /// <summary>
        /// The last GS segment seen. Each following ST document is paired with it, so a document
        /// that comes before any GS gets null.
        /// </summary>
        AnsiX12Segment _gs;

        /// <summary>
        /// Constructor
        /// </summary>
        public AnsiX12EntityAnalyzer()
        {
        }

        /// <summary>
        /// Initialize analyzer
        /// </summary>
        /// <param name="s">Stream to seek in</param>
        public void Initialize(Stream s)
        {
            _stream = s;
            _reader = new AnsiX12SegmentReader(_stream);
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

            while (_reader.Read())
            {
                AnsiX12Segment seg = _reader.CurrentSegment;
                // Only ISA start segments, GS and ST matter here; every other segment is skipped.
                if (seg.Type == SegmentType.FrameSegment ||
                    (seg.Type == SegmentType.Segment && seg.Name == "GS") ||
                    (seg.Type == SegmentType.Segment && seg.Name == "ST"))
                {
                    switch (seg.Name)
                    {
                        case "ISA":
                            _current = new AnsiX12Interchange(seg, _reader.LastSegmentPosition);
                            break;
                        default:
                            {
                                // A GS yields no entity on its own. It is only remembered, and the
                                // loop goes on.
                                if (seg.Name == "GS")
                                    _gs = seg;
                                else if (seg.Name == "ST")
                                {
                                    _current = new AnsiX12Document(seg, _reader.LastSegmentPosition, _gs);
                                    // This reads ahead up to SE or MaxScanSegments segments, so after
                                    // it returns the reader is past the document header.
                                    ReadDocumentValues(_current as AnsiX12Document);
                                }
                                break;
                            }
                    }
                }
                if(_current != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Stops at SE or after MaxScanSegments segments after ST. BEG, BSG and BIG all set Begin;
        /// if several appear, the last one read wins and InitMessageType runs again. Segments
        /// consumed here are not looked at again by ReadNext.
        /// </summary>
        void ReadDocumentValues(AnsiX12Document doc)
        {
            // ok start is found. search for interesting entities
            for (int i = 0; i < MaxScanSegments; i++)
            {
                if (!_reader.Read())
                    break;

                AnsiX12Segment seg = _reader.CurrentSegment;
                switch (seg.Name)
                {
                    case "BEG":
                        {
                            doc.Begin = seg;
                            doc.InitMessageType();
                            break;
                        }
                    case "BSG":
                        {
                            doc.Begin = seg;
                            doc.InitMessageType();
                            break;
                        }
                    case "BIG":
                        {
                            doc.Begin = seg;
                            doc.InitMessageType();
                            break;
                        }
                    case "SE":
                        return;
                }
            }
        }

    }
}
