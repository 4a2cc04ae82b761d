/*
 * Reads map object documents from an XML stream one node at a time and builds a tree of
 * MapObjectElements that mirrors the XML nesting. ReadNextElement pulls the next node, records its
 * tag, text and offset, and lets ParseLine decide whether the node is usable, recursing past nodes
 * it rejects. ReadDocumentElement then maps that node onto meta items: a start tag either selects
 * the primitive property that the following text fills or creates and appends a child element, and
 * an end tag moves back to the parent element. The current element, current property and current
 * read element are shared between these calls, so each node must go through ReadNextElement before
 * ReadDocumentElement. ReadNextObject drives this loop until CheckEndCondition sees the closing
 * tag of the root or of the trigger record.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

using ixneVio.ClassLib.Maps;
using ixneVio.Api;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
	/// Used to read MapObjectDocuments from XML streams.
	/// </summary>
	public class XmlObjectReaderEx : IObjectReaderEx2
	{
		#region fields
		/// <summary>
		/// When true, a start tag named like the current element matches that element at any depth;
		/// see FindSubMetaItemByEffectiveName.
		/// </summary>
		private bool		_useOfAdditionalXmlRootTag;
		/// <summary>
		/// Stream offset of the last start or end tag, copied into the read element by ParseLine.
		/// </summary>
		private long		_offset;
		private string		_readLine;
		/// <summary>
		/// Name of the last start or end tag; it stays null for text nodes because ReadNextElement
		/// clears it for every node.
		/// </summary>
		private string		_recordTag;

		/// <summary>
		/// Reused across start tags, but each end tag replaces it with a new instance, so a caller
		/// holding the earlier one keeps the start tag's values.
		/// </summary>
		private ixneVio.ClassLib.Maps.ObjectReader.CoreReadElement _curReadElement;
		/// <summary>
		/// Element that start tags nest under; it moves down on non-primitive start tags and back
		/// to the parent on their end tags, never above level 0.
		/// </summary>
		private MapObjectElement   _curElement;
		/// <summary>
		/// Primitive meta item that the next text or CDATA value is stored into; it stays set until
		/// a later start tag replaces it.
		/// </summary>
		private MetaItem		   _curProp;

		private ixneVio.BaseLib.XmlStreamReader _Reader;
		private MapObjectMeta	   _objectMeta;
		private MapObjectDocument _document;

		/// <summary>
		/// Replaces XML entities in attribute and text values before they are stored.
		/// </summary>
		private NamedEntities _ne = new NamedEntities();
		#endregion
		
		#region Constructor

		public XmlObjectReaderEx()
		{}

		protected XmlObjectReaderEx(MapObjectMeta mom)
		{
			_objectMeta = mom;
		}

		#endregion

		#region IObjectReaderEx2 Members

		public void InitializeSteppedRead(ixneVio.BaseLib.XmlStreamReader xmlStreamReader)
		{
			// Clearing the current element makes the next start tag build a fresh root element
			// from ObjectMeta.Root.
			_Reader  = xmlStreamReader;
			_curElement = null;
		}

		public void Initialize(System.IO.Stream s, System.Text.Encoding encoding)
		{
			// A null encoding falls back to Encoding.Default.
			if (encoding == null)
				encoding = System.Text.Encoding.Default;
			ixneVio.BaseLib.StreamReaderEx sr = new StreamReaderEx(s, encoding);
			InitializeSteppedRead(new ixneVio.BaseLib.XmlStreamReader(sr));
		}

        public MapObjectMeta ObjectMeta
        {
            get { return _objectMeta; }
            set { _objectMeta = value; }
        }
        
        public System.Type ObjectMetaType
        {
            get { if (_objectMeta != null) return _objectMeta.MapObjectType; return null; }
            set
            {
                // Meta is rebuilt only when the type differs, so repeating the same type keeps the
                // existing meta instance.
                if (value == ObjectMetaType)
                    return;
                ObjectMeta = new MapObjectMeta(value);
            }
        }

        public MapObjectDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        /// <summary>
        /// Not available anymore, interface have changed !!!!! 
        /// </summary>
        public bool PositionOnDocument(string doc_ref)
        {
           throw new NotImplementedException("Obsolete PositionOnDocument");
        }

		public IMapObjectDocument ReadNextObject() 
		{
			// Each call starts a new document but keeps _curElement, so nesting continues from
			// where the previous call stopped. Elements are appended inside ReadDocumentElement,
			// so the loop only tests the end condition, and the closing tag that ends the document
			// is consumed.
			_document = new MapObjectDocument(_objectMeta);
            
			while (ReadNextElement())
			{
				if (ReadDocumentElement())
					if (_curElement != null)
						if (CheckEndCondition())
							break;
			}
			return _document;
		}

		public IMapObjectDocument ReadNextObject(Type t)
		{
			// Unlike the ObjectMetaType setter, this builds new meta on every call, even for the
			// same type.
			_objectMeta = new MapObjectMeta(t);
			return ReadNextObject();
		}

		public bool ReadNextElement()
		{
			_readLine = null;
			_recordTag = null;
			if (!_Reader.Read())
			{
			    // If no node produced a read element before end of input, _curReadElement is
			    // still null and there is no tag to clear.
			    if (_curReadElement != null)
			        _curReadElement.Tag = string.Empty;
				return false;
			}

			// Check if it is a tag or a value for the current tag
			switch (_Reader.NodeType)
			{
				case System.Xml.XmlNodeType.Element:
					// For a start tag both the tag and the line hold the element name.
					_recordTag = _Reader.Name;
					_readLine = _Reader.Name;
					_offset = _Reader.CurrentNode.Offset;
					break;
				case System.Xml.XmlNodeType.Text:
					// Text and CDATA carry no tag; their trimmed value becomes the line.
					_readLine = _Reader.Value.Trim();
					break;
				case System.Xml.XmlNodeType.CDATA:
					_readLine = _Reader.Value.Trim();
					break;
				case System.Xml.XmlNodeType.EndElement:
					_recordTag = _Reader.Name;
					_offset = _Reader.CurrentNode.Offset;
					break;
				case System.Xml.XmlNodeType.Attribute:
					// should never occure
					break;
			}

			// Nodes that ParseLine rejects are skipped by recursing to the next node, so a true
			// result always leaves a start tag, end tag, text or CDATA node current.
			return ParseLine() ||ReadNextElement();
		}

		private bool ParseLine()
		{
			if (_Reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				if (_curReadElement == null)
					_curReadElement = new ixneVio.ClassLib.Maps.ObjectReader.CoreReadElement();
				_curReadElement.Offset = _offset;
				_curReadElement.Tag = _recordTag;
				return true;
               
			}
			
			if (_Reader.NodeType == System.Xml.XmlNodeType.Text || _Reader.NodeType == System.Xml.XmlNodeType.CDATA)
			{
				// Text before the first start tag has no element to belong to, so it is rejected
				// and skipped.
				if (_curElement == null)
					return false;
				// Text reuses the read element of the preceding start tag and adds its value as
				// raw content.
				_curReadElement.RawContent = _readLine + "\n";
				return true;
			}
			
			if (_Reader.NodeType == System.Xml.XmlNodeType.EndElement)
			{
				// End tags get a leading slash, e.g. </ORDER> gives the tag "/ORDER", which is the
				// form CheckEndCondition compares against.
				_curReadElement = new ixneVio.ClassLib.Maps.ObjectReader.CoreReadElement();
				_curReadElement.Tag = "/" + _recordTag;
				_curReadElement.Offset = _offset;
				return true;
			}
			return false;
		}

        public ICoreReadElement CurrentReadElement
        {
            get { return _curReadElement; }
        }

		/// <summary>
		/// Returns true for every node type; an unknown start tag throws instead of returning
		/// false.
		/// </summary>
		public bool ReadDocumentElement()
		{
			MetaItem mi = null;

			CheckDocument();

			switch (_Reader.NodeType)
			{
				case System.Xml.XmlNodeType.Element:
					if (_curElement == null)
					{
						// Create new document root element
                        _curElement = new MapObjectElement(ObjectMeta.Root, null);

					}
					// Get corresponding sub meta item
					mi = FindSubMetaItemByEffectiveName(_Reader.Name);
				    // For an interchange record below level 0, the lookup is retried one level up
				    // so that a sibling record following a finished one is found; any other miss
				    // throws.
				    if (mi == null)
				        {
					    	if (_curElement.MetaItem.IsInterchangeRecord)
						    {
							    if (_curElement.Level > 0)
							    {
								    _curElement = _curElement.Parent;
								    mi = FindSubMetaItemByEffectiveName(_Reader.Name);
								    if (mi == null)
										{
											throw new Exception("Could' t find the corresponding MetaItem '" + _Reader.Name + "'  in Current Element [" +
												_curElement.Name + "]");
										}
							    }
						    }
						    else
						    {
							    throw new Exception("Could' t find the corresponding MetaItem '" + _Reader.Name + "'  in Current Element [" +
								    _curElement.Name + "]");
						    }
					    }
                    if (!mi.IgnoreOnRead)
                    {   //There is no TagAttribute (which could be used for this), so base it on the XmlHandling Attribute.

                        // Check of correspondig MetaItem is primitive
                        if (mi.IsPrimitive)
                        {
                            // A primitive tag creates no element; it only selects which property
                            // the following text fills.
                            _curProp = mi;
                        }
                        else
                        {
                            _curElement = new MapObjectElement(mi, null);

                            // Picks the first sub item read as element content as the target for
                            // text directly inside this tag; if that item is ignored on read, the
                            // loop stops and _curProp keeps its earlier value.
                            foreach (MetaItem subElement in mi.Items)
                            {
                                if ((subElement.XmlHandling == MapXmlHandlingAttribute.HandlingType.AttributeOrElement )||
                                     (subElement.XmlHandling == MapXmlHandlingAttribute.HandlingType.Element))
                                {
                                    if (subElement.IgnoreOnRead)
                                        break;
                                    _curProp = subElement;
                                    break;
                                }
                            }
                            // Appended at once, so the document holds the element before its
                            // attributes and text are set.
                            AppendElement(_curElement);
                        }

                        // Read Attributes and insert them into the new created object
                        if (_Reader.HasAttributes)
                        {
                            System.Collections.DictionaryEntry[] attributes =
                                new System.Collections.DictionaryEntry[_Reader.CurrentNode.Attributes.Count];
                            _Reader.CurrentNode.Attributes.CopyTo(attributes, 0);

                            // Attributes are read last to first, and an ignored attribute is
                            // skipped while the others are still read.
                            for (int i = attributes.Length - 1; i >= 0; i--)
                            {
                                // Attributes are matched against the current element's meta items
                                // through FindLower and unmatched ones are dropped; for a
                                // primitive tag this is the enclosing element.
                                MetaItem currentMetaItem = _curElement.MetaItem.Items.FindLower(attributes[i].Key.ToString());
                                if (currentMetaItem != null)
                                {
                                    if (currentMetaItem.IgnoreOnRead)
                                        continue;
                                    _curElement.SetValue(currentMetaItem,
                                        _ne.ReplaceXMLEntities(attributes[i].Value.ToString()));
                                }
                            }
                        }

                        // Check if the element is self dependent like < TAG_X />
                        if (_curElement.Level > 0)
                        {
                            // A self-closing non-primitive tag yields no end-tag node, so the
                            // reader leaves it here; otherwise its following siblings would nest
                            // inside it.
                            if (_Reader.CurrentNode.IsSelfEnded == true && mi.IsPrimitive == false)
                            {
                                _curElement = _curElement.Parent;
                            }
                        }
                    }
					break;

				case System.Xml.XmlNodeType.Text:

					string val = _Reader.Value.Trim();

					// Whitespace-only text trims to empty and is ignored.
					if (val != null && val != string.Empty)
					{
						if (_curElement == null)
							throw new System.Exception("Cannot read Value " + val + ": no object");
						else
						{
							if (_curProp == null)
							{
								string message = string.Format("Cannot find Property for Element {0}", _curElement.Name);
								throw new System.Exception(message);
							}
							else
							{
                                if (!_curProp.IgnoreOnRead)
                                {
                                    val = _ne.ReplaceXMLEntities(val);
                                    _curElement.SetValue(_curProp , val);
                                }
							}
						}
					}
					break;
                case System.Xml.XmlNodeType.CDATA:

					// CDATA is stored exactly like text: trimmed, entity-replaced and written into
					// the current property.
					string val2 = _Reader.Value.Trim();

					if (val2 != null && val2 != string.Empty)
					{
						if (_curElement == null)
							throw new System.Exception("Cannot read Value " + val2 + ": no object");
						else
						{
							if (_curProp == null)
							{
								string message = string.Format("Cannot find Property for Element {0}", _curElement.Name);
								throw new System.Exception(message);
							}
							else
							{
                                if (!_curProp.IgnoreOnRead)
                                {
                                    val2 = _ne.ReplaceXMLEntities(val2);
                                    _curElement.SetValue(_curProp, val2);
                                }
							}
						}
					}
					break;
				case System.Xml.XmlNodeType.EndElement:
					// Only end tags of non-primitive items step back to the parent; end tags of
					// primitive or unknown items leave the current element unchanged.
					mi = FindSubMetaItemByEffectiveName(_Reader.Name);
					if (mi != null)
						if (!mi.IsPrimitive)
							if (_curElement.Level > 0)
								_curElement = _curElement.Parent;	// Change current element
					break;
				case System.Xml.XmlNodeType.Attribute:
					// should never occure
					break;
			}//end switch
			return true;
		} // end of read method

		public bool AppendCurrentElement()
		{
			// Elements are already appended by ReadDocumentElement when their start tag is read,
			// so this only checks that one exists.
			if (_curElement == null)
				throw new System.Exception("Cannot insert null Element from: " + _readLine);

			return true;
		}

		public bool AppendElement(IMapObjectElement element)
		{
			CheckDocument();
			Document.AppendElement(element as MapObjectElement);
			return true;
		}

        public bool CheckEndCondition()
        {
            // if  there is no InterchangeRecord, there is no loop, therefore
            // we only want to call it on the main loop
            if (Document.RootMeta.InterchangeRecord == null
                && _Reader.NodeType == System.Xml.XmlNodeType.EndElement
                && _curReadElement != null && _curReadElement.Tag == "/" + ObjectMeta.Root.EffectiveExternalName)
                return true;

            // With an interchange record each trigger record forms its own document, ending at the
            // trigger's closing tag once the document has a trigger.
            if (Document.RootMeta.InterchangeRecord != null
                && Document.Trigger != null 
                && _Reader.NodeType == System.Xml.XmlNodeType.EndElement
                && _curReadElement != null && _curReadElement.Tag == "/" + Document.Trigger .Name)
                return true;

            return false;
        }

        public IMapObjectElement CurrentDocumentElement
        {
            get { return _curElement; }
        }

        IMapObjectMeta IObjectReaderEx2.ObjectMeta
        {
            get { return ObjectMeta; }
            set { ObjectMeta = value as MapObjectMeta; }
        }

        IMapObjectDocument IObjectReaderEx2.Document
        {
            get { return Document; }
            set { Document = value as MapObjectDocument; }
        }

		public void ResetCurrentElement()
		{
			// The next start tag then creates a new root element.
			_curElement = null;
		}

		public bool UseOfAdditionalXmlRootTag
		{
			get{return _useOfAdditionalXmlRootTag;}
			set{_useOfAdditionalXmlRootTag = value;}
		}
		#endregion
		#region Private Functions
        private MetaItem FindSubMetaItemByEffectiveName(string name)
        {
            // Without the extra root tag, a name equal to the current element only matches at the
            // same depth, so a same-named child is not taken for the element itself.
            if (_curElement.MetaItem.EffectiveExternalName == name)
                if (UseOfAdditionalXmlRootTag)
                  return _curElement.MetaItem;
                else
                {
                    if (_curElement.MetaItem.Level == _Reader.CurrentNode.Depth)
                        return _curElement.MetaItem;
                }

            if (!_curElement.MetaItem.HasSubItems)
                return null;

            // Only direct children are searched, and the first matching name wins.
            foreach (MetaItem mi in _curElement.MetaItem.Items)
            {
                if (mi.EffectiveExternalName == name)
                    return mi;
            }
            return null;
        }

        private MetaItem FindMetaItemEndElementByEffectiveName(string name)
        {
            if (_curElement.MetaItem.EffectiveExternalName == name)
                return _curElement.MetaItem;
            return null;
        }

        private void CheckDocument()
        {
            // The document is created on first use from the current meta.
            if (Document != null)
                return;

            if (ObjectMeta == null)
                throw new System.InvalidOperationException("Read without valid ObjectMeta");
            Document = new MapObjectDocument(ObjectMeta);
        }
		#endregion
	}

}
