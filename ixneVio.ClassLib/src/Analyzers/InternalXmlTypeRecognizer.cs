/*
 * Accepts text as internal XML when it looks like markup and contains an "<Interchange " tag
 * anywhere.
 */
using System;

using ixneVio.Api;

namespace ixneVio.ClassLib.Analyzers
{
  /// <summary>
  /// Summary description for InternalXmlTypeRecognizer.
  /// </summary>
  public class InternalXmlTypeRecognizer : IFileTypeRecognizer
  {
    #region IFileTypeRecognizer Member
    public bool CheckString(string input)
    {
      // Both branches need "<Interchange " with the trailing space; a declaration such as "<?xml"
      // fails the first test and takes the second, which also needs a ">".
      if(
        input.StartsWith("<xml") ||
        input.StartsWith("<XML"))
      {
        if(input.IndexOf("<Interchange ") != -1)
          return true;
      }
      else
        if(input.StartsWith("<") && input.IndexOf(">")!= -1)
      {
        if(input.IndexOf("<Interchange ") != -1)
          return true;
      }

      return false;
    }

    public bool CheckBytes(byte[] input)
    {
      return false;
    }

    public bool WantsString
    {
      get
      {
        return true;
      }
    }

    public ixneVio.Api.EdiFileType FileType
    {
      get
      {
        return EdiFileType.Xml;
      }
    }
    #endregion
  }
}
