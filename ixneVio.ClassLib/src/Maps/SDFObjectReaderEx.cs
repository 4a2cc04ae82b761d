using System;

using ixneVio.BaseLib;
using ixneVio.ClassLib.Maps;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
    /// <summary>
    /// Enhanced classes replace ixneVio.ClassLib.Maps.ObjectReader
    /// Used to read MapObjectDocuments from SDF Text Files.
    /// </summary>
    public class SDFObjectReaderEx : TextObjectReaderBase
    {
        // the field that contains the record tag when document elements are loaded
        int _recordTagPosition;
        string[] _lineTokens;
        private bool _extendedParsing;
        private string _openQuoteChars;
        private string _closeQuoteChars;
        private string _escapeChars;
        private string _additionalSeperators;
        // the seperator char
        private SdfSeperator _seperatorType = SdfSeperator.Tab;

        public SDFObjectReaderEx( )
        {
        }

        public SDFObjectReaderEx(MapObjectMeta mom) : base (mom)
        {
            ;   // do nothing
        }

        #region implement TextObjectReaderBase
        protected override bool ParseLine()
        {
            // use standard split routine if normal ("StandardParsing")
            //
            // We need to use a extended version of String.Split()
            // Features:
            // Additional seperators
            // Removing Quotes around splitted data
            // Escape characters
            if (!ExtendedParsing)
            {
                // Standard parsing has no quote or escape handling; a separator inside a value
                // splits it.
                _lineTokens = ReadLine.Split(Seperator);
            }
            else
            {
                // The configured separator is always included; the additional separators are added
                // to it.
                string seperators = Seperator.ToString() + AdditionalSeperators;
                _lineTokens = StringTools.SplitLine(ReadLine, seperators,
                    OpenQuoteChars, CloseQuoteChars, EscapeChars);
            }
            // Returning false skips the line. String.Split never returns an empty array, so only
            // the extended splitter can trigger this.
            if (_lineTokens.Length == 0)
                return false;

            // get the tag separately, as it will be required in any case
            if (RecordTagPosition >= 0 && RecordTagPosition < _lineTokens.Length)
                RecordTag = _lineTokens[RecordTagPosition];

            if (CurReadElement == null)
                CurReadElement = new ObjectReader.CoreReadElement();

            CurReadElement.Tag = RecordTag;
            CurReadElement.RawContent = ReadLine + "\n";
            CurReadElement.Offset = Reader.LastLinePosition;
            return true;
        }

        protected override void LoadParsedLine(MapObjectElement e)
        {
            // keep position of MetaItems to set values correctly

            // Record tag - if we were using it - OK, if we were not
            // using it, skip it anyway to read the rest of properties (tags included)
            int tokenPos = 1; 
            if (e.MetaItem.SupressRecordTag) 
                tokenPos = 0;

            if (_lineTokens == null)
                throw new System.Exception("No line to load from");

            // loop properties of MetaItem
            foreach (MetaItem p in e.MetaItem.Items)
            {
                if (tokenPos >= _lineTokens.Length)
                    break;   // no more tokens
                if (p.HasSubItems)
                    continue;  // no list items/sub items
                if (p.IgnoreOnRead)
                    continue;    // There is no TagAttribute (which could be used for this),
                                 // so base it on the SdfHandling Attribute.
                string s = _lineTokens[tokenPos];
                if (s != null)
                {
                    s = s.TrimEnd();

                    // Empty tokens leave the property unset, but they still use up a position.
                    if (s != string.Empty)
                    {
                        e.SetValue(p, s);
                    }
                }
                tokenPos ++;
            }
        }
        #endregion

        #region SDF reading properties
        public char Seperator
        {
            // Computed from SeperatorType each time; there is no separate setter.
            get { return SdfHelper.GetCharFromType(_seperatorType); }
        }
        public SdfSeperator   SeperatorType
        {
            get { return _seperatorType; }
            set { _seperatorType = value; }
        }
        public int RecordTagPosition 
        {
            get { return _recordTagPosition; }
            set { _recordTagPosition = value; }
        }

        public bool ExtendedParsing
        {
            get { return _extendedParsing; }
            set { _extendedParsing = value; }
        }

        public string OpenQuoteChars 
        {
            get { return _openQuoteChars; }
            set { _openQuoteChars = value; }
        }

        public string CloseQuoteChars 
        {
            get { return _closeQuoteChars; }
            set { _closeQuoteChars = value; }
        }

         public string EscapeChars 
        {
            get { return _escapeChars; }
            set { _escapeChars = value; }
        }

         public string AdditionalSeperators 
        {
            get { return _additionalSeperators; }
            set { _additionalSeperators = value; }
        }
    #endregion
    }
}
