/*
 * Reads the line-based ediBoxInhouse format, where each line is a four-digit key and a value, and
 * turns it into interchange and document entities. Keys up to 300 fill one shared address object
 * and one shared document-info object; key 0006 completes an interchange and key 0300 a document,
 * and either ends the current ReadNext call. The next call resumes with the following line.
 */
using System;
using System.IO;
using ixneVio.BaseLib;

using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// ediBoxInhouse format
    /// </summary>
    public class ediBoxInhouseAddress
    {
        public string Sender;
        public string Receipient;
        public string SenderReference;
    }

    /// <summary>
    /// Plain field holder filled by ediBoxInhouseEntityAnalyzer and read by ediBoxInhouseDocument.
    /// </summary>
    public class ediBoxInhouseDocumentInfo
    {
        public string DocType;
        public string DocNumber;
        public string DocSubType;
        public string DocDate;
    }

    public class ediBoxInhouseEntityAnalyzer : IEntityAnalyzer
    {
        /// <summary>
        /// Maximum segments to scan after start node
        /// </summary>
        public static int MaxScanSegments = 30;

        Stream _stream;
        StreamReaderEx _reader;
        IEntity _current;

        int _offset;
        /// <summary>
        /// Created once per analyzer and passed by reference to every entity built, so lines read
        /// by later calls change what those entities report.
        /// </summary>
        ediBoxInhouseAddress _address = new ediBoxInhouseAddress();
        ediBoxInhouseDocumentInfo _document = new ediBoxInhouseDocumentInfo();

        public ediBoxInhouseEntityAnalyzer()
        {
            
        }

        /// <summary>
        /// Initialize analyzer
        /// </summary>
        /// <param name="s">Stream to seek in</param>
        public void Initialize(Stream s)
        {
            _stream = s;
            _reader = new StreamReaderEx(_stream);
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
            string key = null;
            string value = null;
            string line;

            _current = null;

            line = _reader.ReadLine();
            while (line != null)
            {
                // A blank line, such as a trailing one, carries no field and is skipped.
                if (line.Trim().Length == 0)
                {
                    line = _reader.ReadLine();
                    continue;
                }

                #region Line field parsing
                // Every other line needs at least four characters: the first four are a numeric
                // key and the rest is the value. Shorter lines or non-numeric keys throw.
                key = line.Substring(0, 4).Trim();
                value = line.Substring(4).Trim();
                #endregion
     
                // Keys above 300 are read and ignored.
                if (Convert.ToInt32(key) <= 300)
                {
                    #region Document and address fields
                    switch (key)
                    {
                        case "0001":
                            // The 0001 line position becomes the interchange offset used when 0006
                            // arrives.
                            _offset = Convert.ToInt32(_reader.LastLinePosition);
                            _document.DocType = value;
                            break;
                        case "0002":
                            _address.Receipient = value;
                            break;
                        case "0004":
                            _address.Sender = value;
                            break;
                        case "0006":
                            _address.SenderReference = value;
                            // Nothing checks that 0001, 0002 and 0004 came before; missing fields
                            // stay null or keep values from an earlier interchange.
                            _current = new ediBoxInhouseInterchange(_address, _offset);
                            break;
                        case "0300":
                            _document.DocDate = value;
                            // Unlike the interchange, the document's offset is the position of its
                            // 0300 line.
                            _current = new ediBoxInhouseDocument(_document, Convert.ToInt32(_reader.LastLinePosition));
                            break;
                    }
                    #endregion

                    #region DocSubType and DocNumber fields
                    // Keys 25 to 200 give the number and a sub type by integer division: key 0035
                    // gives (35-25)/5 = 2, key 0027 gives 0; a later key in this range overwrites
                    // both.
                    if ((Convert.ToInt32(key) >= 25) && (Convert.ToInt32(key) <= 200))
                    {
                        _document.DocNumber = value;
                        _document.DocSubType = (Convert.ToInt32((Convert.ToInt32(key) - 25) / 5)).ToString();
                    }
                    #endregion
                }
                // Returning here leaves the reader just past the line that completed the entity.
                if(_current != null)
                    return true;
                
                line = _reader.ReadLine();
            }
            return false;
        }
    }
}
