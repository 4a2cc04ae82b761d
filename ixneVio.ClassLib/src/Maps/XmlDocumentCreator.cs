using System;
using System.Xml;
using System.Xml.XPath;
using ixneVio.ClassLib.Maps;
using ixneVio.Data;

namespace ixneVio.ClassLib.Maps
{	
	/// <summary>
	/// Builds an Xml Document of grouped nodes.
	/// </summary>
	public class XmlDocumentCreator
	{
		XmlDocument _xd;
		XPathNavigator _docContext;
		XmlNode _root;
		string _nodePath;
		string _attrbName;

		/// <summary>
		/// Just creates a new Xml Document
		/// </summary>
		public XmlDocumentCreator()
		{	
			_xd = new XmlDocument();
		}

		/// <summary>
		/// The navigator is cloned so later evaluations do not move the caller's position; the
		/// grouped tree is built immediately.
		/// </summary>
		public XmlDocumentCreator(string attrbName, string nodePath, XPathNavigator docContext, XPathNodeIterator xni)
		{
			_xd				= new XmlDocument();
			_docContext		= docContext.Clone();
			_nodePath		= nodePath;
			_attrbName		= attrbName;
			CreateNotes(xni);
		}

		/// <summary>
		/// Creates the rootNode of an Xml Document
		/// </summary>
		/// <param name="nodeName">New rootnode's name</param>
		/// <returns></returns>
		public XmlNode CreateRootNode(string nodeName)
		{
			return _xd.CreateElement(nodeName);
		}
		
		/// <summary>
		/// Creates a new node within the Xml Document
		/// </summary>
		/// <param name="node">Node to append child within</param>
		/// <param name="nodeName">New Nodes name</param>
		/// <returns></returns>
		public XmlNode CreateNewNode(XmlNode node, string nodeName)
		{
			XmlNode xn = _xd.CreateElement(nodeName);
			node.AppendChild(xn);
			return xn;
		}

		/// <summary>
		/// Creates a new attribute for an existing node
		/// </summary>
		/// <param name="node">Node where new attribute should be placed</param>
		/// <param name="attrName">New attributes name</param>
		/// <param name="attrVal">New attributes value</param>
		public void CreateNewAttribute(XmlNode node, string attrName, string attrVal)
		{
			XmlAttribute xattr = _xd.CreateAttribute(attrName);
			xattr.Value = attrVal;
			node.Attributes.Append(xattr);
			return;
		}

		/// <summary>
		/// Used to convert a node set into an Xpath node iterator
		/// </summary>
		/// <returns></returns>
		public XPathNodeIterator ReturnIterator()
		{
			XPathNavigator xn = _root.CreateNavigator();
			return xn.Select("*");
		}

		/// <summary>
		/// Provids an Xpath iterator to navigate through the given nodes children.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public XPathNodeIterator ReturnIterator(XmlNode node)
		{
			XPathNavigator xn = node.CreateNavigator();
			return xn.Select("*");
		}

		/// <summary>
		/// Used to create a node structure until no child nodes remain available
		/// </summary>
		/// <param name="xni"></param>
		private void CreateNotes(XPathNodeIterator xni)
		{
			string rootNodeName = null;
			// Read before the first MoveNext, so this is the node the iterator was positioned on
			// before iteration started.
			rootNodeName = xni.Current.Name.Trim();
			if ((rootNodeName == null) || (rootNodeName == String.Empty))
			{
				if (_nodePath.StartsWith("/"))
				{
					// Takes the text between the leading slash and the last slash, e.g. "/a/b"
					// gives "a".
					rootNodeName = (_nodePath.LastIndexOf("/") > 0) ? _nodePath.Substring(1, _nodePath.LastIndexOf("/")-1) : _nodePath.Substring(1);
				}
				else
				{
					rootNodeName = (_nodePath.LastIndexOf("/") > 0) ? _nodePath.Substring(0, _nodePath.LastIndexOf("/")) : _nodePath;
				}
			}

			if (rootNodeName == null)
			{
				return;
			}

			_root = CreateRootNode(rootNodeName);

			// Each node of the set becomes a child of the new root and copies all of its
			// attributes.
			while (xni.MoveNext())
			{
				//Create the first node
				XmlNode node1 = this.CreateNewNode(_root, xni.Current.Name);
				//Cloning Xpath Navigator to view attributes without destroying the iterator
				XPathNavigator xpn1 = xni.Current.Clone();

				//Reset Navigator to view attributes
				xpn1.MoveToFirstAttribute();
				//Create first Attribute
				this.CreateNewAttribute(node1, xpn1.Name, xpn1.Value);
				
				//Create remaining Attributes
				while (xpn1.MoveToNextAttribute())
				{
					this.CreateNewAttribute(node1, xpn1.Name, xpn1.Value);
				}

				//Create child nodes
				CreateCildNotes(xni, node1);
			}
			System.Console.WriteLine(_root.OuterXml.ToString());
		}

		/// <summary>
		/// Returns the value as an XPath string literal.
		/// </summary>
		private static string XPathLiteral(string value)
		{
			if (value.IndexOf("'") < 0) return "'" + value + "'";
			if (value.IndexOf("\"") < 0) return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// Used to create a child node structure until no child nodes remain available
		/// </summary>
		/// <param name="xni"></param>
		/// <param name="xn"></param>
		private void CreateCildNotes(XPathNodeIterator xni, XmlNode xn)
		{
			// The group value is written as an XPath literal whose quoting suits its content.
			string curGrpVal = xni.Current.GetAttribute(this._attrbName,String.Empty).ToString();

			string nodeCount = _docContext.Evaluate(
				"count(" + _nodePath + "[./@" + _attrbName + "="
				+ XPathLiteral(curGrpVal) + "])").ToString();

			// Every group node gets a count attribute holding the number of document nodes sharing
			// its attribute value.
			this.CreateNewAttribute(xn,"count",nodeCount.ToString());

			//Create new Xpath iterator
			XPathNodeIterator xni1 = _docContext.Select(
				_nodePath + "[./@" + _attrbName + "="
				+ XPathLiteral(curGrpVal) + "]");

			// Members are only copied as children when the group holds more than one node.
			while (xni1.MoveNext() && (Convert.ToInt32(nodeCount) > 1))
			{
				//Create the child node
				XmlNode node1 = this.CreateNewNode(xn, xni1.Current.Name);
				//Cloning Xpath Navigator to view attributes without destroying the iterator
				XPathNavigator xpn1 = xni1.Current.Clone();

				//Reset Navigator to view attributes
				xpn1.MoveToFirstAttribute();
				//Create first Attribute
				this.CreateNewAttribute(node1, xpn1.Name, xpn1.Value);
				
				//Create remaining Attributes
				while (xpn1.MoveToNextAttribute())
				{
					this.CreateNewAttribute(node1, xpn1.Name, xpn1.Value);
				}
			}
		}
	}
}
