/*
 * Holds the details of a single node read incrementally from an XmlReader, including its
 * attributes. Clear resets the fields and gives the node a fresh attribute dictionary, so one
 * instance can be reused for each node read.
 */
namespace ixneVio.BaseLib
{
	/// <summary>
	/// Class used to describe Nodes from the XmlReader when read incrementally
	/// </summary>
	public class XmlReaderNode
	{
		public System.Xml.XmlNodeType NodeType;
		public string Name;
		public string Value;
		public long Offset;
		public bool IsSelfEnded;
		public int Depth;
		System.Collections.Specialized.StringDictionary _attribs;
		public XmlReaderNode()
		{
			Clear();
		}
		public void Clear()
		{
			NodeType = System.Xml.XmlNodeType.None;
			Value = null;
			Name = null;
			Offset = -1;
			IsSelfEnded = false;
			// A new dictionary is created rather than emptied, so a dictionary returned earlier by
			// Attributes keeps its entries.
			_attribs = new System.Collections.Specialized.StringDictionary();
		}

		public void AddAttribute(string name, string val)
		{
			if(name==null)
				throw new System.ArgumentException("trying to add attribute without a name", "name");

			// The name is trimmed and StringDictionary keys ignore case, so " ID" and "id" share
			// one entry and the later value wins.
			_attribs[name.Trim()]=val;
		}

		public System.Collections.Specialized.StringDictionary Attributes
		{
			get
			{
				return _attribs;
			}
		}
		public bool HasAttributes
		{
			get
			{
				if(_attribs!=null && _attribs.Count>0)
					return true;
					
				return false;
			}
		}

	}
}
