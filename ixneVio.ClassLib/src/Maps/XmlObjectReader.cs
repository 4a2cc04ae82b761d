/*
 * Reads XML into a MapObjectDocument by walking an XmlReader node by node. Elements are matched
 * against the meta by effective name. Attributes are visited one at a time through ReadNextToken,
 * and text is assigned to the current property of the current object. ReadNextToken and ReadStep
 * share the state _curObj, _curProp, in_attrs and _keepPosition. _keepPosition makes the next
 * token request reuse the node the reader already sits on after Skip or positioning. Meta must be
 * set and the reader initialized before reading.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using ixneVio.Api;


namespace ixneVio.ClassLib.Maps
{
	public class XmlObjectReader: IObjectReader
	{
		MapObjectDocument _Doc;
		MapObjectMeta _DocMeta;
		XmlReader _Reader;

		MapObjectElement _curObj;
		MetaItem _curProp;


		/// <summary>
		/// True while ReadNextToken is stepping through the attributes of the current element.
		/// </summary>
		bool in_attrs;
		/// <summary>
		/// When set, the next ReadNextToken returns true without moving the reader.
		/// </summary>
		bool _keepPosition;

		public XmlObjectReader()
		{
		}

		public XmlObjectReader(MapObjectMeta mom)
		{
			_DocMeta = mom;
		}
		#region IObjectReader Members

		public MapObjectDocument Doc
		{
			get
			{
				if (_Doc == null)
				{
					_Doc = new MapObjectDocument(_DocMeta);
				}
				return _Doc;
			}
			set
			{
				_Doc = value;
			}
		}
		public MapObjectMeta MetaInfo
		{
			get
			{
				return _DocMeta;
			}
			set
			{
				_DocMeta = value;

			}
		}

		public  void Initialize(Stream s, Encoding encoding)
		{
			if (encoding ==null)
			{
				encoding = Encoding.Default;
			}
			StreamReader sr=new StreamReader(s,encoding);
			InitializeSteppedRead(new XmlTextReader(sr) { XmlResolver = null });
		}

		public virtual bool PositionOnDocument(string doc_ref) 
		{
			if (_Reader == null)
			{
				throw new InvalidOperationException("XmlObjectReader is not initialized");
			}
			if (doc_ref == null || doc_ref.Length==0)
			{
				// current position
				return true;
			}
			// Scans forward only, for an element named "Document" whose CommunicationId equals
			// doc_ref; returns false if the input ends first.
			while (_Reader.Read())
			{
				if (_Reader.NodeType == XmlNodeType.Element &&
					_Reader.Name == "Document" &&
					_Reader.GetAttribute("CommunicationId") == doc_ref)
				{
					// The next node is kept for ReadStep, so reading starts inside the found
					// document.
					_Reader.Read();	// skip node
					_keepPosition = true;
					return true;
				}
			}
			return false;
		}


		public IMapObjectDocument ReadNextObject()
		{
			if (_DocMeta == null)
			{
				throw new Exception("No Object Meta Info set");
			}
			_Doc=null;
			// Steps until input ends or an end tag leads above the top object.
			while (ReadStep())
			{
			}
			return Doc;
		}
		public IMapObjectDocument ReadNextObject(Type t)
		{
			_DocMeta = new MapObjectMeta(t);
			
			return ReadNextObject();
		}

		public void InitializeSteppedRead(XmlReader xmr)
		{
			_Reader = xmr;
			_curObj=null;
		}

		public void EndSteppedRead()
		{
			_Reader.Close();
			_Reader = null;
			_curObj=null;
			_Doc=null;
		}

		public MapObjectDocument ReadObject(Stream s)
		{
			return ReadObject(new XmlTextReader(s) { XmlResolver = null });
		}

		public MapObjectDocument ReadObject(XmlReader xmr)
		{
			InitializeSteppedRead(xmr);
			while (ReadStep())
			{
			}
			MapObjectDocument doc = Doc;
			EndSteppedRead();
			return doc;
		}

		/// <summary>
		/// On an element with attributes, successive calls visit each attribute, then Read moves
		/// past them. Example: &lt;A x="1" y="2"&gt;t&lt;/A&gt; yields element A, attribute x,
		/// attribute y, text t, end A.
		/// </summary>
		bool ReadNextToken()
		{
			if (_keepPosition)
			{
				_keepPosition = false;
				return true;
			}
			if (!in_attrs)
			{
				if (_Reader.HasAttributes)
				{
					in_attrs = true;
					return _Reader.MoveToFirstAttribute();
				}
			}
			else
			{
				if (_Reader.MoveToNextAttribute())
				{
					return true;
				}
				else
				{
					in_attrs = false;
				}
			}
			try
			{
				// A parse error is raised to the caller, so malformed XML does not pass as the end
				// of the document.
				return _Reader.Read();
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Returns false at end of input or when closing the top object; otherwise true, even for
		/// skipped nodes.
		/// </summary>
		public bool ReadStep()
		{
			MetaItem mi = null;
			if (!ReadNextToken())
			{
				return false;
			}
			switch (_Reader.NodeType)
			{
				case XmlNodeType.XmlDeclaration:
					// Skip already leaves the reader on the following node, so that node is kept
					// for the next step instead of being read past.
					_Reader.Skip();
					_keepPosition = true;
					break;
				
				case XmlNodeType.Element:
					// An element name the meta does not know throws rather than being skipped.
					mi = Doc.FindMatchingMetaItemByEffectiveName(_Reader.Name);
					if (mi == null)
					{
						throw new Exception("Cannot find object: " + _Reader.Name);
					}
					if (mi.IgnoreOnRead)
					{
						_Reader.Skip();
						_keepPosition = true;
						break;
					}
					if (mi.IsPrimitive)
					{
						// The text inside this element goes to this property of the current
						// object.
						_curProp=mi;
						break;		// Davon gehen wir einfach aus, dass wir sonst nicht reinkommen!;
					}
					else
					{
						// The first ValueOnly or None sub-item receives the element's own text
						// content.
						_curObj = new MapObjectElement(mi,null);
						foreach (MetaItem subMI in mi.Items)
						{
							if (subMI.XmlHandling == MapXmlHandlingAttribute.HandlingType.ValueOnly ||
								subMI.XmlHandling == MapXmlHandlingAttribute.HandlingType.None)
							{
								// primitives are first in subitems
								_curProp = subMI;
								break;
							}
						}
						Doc.AppendElement(_curObj);
					}
					break;

				case XmlNodeType.Text:
					// Whitespace-only text is ignored.
					string val = _Reader.Value.Trim();
					if (val == null || val == String.Empty)
					{
						break;
					}
					if (_curObj == null)
					{
						throw new Exception("Cannot read Value " + val + ": no object");
					}
					if (_curProp == null)
					{
						string m = String.Format("Cannot find Property {0}", _curObj.MetaItem.Name);
						throw new Exception(m);
					}
					if (_curProp.IgnoreOnRead)
					{
						break;
					}
					_curObj.SetValue(_curProp, val);
					break;

				case XmlNodeType.Attribute:
					if (_curObj == null)
					{
						throw new Exception("Cannot read Attribute " + _Reader.Name + ": no object");
					}
					// attributes cannot be lists, so use top item; as for elements, the external
					// name is matched before the name
					mi = _curObj.FindSubMetaItemByEffectiveName(_Reader.Name, false);
					// Falls back to the plain item name when no effective name matches.
					if (mi == null)
						mi = _curObj.MetaItem.Items.Find(_Reader.Name);
					if (mi == null || mi.IgnoreOnRead)
					{
						break;
					}
					_curObj.SetValue(mi, _Reader.Value);
					break;

				case XmlNodeType.EndElement:
					// The end tag of a primitive only clears the property; any other end tag moves
					// one level up.
					if (_curProp != null && _Reader.Name == _curProp.Name)
					{
						_curProp = null;
						break;
					}
					if (_curObj == null)
					{
						break;
					}
					// go up
					_curObj = _curObj.Parent;
					// Reading stops once the walk goes above the root.
					if (_curObj == null)
						return false;
					break;

				case XmlNodeType.EndEntity:
				default:
					break;
			}
			return true;
		}
		#endregion
	}
}
