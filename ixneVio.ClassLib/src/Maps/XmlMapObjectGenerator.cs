/*
 * Builds a MapObjectMeta from a sample XML file. The root element becomes the meta root with
 * Trigger set, and each child element becomes a MetaItem under its parent. An element whose first
 * child is an element becomes a group and is searched recursively. An element with attributes
 * becomes a group of string attribute items plus a "Value" item. Any other element becomes a
 * string leaf. A name seen again under the same parent reuses the found item, and a repeated group
 * is marked as a list. Call ReadMessage after constructing with the file path.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.Data.SqlTypes;
using System.ComponentModel;
using System.IO;
using System.Xml;

using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
	public class XmlMapObjectGenerator
	{
	
		#region XmlSchema class methods
	
		private string _BasePath; 
		private MapObjectMeta _mom;
		
		public XmlMapObjectGenerator(string basepath)
		{
			if (basepath==null ||basepath==String.Empty)
				throw(new Exception("Path to Xml-File not valid in ClassConstructor XmlMapObjectGenerator. "));
			_BasePath=basepath;
		}
		public string NamespaceBase  {get{return "ixneVio.MappingObjects.Xml";}}
		/// <summary>
		/// Returns the count of leading digits, e.g. "12ab" gives 2 and "ab" gives 0.
		/// </summary>
		private int NumberAtStart(string source)
		{
			Match mstring=Regex.Match(source,"^\\d{1,}");
			if (mstring.Success)
				return mstring.Length;
			else
				return 0;
		}
		private string ExtractString(string source)
		{
			int num=NumberAtStart(source);
			return source.Substring(num);
		}
		/// <summary>
		/// Strips leading digits and replaces ':', '.' and '-' with '_', e.g. "3ns:item-a" becomes
		/// "ns_item_a"; the flag tells the caller to keep the raw name as ExternalName.
		/// </summary>
		private string ValidateName(string name, ref bool hasSpecialChar)
		{
			if ((name.IndexOf(':')!=-1) || (name.IndexOf('.')!=-1) || (name.IndexOf('-')!=-1) || NumberAtStart(name) > 0) 
			{
				hasSpecialChar=true;
				return ExtractString(name).Replace(':','_').Replace('.','_').Replace('-','_');
			}
			else 
			{
				hasSpecialChar=false;
				return name;
			}
		}

		public MapObjectMeta ReadMessage()
		{
			_mom=new MapObjectMeta();
			// With a null resolver no external DTDs or entities are fetched while loading.
			XmlReader reader= new XmlTextReader(_BasePath) { XmlResolver = null };
			if (reader==null)
				throw(new Exception("Could not create the XmlReader-Object in XmlMapObjectGenerator.ReadMessage. "));
			XmlDocument root=null;
			try 
			{
				
				root = new XmlDocument();
				root.XmlResolver = null;
				root.Load(reader);
			}
			catch (Exception ex)
			{
				// The reader is closed before the cause's message is rethrown inside a new
				// exception.
				if (reader!=null)
					reader.Close();
				throw (new Exception("Could not create the XmlDocument-Object in XmlMapObjectGenerator.ReadMessage. " + ex.Message));
			}
			// The root must exist first, because child items are attached to _mom.Root.
			CreateMomRoot(root.DocumentElement);
			ExtractChildNodes(root.DocumentElement.ChildNodes,(_mom.Root));
			
			reader.Close();
			return _mom;
		}
	
		private void CreateMomRoot(XmlNode root)
		{
			if (root==null)
				throw(new Exception("Could not create the MomRoot-Object in XmlMapObjectGenerator.CreateMomRoot. "));
			_mom.Name=root.Name;
			// For a root element "Order" this gives "ixneVio.MappingObjects.Xml.Messages.Order".
			_mom.NameSpace= NamespaceBase + ".Messages." + root.Name;
			_mom.GenerateRoot();
			_mom.Root.Trigger=true;
		}

		private void ExtractChildNodes(XmlNodeList ChildNodes, MetaItem parent)
		{
			if (parent==null)
				throw(new Exception("Empty Parent MetaItem-Object in XmlMapObjectGenerator.ExtractChildNodes. "));
			if (ChildNodes==null)
				throw(new Exception("Empty Parent ChildNode-List in XmlMapObjectGenerator.ExtractChildNodes. "));
			foreach (XmlNode n in ChildNodes)
			{
				CreateGroupsSegments(n,parent);
			}
		}

		/// <summary>
		/// isNew reports whether no sub-item with the raw name was found. Name, ExternalName and
		/// Description are set again even on a found item.
		/// </summary>
		private MetaItem GetItem(string name, MetaItem parent ,ref bool isNew)
		{
			bool hasSpecialChar=false;
			MetaItem newItem=parent.FindSubMetaItemByName(name,1,true);
			if (newItem==null)
			{
				isNew=true;
				newItem=new MetaItem();
			}
			else
			{
				isNew=false;
			}

			newItem.Name=ValidateName(name,ref hasSpecialChar);
			if (hasSpecialChar)
				newItem.ExternalName=name;
			newItem.Description=newItem.Name;
			return newItem;
		}


		private void CreateGroupsSegments(XmlNode n, MetaItem parent)
		{
			if (parent==null)
				throw(new Exception("Empty Parent MetaItem-Object in XmlMapObjectGenerator.CreateGroupsSegments."));
			if (n==null)
				throw(new Exception("Empty ChildNode in XmlMapObjectGenerator.CreateGroupsSegments. "));
			// Text, comment and other non-element nodes add nothing to the meta.
			if (n.NodeType==XmlNodeType.Element)
			{
				bool isNew=false;
				MetaItem newItem=GetItem(n.Name,parent,ref isNew);
				if (newItem==null)
					throw(new Exception("Could not create new MetaItem in XmlMapObjectGenerator.CreateGroupsSegments. "));
				parent.AddItem(newItem);

				// Only the first child's type is checked: an element whose first child is an
				// element is treated as a group.
				if ((n.HasChildNodes) && (n.FirstChild.GetType()==typeof(XmlElement)))
				{
					// The first occurrence is a single group typed by its own name; finding the
					// item again under the same parent marks it as a list.
					if (isNew)
					{
						newItem.IsList=false;
						newItem.SubTypeName=newItem.Name;
					}
					else
					{
						newItem.IsList=true;
					}
					newItem.HasSubItems=true;
					// Children are added under this item, so repeated occurrences merge their
					// child items into one definition.
					foreach (XmlNode child in n.ChildNodes)
					{
						CreateGroupsSegments(child,newItem);
					}
				}
				else 
				{
					// Attributes with text content or no content make a group of attribute items
					// plus a Value item for the text.
					if ( ((n.Attributes!=null) && (n.Attributes.Count > 0) && (n.FirstChild!=null) && (n.FirstChild.GetType()==typeof(XmlText))) 
						|| 
						 ((n.Attributes!=null) && (n.Attributes.Count > 0) && (n.FirstChild==null))
						)
					{
						CreateAttributes(n, newItem);
						newItem.HasSubItems=true;
						newItem.SubTypeName=newItem.Name;
						newItem.IsList=false;
					}

					else if ( ((n.Attributes!=null) && (n.Attributes.Count == 0) && (n.FirstChild!=null) && (n.FirstChild.GetType()==typeof(XmlText))) 
						||
						((n.Attributes!=null) && (n.Attributes.Count == 0) && (n.FirstChild==null))
						)
					{
						// No attributes and only text or no content make a plain string leaf.
						newItem.HasSubItems=false;
						newItem.DataType=typeof(string);
						newItem.IsList=false;
					}
					else
						throw(new Exception("nix"));
				}
			}
		}



		/// <summary>
		/// Each attribute becomes a string item through InitAttributeMI, sharing one isNew flag
		/// that each call overwrites.
		/// </summary>
		private void CreateAttributes(XmlNode n, MetaItem parent)
		{ 
			bool isNew=false;
			if (parent==null)
				throw(new Exception("Empty Parent MetaItem-Object in XmlMapObjectGenerator.CreateAttributes. "));
			if (n==null)
				throw(new Exception("Empty ChildNode in XmlMapObjectGenerator.CreateAttributes. "));
			foreach (XmlAttribute i in n.Attributes)
			{
				InitAttributeMI(i.Name,parent,ref isNew);
			}
			// The Value item is added only when the group does not hold one yet, so a repeated
			// element does not get a second one.
			if (parent.FindSubMetaItemByName("Value",1,false)==null)
			{
				parent.AddItem(CreateAttributeValueMI());
			}
		}

		/// <summary>
		/// Only new items are added to the parent; found ones are updated in place as AttributeOnly
		/// strings.
		/// </summary>
		private MetaItem InitAttributeMI(string Name, MetaItem parent, ref bool isNew)
		{
			MetaItem newMI=GetItem(Name,parent,ref isNew);
			if ((Name==null) || (Name==String.Empty) || (newMI==null))
				throw(new Exception("Could not create new MetaItem in XmlMapObjectGenerator.InitAttributeMI. "));
			newMI.XmlHandling=MapXmlHandlingAttribute.HandlingType.AttributeOnly;
			newMI.HasSubItems=false;
			newMI.IsList=false;
			newMI.DataType=typeof(string);
			if (isNew)
			{
				parent.AddItem(newMI);
			}
			return newMI;
		}


		/// <summary>
		/// The ValueOnly item holds the element's own text next to its attribute items.
		/// </summary>
		private MetaItem CreateAttributeValueMI()
		{
			MetaItem newMI = new MetaItem();
			if (newMI==null)
				throw(new Exception("Could not create new MetaItem in XmlMapObjectGenerator.CreateAttributeValueMI. "));
			newMI.Name="Value";
			newMI.XmlHandling=MapXmlHandlingAttribute.HandlingType.ValueOnly;
			newMI.HasSubItems=false;
			newMI.IsList=false;
			newMI.DataType=typeof(string);
			return newMI;
		}

		#endregion		

	}
}
