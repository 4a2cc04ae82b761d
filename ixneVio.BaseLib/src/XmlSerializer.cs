/*
 * Saves an object graph as XML and rebuilds it. A ClassSequencer flattens the objects into
 * SequenceObject records keyed by RefId, and a ClassDeSequencer rebuilds them. Serialize writes a
 * root element that holds a TypeReferences list and a Classes list. Deserialize reads the same two
 * lists back into a table of ClassModel keyed by type name and a list of SequenceObject, then
 * passes both to ClassDeSequencer.LoadObject. Links between objects are stored as Ref-Property
 * elements that hold a RefId, and plain values as Data-Property elements that hold a string.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;

namespace ixneVio.BaseLib
{
	/// <summary>
	/// This serializer is dedicated to somebody that wants 
	/// to serialize and deserialize complex classes with circular
	/// references with Microsoft's XmlSerializer, but can't.
	/// The implementation is straight forward. XmlSerializer 
	/// serializes instances with a ClassSequencer whereas the 
	/// deserialization process starts from the XmlDocument (DOM). 
	/// Probably not the fastest or most elegant implementation 
	/// around, but it should work in most cases
	/// Dependencies: PluginManager, StringTools
	/// </summary>
	public class XmlSerializer
	{

		/// <summary>
		/// Set by each Serialize and DeserializeToSequencer call to the document being built or
		/// read; the node lookups during deserialization run against it.
		/// </summary>
		private XmlDocument _document;

		/// <summary>
		/// These element names are shared by the writer and the reader, so changing one makes files
		/// written with the old name unreadable.
		/// </summary>
		public class Tags{
			public const string Root			= "XmlSerializerRoot";
			public const string Classes			= "Classes";
			public const string TypeRefs		= "TypeReferences";
			public const string Class			= "Class";
			public const string Properties		= "Properties";
			public const string DataProperty	= "Data-Property";
			public const string RefProperty		= "Ref-Property";
			public const string Type			= "Type";
		}
    
		public static void Serialize(string fileName, object o){
			XmlSerializer s = new XmlSerializer();
			// FileMode.Create overwrites an existing file; the finally block closes the stream
			// even when serialization throws.
			FileStream f = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			try{
				s.Serialize(f, o);
			}
			finally{
				f.Close();
			}
		}
		public static object Deserialize(string fileName){
			XmlSerializer d = new XmlSerializer();
			FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			object o = null;
			try{
				o = d.Deserialize(f);
			}
			finally{
				f.Close();
			}
			return o;
		}
		public XmlSerializer(){}
		
		public void Serialize(Stream s, object o){
			this.Serialize(s, new ClassSequencer(o));
		}
		
		public void Serialize(Stream s, ClassSequencer cs){
			XmlDocument doc = new XmlDocument();
			XmlElement xe = doc.CreateElement(Tags.Root);
			doc.AppendChild(xe);

			// *Essential* for showtime...
			_document = doc;
			
			Write(xe, cs);

			doc.Save(s);
		}
		
		public object Deserialize(Stream s){
			ClassDeSequencer d = DeserializeToSequencer(s);
			return d.LoadObject();
		}
		public ClassDeSequencer DeserializeToSequencer(Stream s){
			XmlDocument doc = new XmlDocument();
			// With no resolver, Load does not fetch external resources such as DTDs that the input
			// refers to.
			doc.XmlResolver = null;
			doc.Load(s);
			// The root element must be the document's first child node, as Serialize writes it.
			if(doc.ChildNodes[0].Name != Tags.Root){
				throw new Exception(Tags.Root + " as root Tag expected");
			}

			// *Essential* for showtime...
			_document = doc;
			
			XmlElement typeRoot = (_document.SelectSingleNode("/" + Tags.Root + "/" + Tags.TypeRefs) as XmlElement);
			// The type table is read before the classes because each Class element names its model
			// by type full name, the key of this table.
			Hashtable modelHash = ReadTypeReferences(typeRoot);

			XmlElement classRoot = (_document.SelectSingleNode("/" + Tags.Root + "/" + Tags.Classes) as XmlElement);
			ArrayList objects = ReadClasses(modelHash, classRoot);

			return new ClassDeSequencer(modelHash.Values, objects);
		}
		
		private Hashtable ReadTypeReferences(XmlElement typeRoot){
			Hashtable modelHash = new Hashtable(typeRoot.ChildNodes.Count);
			foreach(XmlElement e in typeRoot.ChildNodes){
				if(e.Name != Tags.Type){
					throw new Exception("Type expected, " + e.Name + " found!");
				}
				// load the assembly into the current AppDomain...
				string assembly			= e.GetAttribute("Assembly");
				string name				= e.GetAttribute("Name");
				// A type name that cannot be resolved stops the whole load with an exception.
				Type t = PluginManager.GetTypeByName(name);
				if(t == null){
					throw new Exception("Unable to load type " + name);
				}
				ClassModel cm = new ClassModel(t);
				// A repeated type name makes Hashtable.Add throw.
				modelHash.Add(name, cm);
			}
			return modelHash;
		}
		
		private ArrayList ReadClasses(Hashtable modelHash, XmlElement classRoot){
			ArrayList objects			= new ArrayList(classRoot.ChildNodes.Count);
			foreach(XmlElement e in classRoot.ChildNodes){
				if(e.Name != Tags.Class){
					throw new Exception("Class expected, " + e.Name + " found!");
				}
				string classType		= e.GetAttribute("Type");
				string refId			= e.GetAttribute("RefId");
	
				// A Type attribute missing from the table yields a null model here, not an error.
				SequenceObject o		= new SequenceObject(refId, modelHash[classType] as ClassModel, null);
				
				// The Properties element must be the first child node of each Class element.
				XmlElement properties	= e.ChildNodes[0] as XmlElement;
				if(properties == null || properties.Name != Tags.Properties)
					throw new Exception("No Property-Node found");
				
				foreach(XmlElement p in properties.ChildNodes){
					SequenceData data = null;
					switch(p.Name){
						case Tags.DataProperty:
							// Values stay as strings here, and references keep only the RefId of
							// their target.
							data = new SequenceSimpleData(p.GetAttribute("Name"), p.GetAttribute("Val"));
							break;
						case Tags.RefProperty:
							data = new SequenceReferenceData(p.GetAttribute("Name"), p.GetAttribute("Ref"));
							break;
						default:
							throw new Exception("Unexpected tag: " + p.Name + ". Data or RefProperty was expected");
					}
					o.Data.Add(data);
				}
				objects.Add(o);
			}
			return objects;
		}
		
		private void Write(XmlElement xe, ClassSequencer cs){
			// Type references are written before classes, matching the order the reader expects.
			XmlElement typeRoot = xe.OwnerDocument.CreateElement(Tags.TypeRefs);
			xe.AppendChild(typeRoot);
			WriteTypeReferences(typeRoot, cs);
			XmlElement classRoot = xe.OwnerDocument.CreateElement(Tags.Classes);
			xe.AppendChild(classRoot);
			WriteClasses(classRoot, cs);
		}
		
		private void WriteTypeReferences(XmlElement xe, ClassSequencer cs){
			foreach(Type type in cs.ModelHash.Keys){
				XmlElement typeElement = xe.OwnerDocument.CreateElement(Tags.Type);
				// FullName is the key the reader looks up, and the same name goes into each Class
				// element's Type attribute.
				typeElement.SetAttribute("Name", type.FullName);
				typeElement.SetAttribute("Assembly", type.Assembly.FullName);
				xe.AppendChild(typeElement);
			}
		}

		private void WriteClasses(XmlElement xe, ClassSequencer cs){
			foreach(SequenceObject so in cs.Objects){
				XmlElement classElement =  xe.OwnerDocument.CreateElement(Tags.Class);
				classElement.SetAttribute("Type", so.Model.Type.FullName);
				classElement.SetAttribute("RefId", so.RefId);
				
				xe.AppendChild(classElement);
				XmlElement propertyRoot = xe.OwnerDocument.CreateElement(Tags.Properties);
				classElement.AppendChild(propertyRoot);
				foreach(SequenceData d in so.Data){
					XmlElement data = null;
					if(d is SequenceSimpleData){
						data = xe.OwnerDocument.CreateElement(Tags.DataProperty);
						data.SetAttribute("Name", d.Key);
						// Val is stored as an attribute, and XmlDocument escapes special
						// characters in it on save.
						data.SetAttribute("Val", (d as SequenceSimpleData).Val);
					}
					else if(d is SequenceReferenceData){
						data = xe.OwnerDocument.CreateElement(Tags.RefProperty);
						data.SetAttribute("Name", d.Key);
						data.SetAttribute("Ref", (d as SequenceReferenceData).RefId);
					}
					propertyRoot.AppendChild(data);
				}
			}
		}
	}
}
