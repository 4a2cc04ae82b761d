using System;
using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
    /// <summary>
    /// IFileTypeRecognizer which checks for a TexWeave Tag
    /// to ensure that only TexWeave xml data will be processed 
    /// </summary>
    public class TexWeaveTypeRecognizer : IFileTypeRecognizer
    {
        public TexWeaveTypeRecognizer()
        {
        }

        #region IFileTypeRecognizer Members

        /// <summary>
        /// check if input is a TexWeave XML
        /// </summary>
        /// <param name="input">string</param>
        /// <returns>true or false</returns>
        public bool CheckString(string input)
        {
            if(
                input.StartsWith("<xml")||
                input.StartsWith("<XML")||
                ( input.StartsWith("<") &&
                input.IndexOf(">")!= -1 )
                )
            {
                if(   
                    input.IndexOf("<TexWeaveSimpleINTERCHANGE>") != -1 ||
                    input.IndexOf("<TexWeaveFullINTERCHANGE>") != -1 ||
                    input.IndexOf("<TexWeaveMixedINTERCHANGE>") != -1
                   )
                {
                   return  true;   
                }
                
            }
            return false;


        }




        /// <summary>
        /// Byte input is never recognized.
        /// </summary>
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
            get { return ixneVio.Api.EdiFileType.TexWeave; }
        }
        #endregion
    }
}
