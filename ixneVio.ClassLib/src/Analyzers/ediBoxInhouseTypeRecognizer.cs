/*
 * Recognizes ediBoxInhouse text by its first line key; byte input is never accepted.
 */
using System;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// Summary description for ediBoxInhouseTypeRecognizer
    /// </summary>
    public class ediBoxInhouseTypeRecognizer : IFileTypeRecognizer
    {
        public ediBoxInhouseTypeRecognizer()
        {
        }

        #region IFileTypeRecognizer Member
        public bool CheckString(string input)
        {
            // Input must start with the key 0001, the line that ediBoxInhouseEntityAnalyzer reads
            // as document type and interchange start; the rest of the line is not checked.
            if (input.StartsWith("0001"))
                return true;
            return false;
        }

        public bool CheckBytes(byte[] input)
        {
            return false;
        }

        public bool WantsString
        {
            get { return true; }
        }

        public ixneVio.Api.EdiFileType FileType
        {
            get { return ixneVio.Api.EdiFileType.ediboxInhouse; }
        }
        #endregion
    }
}
