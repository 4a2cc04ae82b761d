using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Text.RegularExpressions;

using ixneVio.Api;


/*
* Der XsdMapObjectGenerator erstellt anhand einer Xsd-Datei eine Mapobject-Datenhaltung.
* Es werden dabei alle Standardelemente uebernommen. Besonderheiten von Xsd werden nicht beachtet.
*/

namespace ixneVio.ClassLib.Maps
{
    /// <summary>
    /// Builds MapObjectMeta from the first top-level element of an XSD file. Only the element,
    /// sequence, attribute, simple content and simple type forms that are handled below are used.
    /// Anything else is skipped without an error.
    /// </summary>
    public class XsdMapObjectGenerator
    {

        private string _BasePath;

        private MapObjectMeta _mom;

        /// <summary>
        /// Constructor des XsdMapObjectGenerators. Im Parameter ist der Quellpfad fuer die physische XSD-Datei
        /// anzugeben.
        /// </summary>
        /// <param name="basepath"></param>
        public XsdMapObjectGenerator(string basepath)
        {
            if (basepath == null || basepath == String.Empty)
                throw new Exception("Path to Xml-File not valid in ClassConstructor XsdMapObjectGenerator. ");

            _BasePath = basepath;
        }

        #region Public Properties

        /// <summary>
        /// Returns the base namespace name in which the classes should be created.
        /// </summary>
        public string NamespaceBase
        {
            get { return @"ixneVio.MappingObjects.Xsd"; }
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// Counts the number of digits at the start of a source string
        /// </summary>
        /// <param name="source">Ein String, in dem der Anfang geprueft werden soll</param>
        /// <returns>Anzahl der Zeichen am Anfang, die Ziffern sind</returns>
        private int NumberAtStart(string source)
        {
            // Counts the leading digits only. For example "12abc" gives 2 and "abc1" gives 0.
            Match result = Regex.Match(source, @"^\d{1,}");

            if (result.Success)
                return result.Length;
            else
                return 0;
        }

        /// <summary>
        /// Extracts a substring e.g. for a Class from a source string
        /// </summary>
        /// <param name="source">Name des uebergebenen Strings</param>
        /// <returns>Substring von Source, Ziffern am Anfang weggelassen</returns>
        private string ExtractString(string source)
        {
            int l = NumberAtStart(source);

            return source.Substring(l);
        }

        /// <summary>
        /// Validiert die Namen der Eigenschaften, Klassen, Namespaces und der Propertyfelder. 
        /// Wenn in ihnen ein Punkt oder ein Doppelpunkt enthalten ist (XMl-Namespace) wird der 
        /// Name umbenannt. Aus dem Doppelpunkt bzw Punkt wird ein Unterstrich. Es wird ausserdem
        /// eine bool'sche Variable gesetzt, ob es einen nicht gueltigen Zeichen gab. Damit kann 
        /// das Attribut ExternalName im MapObjectMeta-Objekt validiert werden. 
        /// Falls der Name auch mit einer Zahl anfaengt wird der alte Name in ExternalName abgelegt
        /// und ein Name ohne Zahlen erstellt.
        /// </summary>
        /// <param name="name">Der zu ueberpruefende Name</param>
        /// <param name="hasSpecialChar">bool, ob die Funktion ein unzulaessiges Zeichen im Namen fand</param>
        private string ValidateName(string name, ref bool hasSpecialChar)
        {
            // Names are renamed when they contain ':', '.' or '-', or when they start with digits.
            // Leading digits are removed, ':' and '.' become '_', and '-' is dropped. For example
            // "2ns:my-el.x" becomes "ns_myel_x". Two different XSD names can end up with the same
            // result.
            if (name.IndexOf(':') != -1 || name.IndexOf('.') != -1 || name.IndexOf('-') != -1 || NumberAtStart(name) > 0)
            {
                hasSpecialChar = true;
                return ExtractString(name).Replace(':', '_').Replace('.', '_').Replace("-", String.Empty);
            }
            else
            {
                hasSpecialChar = false;
                return name;
            }
        }

        #endregion

        #region XML-Schema-Processing

        /// <summary>
        /// Liest die Xml-Datenstruktur aus der XML-Nachricht. Dabei wird eine Zuordnung zwischen XmlTags
        /// und fehlenden Elementen im MomObjekt vorgenommen.
        /// </summary>
        public MapObjectMeta ReadMessage()
        {
            _mom = new MapObjectMeta();

            // Create new XmlDocument from the source path
            XmlTextReader reader = new XmlTextReader(_BasePath);

            if (reader == null)
                throw new Exception("Could not create the XmlReader-Object in XsdMapObjectGenerator.ReadMessage. ");

            // A null resolver keeps external resources such as includes or a DTD from being loaded
            // while the schema is read.
            reader.XmlResolver = null;

            XmlSchema xsd = null;

            try
            {
                // Only the first global xsd:element is used as the message root. Any later
                // top-level elements are ignored.
                xsd = XmlSchema.Read(reader, null);

                foreach (XmlSchemaObject o in xsd.Items)
                {
                    XmlSchemaElement element = o as XmlSchemaElement;

                    if (element != null)
                    {
                        CreateMomRoot(element);
                        ReadXmlSchemaElement(element, _mom.Root);
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure is wrapped in a general Exception that keeps only the inner
                // message, so the original exception type and stack trace are lost.
                if (reader != null)
                    reader.Close();

                throw new Exception("Could not create the XmlDocument-Object in XsdMapObjectGenerator.ReadMessage. " + ex.Message);
            }

            reader.Close();

            return _mom;
        }

        /// <summary>
        /// Create the Root Element for a top-level element, defined as an xsd:element@
        /// </summary>
        /// <param name="root">The Node in the tree hierarchy of a xml-schema definition.</param>
        private void CreateMomRoot(XmlSchemaElement root)
        {
            if (root == null)
                throw new Exception("Could not create the MomRoot-Object in XsdMapObjectGenerator.CreateMomRoot. ");

            // Root ist sowieso ein regulaere Klasse und keine Liste
            bool hasSpecialChar = false;
            _mom.Name = ValidateName(root.Name, ref hasSpecialChar);
            _mom.NameSpace = NamespaceBase + ".Messages." + _mom.Name;

            _mom.GenerateRoot();
            // The root is marked as the trigger item of the message.
            _mom.Root.Trigger = true;
        }

        /// <summary>
        /// Create the MetaItem for a schema element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parent">the current parent node</param>
        private void ReadXmlSchemaElement(XmlSchemaElement element, MetaItem parent)
        {
            if (parent == null)
                throw new Exception("Empty Parent MetaItem-Object in XsdMapObjectGenerator.ReadXmlSchemaElement.");

            if (element == null)
                throw new Exception("Empty element in XsdMapObjectGenerator.ReadXmlSchemaElement. ");

            MetaItem mi = new MetaItem();
            bool hasSpecialChar = false;

            mi.Name = element.Name;
            // The first assignment is overwritten when a name is present. The XSD name is kept as ExternalName
            // only when it was changed.
            if (element.Name != null)
                mi.Name = ValidateName(element.Name, ref hasSpecialChar);
            if (hasSpecialChar) { mi.ExternalName = element.Name; }

            if (element.Annotation != null)
            {
                ReadXmlSchemaAnnotation(element.Annotation, mi);
            }

            // - Root wird nicht nocheinmal eingefügt. 
            // - Unbedingt notwendig, da ansonsten die Klasse nicht erstellt werden kann wg. Rekursion
            if (mi.Name != parent.Name && element.Name != null)
            {
                parent.AddItem(mi);
            }

            if (element.SchemaType != null)
            {
                // Wenn ein SchemaType existiert, dann kann erst das genaue Ergebnis ermittelt werden
                // Ausserdem ist nur bei einem schlichten Element (was kein SchemaType hat der nicht null ist)
                if (element.SchemaType is XmlSchemaComplexType)
                {
                    mi.HasSubItems = true;

                    // maxOccurs greater than 1, including unbounded, makes a list. A maxOccurs of
                    // 0 sets neither branch, so IsList and SubTypeName stay at their defaults.
                    if (element.MaxOccurs > 1)
                        mi.IsList = true;
                    else if (element.MaxOccurs == 1)
                    {
                        mi.IsList = false;
                        mi.SubTypeName = mi.Name;
                    }

                    // - Root wird nicht nocheinmal eingefügt. 
                    // - Unbedingt notwendig, da ansonsten die Klasse nicht erstellt werden kann wg. Rekursion
                    if (mi.Name != parent.Name && element.Name != null)
                    {
                        ReadXmlSchemaComplexType(element.SchemaType as XmlSchemaComplexType, mi);
                    }
                    else
                    {
                        ReadXmlSchemaComplexType(element.SchemaType as XmlSchemaComplexType, _mom.Root);
                    }
                }
                else
                {
                    // The simple type is passed to the parent, but ReadXmlSchemaSimpleType sets
                    // only mi's DataType. HasSubItems is not set on this path.
                    ReadXmlSchemaSimpleType(element.SchemaType as XmlSchemaSimpleType, parent, mi);
                }
            }
            else
            {
                // Der finale Knoten ist ein Element das intern (primitiv) ausschlaggebend sein kann.
                // der Datentyp ist wird durch die Skriptsprache intern bestimmt.
                mi.HasSubItems = false;

                // In der xml-schema steht im XmlSchemaElement-Objekt ein Datentyp. Dieser 
                // existiert aber nicht, da keine Umwandlung durchgefuehrt wird. Der Datentyp 
                // muss intern bestimmt werden, was durch die String-Typisierung von Scriptsprachen
                // wird hierbei string als datentpy unterstellt. 
                mi.DataType = typeof(string);

                mi.IsList = false;
            }
        }

        private void ReadXmlSchemaAnnotation(XmlSchemaAnnotation annotation, MetaItem mi)
        {
            if (mi == null)
                throw new Exception("Empty MetaItem-Object in XsdMapObjectGenerator.ReadXmlSchemaAnnotation.");

            if (annotation == null)
                throw new Exception("Empty annotation in XsdMapObjectGenerator.ReadXmlSchemaAnnotation. ");

            XmlNode[] description = null;
            string _descriptionText = null;

            foreach (XmlSchemaObject o in annotation.Items)
            {
                XmlSchemaDocumentation d = o as XmlSchemaDocumentation;
                if (d == null)
                    continue;

                // When there are several documentation blocks, only the last one is kept.
                description = d.Markup;
            }

            if (description != null && description.Length > 0)
            {
                foreach (XmlNode node in description)
                {
                    // Only nodes that have a Value add text, such as text nodes. Element markup
                    // adds just a separating space.
                    _descriptionText += node.Value + " ";
                }
            }

            if (_descriptionText != null)
                mi.Description = _descriptionText.Trim();
        }

        private void ReadXmlSchemaComplexType(XmlSchemaComplexType complexType, MetaItem parent)
        {
            if (parent == null)
                throw new Exception("Empty Parent MetaItem-Object in XsdMapObjectGenerator.ReadXmlSchemaComplexType. ");

            if (complexType == null)
                throw new Exception("Empty complexType in XsdMapObjectGenerator.ReadXmlSchemaComplexType. ");

            // A complex type with a content model has only its simple content read. Complex
            // content and its attributes are skipped.
            if (complexType.ContentModel != null)
            {
                // Wenn der Typ ein Internes Modell hat, dann ist ** nur ** SimpleContent verfuegbar
                // Wenn ein internal model existiert ist das nicht null also muss auch simpleContent
                // gesetzt sein.
                if (complexType.ContentModel is XmlSchemaSimpleContent)
                {
                    // Im Prinzip typee ich nur noch intern
                    ReadXmlSchemaSimpleContent(complexType.ContentModel as XmlSchemaSimpleContent, parent);
                }
            }
            else
            {
                if (complexType.Particle != null)
                {
                    ReadXmlSchemaParticle(complexType.Particle, parent);
                }

                foreach (Object o in complexType.Attributes)
                {
                    if (o is XmlSchemaAttribute)
                        ReadXmlSchemaAttribute((XmlSchemaAttribute)o, parent);
                }
            }
        }

        private void ReadXmlSchemaSimpleContent(XmlSchemaSimpleContent simpleContent, MetaItem parent)
        {
            if (parent == null)
                throw new Exception("Empty Parent MetaItem-Object in XsdMapObjectGenerator.ReadXmlSchemaSimpleContent. ");

            if (simpleContent == null)
                throw new Exception("Empty simpleContent in XsdMapObjectGenerator.ReadXmlSchemaSimpleContent. ");

            // It's true that only the extended version of sinpleContent has attributes
            // The xsd:attribute/@type is allways a global simpleType, so this recursive definition would end in a endless circle.
            if (simpleContent.Content is XmlSchemaSimpleContentExtension)
            {
                XmlSchemaSimpleContentExtension sceType = simpleContent.Content as XmlSchemaSimpleContentExtension;

                // Es gibt nicht immer einen SimpleContentExtension. Etwa bei einer Liste.
                if (sceType != null)
                {
                    // Hier wird upgecheckt ob die Eigenschaft einen Value bekommen muss.
                    bool hasAttributes = false;

                    foreach (XmlSchemaObject o in sceType.Attributes)
                    {
                        // Only XmlSchemaAttribute items are read here. Other items, such as
                        // attribute group references, are skipped.
                        XmlSchemaAttribute sceAttribute = o as XmlSchemaAttribute;
                        if (sceAttribute == null)
                            continue;

                        ReadXmlSchemaAttribute(sceAttribute, parent);
                        hasAttributes = true;

                    }

                    // Nur wenn das Element Eigenschaften hat bekommt es auch einen value
                    // sonst bleibt der XsdHandling grundsaetzlich auf Element
                    if (hasAttributes)
                    {
                        parent.AddItem(CreateAttributeValueMI());
                    }

                }
            }
        }

        private void ReadXmlSchemaSimpleType(XmlSchemaSimpleType simpleType, MetaItem parent, MetaItem mi)
        {
            if (parent == null)
                throw new Exception("Empty Parent MetaItem-Object in XsdMapObjectGenerator.ReadXmlSchemaSimpleType. ");

            if (simpleType == null)
                throw new Exception("Empty simpleType in XsdMapObjectGenerator.ReadXmlSchemaSimpleType. ");

            if (mi == null)
                throw new Exception("Empty MetaItem in XsdMapObjectGenerator.ReadXmlSchemaSimpleType. ");

            // Character data is always in XML transmitted as a String, - and so we want to handle it
            // because any character set and binray data can additional be encoded
            if (simpleType.Content is XmlSchemaSimpleTypeRestriction)
            {
                mi.DataType = typeof(string);
            }
        }

        private void ReadXmlSchemaParticle(XmlSchemaParticle particle, MetaItem parent)
        {
            if (parent == null)
                throw new Exception("Empty Parent MetaItem-Object in XsdMapObjectGenerator.ReadXmlSchemaParticle. ");

            if (particle == null)
                throw new Exception("Empty particle in XsdMapObjectGenerator.ReadXmlSchemaParticle. ");

            // Only elements and sequences are followed. Choice, all and any particles add nothing.
            if (particle is XmlSchemaElement)
            {
                ReadXmlSchemaElement((XmlSchemaElement)particle, parent);
            }
            else if (particle is XmlSchemaSequence)
            {
                foreach (XmlSchemaObject s in ((XmlSchemaSequence)particle).Items)
                {
                    // A sequence item that is not a particle, such as an annotation, would throw
                    // an InvalidCastException here.
                    XmlSchemaParticle p = (XmlSchemaParticle)s;
                    ReadXmlSchemaParticle(p, parent);
                }
            }

        }

        private void ReadXmlSchemaAttribute(XmlSchemaAttribute attribute, MetaItem parent)
        {
            if (parent == null)
                throw new Exception("Empty Parent MetaItem-Object in XsdMapObjectGenerator.ReadXmlSchemaAttribute. ");

            if (attribute == null)
                throw new Exception("Empty attribute in XsdMapObjectGenerator.ReadXmlSchemaAttribute. ");

            if (attribute.Name == null)
                return;

            MetaItem mi = new MetaItem();
            bool hasSpecialChar = false;

            mi.Name = attribute.Name;
            mi.Name = ValidateName(attribute.Name, ref hasSpecialChar);
            if (hasSpecialChar) { mi.ExternalName = attribute.Name; }

            // Attributes are always string leaves marked as Attribute, so the text writer puts
            // them into the start tag through WriteAttributes.
            mi.XmlHandling = MapXmlHandlingAttribute.HandlingType.Attribute;
            mi.HasSubItems = false;
            mi.IsList = false;
            mi.DataType = typeof(string);

            // The item is added before its simple type is read. A later change to mi therefore
            // still affects the item already attached to the parent.
            parent.AddItem(mi);

            if (attribute.SchemaType != null)
            {
                ReadXmlSchemaSimpleType(attribute.SchemaType, parent, mi);
            }

        }

        /// <summary>
        /// Creates the "Value" item that holds the text of a simple-content element that has
        /// attributes. Its WriteValue handling writes it as text inside the element.
        /// </summary>
        private MetaItem CreateAttributeValueMI()
        {
            MetaItem mi = new MetaItem();
            mi.Name = "Value";
            mi.XmlHandling = MapXmlHandlingAttribute.HandlingType.WriteValue;
            mi.HasSubItems = false;
            mi.IsList = false;
            mi.DataType = typeof(string);

            return mi;
        }

        #endregion
    }
}
