using System;
using System.IO;
using System.Text;

using ixneVio.BaseLib.AnsiX12;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
    /// <summary>
    /// Writes MapObjectDocuments as ANSI X12 segments
    /// </summary>
    public class AnsiX12ObjectWriter : IObjectWriter
    {
        private MapObjectMeta _DocMeta;
        private MapObjectDocument _Doc;
        private StreamWriter _writer;
        private string _useSeRef;
        private string _seRef;
        private AnsiX12Segment _lastSegment;
        private int _numSegments;
        private bool _writeLinebreak = true;

        public AnsiX12ObjectWriter()
        {
            ;   // Do nothing
        }

        public AnsiX12ObjectWriter(MapObjectMeta mom)
        {
            _DocMeta = mom;
        }

        public MapObjectMeta MetaInfo
        {
            get { return _DocMeta; }
        }

        public MapObjectDocument Doc
        {
            get { return _Doc; }
        }

        public void Initialize(System.IO.Stream s, System.Text.Encoding encoding)
        {
            if (encoding == null)
                encoding = System.Text.Encoding.Default;
            _writer = new System.IO.StreamWriter(s, encoding);
        }

        public void WriteObject(IMapObjectDocument o)
        {
            _Doc = o as MapObjectDocument;
            _DocMeta = _Doc.RootMeta;
            Write(_Doc);
        }

        public string UseSeRef
        {
            get { return _useSeRef; }
            set { _useSeRef = value; }
        }

        public bool WriteLinebreak
        {
            get { return _writeLinebreak; }
            set { _writeLinebreak = value; }
        }

        // Implementation

        public void Write(MapObjectDocument doc)
        {
            _seRef = string.Empty;
            _lastSegment = null;
            _numSegments = 0;

			// Counting restarts for each document; _seRef is filled from CTT.
			foreach (MapObjectElement rootElement in doc.Root.Elements)
            {
                WriteNode(rootElement);
            }
            // there is a case in the x12, where the SE segment might be ommitted:
            // if a transaction is created with no fields, i. e. 861 if no openinvoices are in DB
            CheckWriteSE();

            _writer.Flush();
		}

	    
        public void WriteSegmentString(string seg, bool countSegment)
        {
            // Segments written with this method do not update _lastSegment, so CheckWriteSE cannot
            // see them.
            if (WriteLinebreak)
                _writer.WriteLine(seg);
            else
                _writer.Write(seg);

            if (countSegment)
                _numSegments++;
        }

        private void CheckWriteSE()
        {
            if (_lastSegment != null)
                if (_lastSegment.Name != "SE")
                {
                    AnsiX12Segment seSegment = new AnsiX12Segment("SE");
                    // SE counts itself. If 5 segments were written, SE carries 6.
                    _numSegments ++;
                    seSegment[0, 0] = _numSegments.ToString();
                    seSegment[1, 0] = _seRef;

                    WriteAnsiX12Segment(seSegment);
                }
        }

        private void WriteNode(MapObjectElement e)
		{
			if (e.MetaItem.IgnoreOnWrite)
				return;

			// Elements whose names start with G_ are groups: only their children are written as
			// segments.
			if (e.Name.StartsWith("G_"))
			{
				foreach (MapObjectElement subElement in e.Elements)
				{
					WriteNode(subElement);
				}
			}
			else
				WriteSegment(e);
		}

		public void WriteSegment(MapObjectElement e)
		{
			if (e.MetaItem.IgnoreOnWrite)
				return;

			AnsiX12Segment esSegment = new AnsiX12Segment(e.Name);
			int groupOffset = -1;
			int currentOffset = 0;
			foreach (MetaItem currentMetaItem in e.MetaItem.SubItems)
			{
                // Each sub item takes one element index, even when its value is null, so positions
                // are kept.
                groupOffset++;
				currentOffset = 0;
				object val = currentMetaItem.GetInstanceValue(e.Instance);
				if (val != null)
				{
					if (currentMetaItem.HasSubItems)
					{
						currentOffset = -1;
						foreach (MetaItem subItem in currentMetaItem.SubItems)
						{
							currentOffset++;

							// get current val
							string subVal = subItem.GetInstanceStringValue(val);
							// could be null since composite element
							// might not have all of its elements filled
							if (subVal != null)
								SetVal(ref esSegment, groupOffset, currentOffset, subVal);
						}
					}
					else
						SetVal(ref esSegment, groupOffset, currentOffset, currentMetaItem.GetInstanceStringValue(e.Instance));
				}
			}
            
            // check SE
			if (e.Name == "CTT" )
			{
				// CTT Hash Ref Value
			    _seRef = esSegment[0, 0];
                if (_useSeRef != null && _useSeRef.Length > 0)
    			{
					esSegment[0, 0] = _useSeRef;
					_seRef = _useSeRef;
				}
			}

            // check ISA - special handlings
            if (e.Name == "ISA")
            {
                // ISA goes through its own writer, is not counted, and does not set _lastSegment.
                WriteISA(e, esSegment);
                return;
            }

            // write other until here
            WriteAnsiX12Segment(esSegment);
		}


        /// <summary>
        /// Special handling for segment ISA, which does not support the default seperators,
        /// the builder here is using hard-coded defaults.
        /// </summary>
        private void WriteISA(MapObjectElement e, AnsiX12Segment es)
        {
            // Fields are padded to their declared size, so ISA keeps a fixed length.
            Seperators seps = Seperators.SeperatorsDefault;

            StringBuilder sb = new StringBuilder();
            sb.Append("ISA");

            foreach (MetaItem m in e.MetaItem.SubItems)
            {
                sb.Append(seps.DataGroupStart);
                string val = e.GetStringValue(m);
                if (val == null)
                    val = String.Empty;

                // always write rightmost fill chars
                val = val.PadRight(m.Size, ' ');

                sb.Append(val);
            }
            sb.Append( seps.EndOfSegment );

            // write the segment with the builder, to avoid
            // an exception due to invalid seperators
            if (WriteLinebreak)
                _writer.WriteLine(sb.ToString());
            else
                _writer.Write(sb.ToString());
        }

        private void WriteAnsiX12Segment(AnsiX12Segment es)
        {
            string seg = es.ToString();

            if (WriteLinebreak)
                _writer.WriteLine(seg);
            else
                _writer.Write(seg);

			// ISA is written to the output, but for the count
			// it does not count
			if (es.Name != "ISA")
                _numSegments++;

			// save the segment for SE-Check
			_lastSegment = es;
        }

        private void SetVal(ref AnsiX12Segment es, int grp_idx, int de_idx, string val)
        {
            // Empty values leave the element unset.
            if (val == null || val.Length == 0)
                return;
            es[grp_idx, de_idx] = val;
        }
    }
}
