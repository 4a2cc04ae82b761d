using System;

using ixneVio.ClassLib.Maps;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class FixedLengthObjectReaderEx : TextObjectReaderBase
	{
        int _recordTagPosition;
		int _recordTagLength = -1;
		bool _searchPartialProp;

        #region ctor
        public FixedLengthObjectReaderEx()
        {
        }

        public FixedLengthObjectReaderEx(MapObjectMeta mom) : base(mom)
        {
            ;   // do nothing
        }
        #endregion
        #region implement TextObjectReaderBase
        
        protected override bool ParseLine()
        {
            // the FixedLength format has no syntax restrictions:
            // it only reads each line from file integrally,
            // getting all elements from each line

            // record tag has position-range configurable, but it is important to note that
            // it, typically, wont't be read from first char (position 0):
            // there is a transaction-type at beginning of line always.
            if (RecordTagPosition == -1)
            {
                // An empty tag means the line cannot be matched by name.
                RecordTag = string.Empty;
            }
            else if (ReadLine.Length < RecordTagPosition)
            {
                // The line ends before the tag position, so it carries no tag.
                RecordTag = string.Empty;
                SearchPartial = RecordTagLength == -1;
            }
            else if (RecordTagLength == -1)
            {
                // With no configured length, up to 30 characters are taken and matched partially.
                // Position 2 on a 10-character line gives the 8 characters from index 2.
                RecordTag = ReadLine.Substring(RecordTagPosition, Math.Min(ReadLine.Length - RecordTagPosition, 30));
                SearchPartial = true;
            }
            else
            {
                // Lines shorter than RecordTagPosition are handled above, so the length is never
                // negative here.
                RecordTag = ReadLine.Substring(RecordTagPosition, Math.Min(ReadLine.Length - RecordTagPosition, RecordTagLength));
                SearchPartial = false;
            }

            // Forces partial matching even when an exact tag length is configured.
            if (SearchPartialProp)
                SearchPartial = true;

            if (CurReadElement == null)
                CurReadElement = new ObjectReader.CoreReadElement();
            CurReadElement.Tag = RecordTag;
            // The newline is added back because ReadLine strips it and trailing blanks.
            CurReadElement.RawContent = ReadLine + "\n";
            CurReadElement.Offset = Reader.LastLinePosition;
            return true;
        }

        protected override void LoadParsedLine(MapObjectElement e)
        {
            int pos = 0;

            // at the beginning, if we are not extracting the tag, just skip it
            if (this.RecordTag != null && this.RecordTag.Length > 0)
                if (RecordTagPosition == 0)
                    pos += RecordTag.Length;

            foreach (MetaItem mi in e.MetaItem.Items)
            {
                if (pos >= ReadLine.Length)
                    break;   // no more chars
                // Nested items take no characters, so they do not move the position.
                if (mi.HasSubItems)
                    continue;  // ignore sub objects
                if (mi.IgnoreOnRead)
                    continue;    // not for objectreader

                // An item with no SizeAttribute gets length 0 and takes no characters from the
                // line.
                int len = 0;
                if (mi.SizeAttribute != null) // Size has been set
                    len = mi.SizeAttribute.Size;

                // The last field is cut at the end of the line. Size 10 at pos 95 on a
                // 100-character line reads 5 characters.
                len = Math.Min(len, ReadLine.Length - pos);
                string s = ReadLine.Substring(pos, len);
                s = s.TrimEnd(' ');
                // Blank fields are left unset rather than set to an empty string.
                if (s != null && s != string.Empty)
                {
                    try
                    {
                        e.SetValue(mi, s);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Unable load field " + mi.Name +
                        " in Record " + RecordTag + " line " + LineNumber + " position " + pos + ": " + ex.Message);
                    }
                }
                // The position moves by the clipped length, so later items start after the real
                // end of the line and hit the break.
                pos += len;
            }
        }

        
		#endregion

		#region Fixed reading properties
        
        /// <summary>
        /// Position where Record Tag is located. Range: 0 to +n.
        /// If set to -1, the Record does not expose a tag.
        /// To set length use RecordTagLength.
        /// </summary>
        public int RecordTagPosition
        {
            get { return _recordTagPosition; }
            set { _recordTagPosition = value;  }
        }

		/// <summary>
		/// Set to -1 to search anywhere in string
		/// to set position use RecordTagPosition.
		/// </summary>
		public int RecordTagLength
		{
			get { return _recordTagLength; }
			set { _recordTagLength = value; }
		}

		// flag to search partial records
		// even if tag length is known
		public bool SearchPartialProp
		{
			get { return _searchPartialProp; }
			set { _searchPartialProp = value; }
		}

		#endregion
	}
}
