/*
 * Presents a set of map object documents as a read-only XPath tree, so XPath queries and XSLT can
 * run over it. A synthetic root node has the first document's root element as its first child, and
 * the other documents' root elements follow it as siblings in set order. Map elements become XPath
 * elements. Meta items without sub items whose value on the element is not null become attributes,
 * with values turned into strings by StringTools.ToXmlString. The position is a group of fields
 * (node type, element, its sibling index, attribute meta item, current document) that the Move
 * methods update together, mostly through MoveNavigator, and that Clone and MoveTo copy as a
 * whole.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>XPath navigator over a MapObjectDocumentSet.</summary>
	public class MapDocNavigator : XPathNavigator
	{
		#region Constructors
		/// <summary>
		/// Reads index 0, so the set must hold at least one document. Every document's RootMeta is
		/// given the same name table, so all documents draw their names from this navigator's
		/// table. The navigator starts on the root node.
		/// </summary>
		public MapDocNavigator(MapObjectDocumentSet docSet)
		{
			this._documentSet = docSet;
			this._currentDocument = this._documentSet[0];
			this._NameTable = new NameTable();
			// The empty string is returned by Name, Prefix and NamespaceURI for many nodes.
			this._NameTable.Add(string.Empty);
			this._rootMeta = this._currentDocument.RootMeta;
			this._rootMeta.NameTable = this._NameTable;
			foreach (MapObjectDocument doc in docSet)
			{
				doc.RootMeta.NameTable = this._NameTable;
			}
			this._NodeType = XPathNodeType.Root;
		}

		/// <summary>
		/// Wraps a single document in a set that has no further documents.
		/// </summary>
		public MapDocNavigator(MapObjectDocument doc) : this(new MapObjectDocumentSet(doc, new MapObjectDocument[0]))
		{
		}
		#endregion

		// This constructor is needed for the Clone method
		private MapDocNavigator(){}

		#region ElementIndex
		/// <summary>
		/// Element at the current position; null on the root node. On an attribute it stays the
		/// element that owns the attribute.
		/// </summary>
		private MapObjectElement _Element;
		/// <summary>
		/// Index of _Element in its parent's Elements list, kept so that sibling moves need no
		/// search; 0 for document roots.
		/// </summary>
		private int _ElementIndex = 0;

		/// <summary>
		/// Get the currently active element
		/// </summary>
		public MapObjectElement CurrentElement
		{
			get { return this._Element; }
		}
		#endregion

		#region MItem
		/// <summary>
		/// Meta item of the current attribute; cleared by MoveNavigator and MoveToRoot.
		/// </summary>
		private MetaItem _MItem;
		#endregion

		#region DocumentSet
		private MapObjectDocumentSet _documentSet;
		#endregion

		#region Root
		/// <summary>
		/// Meta of the first document's root, copied along by Clone and MoveTo.
		/// </summary>
		private MapObjectMeta _rootMeta;
		#endregion

		#region CurrentDocument
		/// <summary>
		/// Document owning the current element; reset to the first document on the root node, and
		/// compared by IsDescendant and IsSamePosition.
		/// </summary>
		private MapObjectDocument _currentDocument;
		#endregion

		#region NodeType
		/// <summary>
		/// Only Root, Element and Attribute are ever stored here.
		/// </summary>
		private XPathNodeType _NodeType;
		public override System.String BaseURI {get{return String.Empty;}}
		#endregion

		#region HasAttributes
		public override bool HasAttributes
		{
			get 
			{ 
				switch (this._NodeType)
				{
					case XPathNodeType.Element:
						// Elements whose meta item is a list report no attributes. Other elements
						// have attributes when FindNextAttribute finds a first simple item with a
						// non-null value.
						if(this._Element.MetaItem.IsList)
						{
							return false;
						}
						else
						{
							return this.FindNextAttribute(this._Element, null) != null;
						}
					default:
						return false;
		        }
		    }
		}
		#endregion

		#region HasChildren
		public override bool HasChildren
		{
			get 
			{ 
				switch (this._NodeType)
				{
					case XPathNodeType.Element:
						return this._Element.Elements.Count > 0;
					case XPathNodeType.Root:
						// The root always has a child, because the first document's root element
						// is its first child.
						return true;
					default:
						return false;
				}
			}
		}
		#endregion

		#region IsEmptyElement
		public override bool IsEmptyElement
		{ 
			get
			{
				// Only child elements count; an element with attributes but no children is still
				// empty.
				return !this.HasChildren;
			}
		}
		#endregion

		#region LocalName
		public override string LocalName 
		{
			// There are no prefixes or namespaces, so the local name is the full name.
			get {return this.Name;}
		}
		#endregion

		#region Name
		public override string Name
		{
			get 
			{
				switch (this._NodeType)
				{
					case XPathNodeType.Element:
						// Element and attribute names both come from the meta items'
						// NameTabledName.
						return this._Element.MetaItem.NameTabledName;
					case XPathNodeType.Attribute:
						return _MItem.NameTabledName;
					default:
						return string.Empty;
				}
			}
		}
		#endregion

		#region NamespaceURI
		public override string NamespaceURI 
		{
			get {return String.Empty;}
		}
		#endregion

		#region NodeType
		public override XPathNodeType NodeType
		{
			get {return _NodeType;}
		}
		#endregion

		#region NameTable
		private System.Xml.XmlNameTable _NameTable;

		public override XmlNameTable NameTable
		{
			get {return _NameTable;}
		}
		#endregion

		#region Prefix
		public override System.String Prefix 
		{
			get {return String.Empty;}
		}
		#endregion

		#region Value
		public override System.String Value
		{
			get 
			{
				switch (this._NodeType)
				{
					case XPathNodeType.Element:
						return String.Empty;
					case XPathNodeType.Attribute:
						// An attribute's value is the element's value for the current meta item,
						// turned into a string by StringTools.ToXmlString.
						return this.CultureSafeToString(this._Element.GetValue(this._MItem));
					default:
						return String.Empty;
				}
			}
		}
		#endregion

		#region XmlLang
		public override string XmlLang
		{
			get {return String.Empty;}
		}
		#endregion

		#region Clone
		/// <summary>
		/// Uses the private constructor to skip the name table setup. It then copies every position
		/// field, so the clone shares the document set and name table and can move on its own.
		/// </summary>
		public override XPathNavigator Clone()
		{
			MapDocNavigator nav = new MapDocNavigator();
			nav._documentSet = this._documentSet;
			nav._rootMeta = this._rootMeta;
			nav._currentDocument = this._currentDocument;
			nav._Element = this._Element;
			nav._ElementIndex = this._ElementIndex;
			nav._MItem = this._MItem;
			nav._NodeType = this._NodeType;
			nav._NameTable = this._NameTable;
			return nav;
		}
		#endregion

		#region GetAttribute
		public override string GetAttribute(string localName, string namespaceURI)
		{
			// Only elements have attributes, and only in the empty namespace; the value is looked
			// up on the element by name.
			if (this._NodeType == XPathNodeType.Element && namespaceURI.Length==0)
			{
				return this.CultureSafeToString(this._Element.GetValue(localName));
			}
			return string.Empty;
		}
		#endregion

		#region GetNamespace
		public override string GetNamespace(string localName)
		{
			return String.Empty;
		}
		#endregion

		#region IsDescendant
		public override bool IsDescendant(XPathNavigator nav)
		{
			if (nav is MapDocNavigator)
			{
				MapDocNavigator cast = (MapDocNavigator)nav;
				// Positions can only be related when both navigators share the document set and
				// the current document.
				if (this._documentSet != cast._documentSet) return false;
				if (this._currentDocument!= cast._currentDocument) return false;
				// The root contains every non-root position whose current document matches its
				// own, which after MoveToRoot is the first document.
				if (this._NodeType == XPathNodeType.Root && cast._NodeType != XPathNodeType.Root) return true;
				if (this._NodeType != XPathNodeType.Element) return false;
				if (this._Element == cast._Element)
				{
					// On the same element, this contains the other only when this is on the
					// element and the other is on one of its attributes.
					return (this._NodeType == XPathNodeType.Element) && !(cast._NodeType == XPathNodeType.Element);
				}
				if (cast._Element == null) return false;
				// Walks the other position's ancestors up to a top-level element, looking for this
				// element.
				MapObjectElement p = cast._Element.Parent;
				while (p!=null)
				{
					if (p == this._Element) return true;
					p = p.Parent;
				}
			}
			return false;
		}
		#endregion

		#region IsSamePosition
		public override bool IsSamePosition(XPathNavigator other)
		{
			if (other is MapDocNavigator)
			{
				MapDocNavigator cast = (MapDocNavigator)other;
				if (this._documentSet != cast._documentSet) return false;
				if (this._currentDocument!= cast._currentDocument) return false;
				if (this._NodeType != cast._NodeType) return false;
				if (this._Element != cast._Element) return false;
				// Two attributes of the same element differ only by their meta item.
				if (this._NodeType == XPathNodeType.Attribute && this._MItem != cast._MItem) return false;
				return true;
			}
			return false;
		}
		#endregion

		#region MoveTo
		public override bool MoveTo(XPathNavigator other)
		{
			// A foreign navigator leaves this one unmoved and returns false; otherwise every
			// position field is copied.
			if (other is MapDocNavigator)
			{
				MapDocNavigator cast = (MapDocNavigator)other;
				this._documentSet = cast._documentSet;
				this._rootMeta = cast._rootMeta;
				this._currentDocument = cast._currentDocument;
				this._Element = cast._Element;
				this._ElementIndex = cast._ElementIndex;
				this._MItem = cast._MItem;
				this._NodeType = cast._NodeType;
				this._NameTable = cast._NameTable;
				return true;
			}
			return false;
		}
		#endregion

		#region MoveToAttribute
		public override bool MoveToAttribute(string localName, string namespaceURI)
		{
			if (this._NodeType != XPathNodeType.Element) return false;
			// Only items without sub items count as attributes. The value is not checked here, so
			// a name with a null value still gives an attribute position.
			MetaItem mi = this._Element.MetaItem.Items.Find(localName);
			if (mi!= null && !mi.HasSubItems)
			{
				_NodeType = XPathNodeType.Attribute;
				_MItem = mi;
				return true;
			}
			return false;
		}
		#endregion

		#region MoveToFirst
		public override bool MoveToFirst()
		{
			if (this._NodeType != XPathNodeType.Element) return false;
			MapObjectElement parent = this._Element.Parent;
			// A top-level element has no parent element, so this does not jump to the first
			// document's root.
			if (parent == null) return false;
			if (parent.Elements.Count > 0)
			{
				this.MoveNavigator(parent.Elements[0], 0);
				return true;
			}
			return false;
		}
		#endregion

		#region MoveToFirstAttribute
		public override bool MoveToFirstAttribute()
		{
			if (this._NodeType != XPathNodeType.Element) return false;
			MetaItem nextAttr = this.FindNextAttribute(this._Element, null);
			if(nextAttr!= null)
			{
				_MItem= nextAttr;
				this._NodeType = XPathNodeType.Attribute;
				return true;
			}
			return false;
		}
		#endregion

		#region MoveToFirstChild
		public override bool MoveToFirstChild()
		{
			if (this._NodeType == XPathNodeType.Root)
			{
				// From the root the first child is always the first document's root element; the
				// other documents are reached from it with MoveToNext.
				this.MoveNavigator(this._documentSet[0].Root, 0);
				return true;
			}
			if (this._NodeType != XPathNodeType.Element) return false;
			if (this._Element.Elements.Count > 0)
			{
				this.MoveNavigator(this._Element.Elements[0], 0);
				return true;
			}
			return false;
		}
		#endregion

		#region MoveToFirstNamespace
		public override bool MoveToFirstNamespace(XPathNamespaceScope scope)
		{
			return false;
		}
		#endregion

		#region MoveToId
		public override bool MoveToId(string id)
		{
			return false;
		}
		#endregion

		#region MoveToNamespace
		public override bool MoveToNamespace(string name)
		{
			return false;
		}
		#endregion

		#region MoveToNext
		public override bool MoveToNext()
		{
			if (this._NodeType != XPathNodeType.Element) return false;
			MapObjectElement parent = this._Element.Parent;
			if(parent == null)
			{
				// For a document root, the next sibling is the root of the next document in the
				// set. With three documents, the root of document 1 moves to the root of document
				// 2, and from document 2 the call returns false.
				int docIndex = this._documentSet.IndexOf(this._currentDocument);
				if (docIndex == -1) return false;
				if (docIndex < this._documentSet.Count-1)
				{
					this.MoveNavigator(this._documentSet[docIndex+1].Root, 0);
					return true;
				}
				return false;
			}
			// Relies on the stored index: with 4 children, index 2 moves to index 3, and index 3
			// returns false.
			int ix = this._ElementIndex;
			if (ix < parent.Elements.Count-1)
			{
				ix++;
				this.MoveNavigator(parent.Elements[ix], ix);
				return true;
			}
			return false;
		}
		#endregion

		#region MoveToNextAttribute
		public override bool MoveToNextAttribute()
		{
			if (this._NodeType != XPathNodeType.Attribute) return false;
			MetaItem nextAttr = this.FindNextAttribute(this._Element, this._MItem);
			if(nextAttr!= null)
			{
				_MItem= nextAttr;
				return true;
			}
			return false;			
		}
		#endregion

		#region MoveToNextNamespace
		public override bool MoveToNextNamespace(XPathNamespaceScope scope)
		{
			return false;
		}
		#endregion

		#region MoveToParent
		public override bool MoveToParent()
		{
			if (this._NodeType == XPathNodeType.Root) return false;
			if (this._NodeType != XPathNodeType.Element)
			{
				// From an attribute, the parent is the owning element; _Element and _ElementIndex
				// already point at it, so only the node type changes.
				this._NodeType = XPathNodeType.Element;
				return true;
			}
			
			if (this._Element.Parent == null)
			{
				// A top-level element's parent is the root node, which lists the document roots
				// as its children.
				this.MoveToRoot();
				return true;
			}
			MapObjectElement parent = this._Element.Parent;
			int ix=0;
			// Only the child's index was kept, so the parent's own sibling index is found with
			// IndexOf; a top-level parent gets 0, like every document root.
			if (parent.Parent != null) ix = parent.Parent.Elements.IndexOf(parent);
			this.MoveNavigator(parent, ix);
			return true;

		}
		#endregion

		#region MoveToPrevious
		public override bool MoveToPrevious()
		{
			if (this._NodeType != XPathNodeType.Element) return false;
			MapObjectElement parent = this._Element.Parent;
			if(parent == null)
			{
				// Mirrors MoveToNext: a document root steps back to the previous document's root,
				// and the first document has no previous sibling.
				int docIndex = this._documentSet.IndexOf(this._currentDocument);
				if (docIndex == -1) return false;
				if (docIndex > 0)
				{
					this.MoveNavigator(this._documentSet[docIndex-1].Root, 0);
					return true;
				}
				return false;
			}
			int ix = this._ElementIndex;
			// Index 0 is the first child and has no previous sibling.
			if (ix > 0)
			{
				ix--;
				this.MoveNavigator(parent.Elements[ix], ix);
				return true;
			}
			return false;
		}
		#endregion

		#region MoveToRoot
		public override void MoveToRoot()
		{
			_NodeType = XPathNodeType.Root;
			// Always returns to the first document, whichever document the navigator was in.
			_currentDocument = this._documentSet[0];
			_Element = null;
			this._ElementIndex = 0;
			_MItem = null;
		}
		#endregion

		#region Private Functions

		#region MoveNavigator
		/// <summary>
		/// Sets every field for an element position. idx must be e's index in its parent's
		/// Elements, or 0 for a document root, or later sibling moves will pick the wrong element.
		/// </summary>
		private void MoveNavigator(MapObjectElement e, int idx)
		{
			_NodeType = XPathNodeType.Element;
			this._currentDocument = e.Document;
			_Element = e;
			this._ElementIndex = idx;
			_MItem = null;
		}
		#endregion

		#region FindNextAttribute
		/// <summary>
		/// Scans the element's meta items in order, starting after prev, and returns the first item
		/// that has no sub items and a non-null value on e. For items [a (has sub items), b (null),
		/// c ("x")], prev null gives c and prev c gives null. If prev is not in the list, IndexOf
		/// returns -1, so the scan starts again at 0.
		/// </summary>
		private MetaItem FindNextAttribute(MapObjectElement e, MetaItem prev)
		{
			MetaItem parent = e.MetaItem;
			int index = 0;
			if(prev!= null)
			{
				index = parent.Items.IndexOf(prev)+1;
			}

			while (index < parent.Items.Count)
			{
				if (!parent.Items[index].HasSubItems )
				{
					object val = e.GetValue(parent.Items[index]);
					if (val != null)
					{
						return parent.Items[index];
					}
				}
				index++;
			}
			return null;
		}
		#endregion
		/// <summary>
		/// All attribute values pass through here on their way to XPath strings.
		/// </summary>
		private string CultureSafeToString(object obj)
		{
			return ixneVio.BaseLib.StringTools.ToXmlString(obj);
		}
		#endregion
	}
}
