/*
 * Returns the file name of the attachment on the interchange that carries the current document;
 * arguments are ignored.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

using ixneVio.Data;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of GetFileName.
	/// </summary>
	public class GetFileName : IXsltContextFunction
	{
		public GetFileName() { }
		
		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get { return new XPathResultType[] { XPathResultType.String, XPathResultType.String}; }
		}

		public XPathResultType ReturnType
		{
			get { return XPathResultType.Any; }
		}

		public int Minargs
		{
			get { return 0; }
		}

		public int Maxargs
		{
			get { return 1; }
		}

		public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string FileName = null;
			
			MappingContext context = xsltContext as MappingContext;
			// Without a MappingContext or a current document the function yields null.
			if(context == null)
				return null; 
			
			
			Document doc = context.Doc;
			if(doc == null)
				return null;
			
			FileName = doc.Interchange.Attachment.Filename;
			
			// A missing or empty file name returns a fixed message text instead of an empty value,
			// so the map always receives a non-empty string here.
			if(FileName == null || FileName == string.Empty)
				return "No Filename awailable.";
			
			return FileName ;
		}
		#endregion
	}
}
