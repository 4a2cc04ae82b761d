/*
 * Checks the current node, then advances the reader until it sits on a start element with the
 * given name; returns false if the input ends first.
 */
using System.Xml;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// Summary description for XmlTools.
	/// </summary>
	public class XmlTools
	{
		public XmlTools()
		{
		}

		public static bool ReadStartElement(XmlReader xr, string elementName)
		{
			do
			{
				if(xr.NodeType == XmlNodeType.Element && xr.Name == elementName)
				{
					return true;
				}
			}while(xr.Read());
			return false;
		}

		public static bool ReadStartElement(XmlStreamReader xsr, string elementName)
		{
			do
			{
				if(xsr.CurrentNode.NodeType == XmlNodeType.Element && xsr.CurrentNode.Name == elementName)
				{
					return true;
				}
			} while(xsr.Read());
			
			return false;
		}
	}
}
