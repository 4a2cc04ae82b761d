/*
 * Emits C# source text for a map object description and writes it to a file: a set of using lines,
 * a namespace taken from the root meta type, one public class for the root implementing
 * IMapObjectRoot, then one class per nested item type implementing IMapObjectItem.
 * GenerateMainClass and GenerateSubClass both turn items into public fields through GenerateField,
 * which recurses into GenerateSubClass for items with sub items and puts the attribute list from
 * GenerateAttributes before each field. Nested classes are collected in the _subClass table keyed
 * by sub type name, so they come out flat beside the root class rather than inside it. The table
 * must be filled by GenerateMainClass before WriteSubClasses reads it.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.Api;

namespace ixneVio.ClassLib.Maps
{
public class MapObjectSourceGenerator
{
		/// <summary>
		/// Maps a sub type name to the generated field text of that class; it is never cleared, so
		/// it spans every GenerateMOM call on this instance.
		/// </summary>
		private Hashtable _subClass = new Hashtable();
		private string _nl = "\r\n";
		private string _tab = "\t";

        public MapObjectSourceGenerator ()
        {
        }

        public void GenerateMOM(MapObjectMeta mom, string savePath)
        {
                string[] usingNamespace =
                {
                      "using System;",
                      "using System.Text;",
                      "using System.ComponentModel;",
                      "using System.Collections;",
                      "using ixneVio.Api;",
                      "using ixneVio.ClassLib.Maps;"
                };

                // A null or empty path ends the call before any text is built, so nothing is
                // written and no error is raised.
                if(savePath == null || savePath == String.Empty)
                	return;

                StringBuilder csFile = new StringBuilder();
		foreach(string us in usingNamespace)
				csFile.AppendFormat("{0}{1}", us, _nl);
				csFile.Append(_nl);
				csFile.AppendFormat("namespace {0} {1}", mom.Root.MOMeta.MetaType.Namespace, _nl);
				csFile.AppendFormat("{0}{1}", "{", _nl);
                csFile.Append(_nl);

				// The main class must be generated first, because generating its fields is what
				// fills _subClass for the next step.
				csFile.Append(GenerateMainClass(mom).ToString());
				csFile.Append(_nl);
				csFile.Append(WriteSubClasses());
				csFile.Append(_nl);

				csFile.AppendFormat("{0}{1}", "}", _nl);
				GenerateCSFile(csFile.ToString(), savePath);
		}

		private void GenerateCSFile(string csFile, string savePath)
		{
				// File.CreateText creates the file or overwrites an existing one.
				using (StreamWriter sw = File.CreateText(savePath))
				{
					try
					{
						sw.WriteLine(csFile);
					}
					catch{}
					finally
					{
						sw.Close();
					}
				}
		}

		private StringBuilder WriteSubClasses()
		{
				// Hashtable enumeration is not in insertion order, so the sub classes can appear
				// in any order; C# needs no declaration before use, so the order does not matter
				// to the compiler.
				IDictionaryEnumerator ie = _subClass.GetEnumerator();
				StringBuilder mi = new StringBuilder();
				while(ie.MoveNext())
				     mi.Append(WriteSubClass(ie.Key.ToString(), ie.Value.ToString()));

				return mi;
		}

        private StringBuilder WriteSubClass(string ClassName, string ClassItems)
        {
			    StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0}public class {1}: {2}{3}", _tab, ClassName, "IMapObjectItem", _nl);
                sb.Append (_tab + "{" + _nl);
                sb.Append (ClassItems);
                sb.Append (_tab + "}" + _nl);
                sb.Append (_nl);

			    return sb;
        }

		private StringBuilder GenerateMainClass(MapObjectMeta mom)
		{
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat("{0}{1} {2}: {3}{4}", _tab, "public class", mom.Root.Name, "IMapObjectRoot", _nl);
				sb.AppendFormat("{0}{1}{2}", _tab, '{', _nl);

				foreach (MetaItem mi in mom.Root.Items)
					sb.AppendFormat("{0}{1}", _tab, GenerateField(mi).ToString());

				sb.AppendFormat("{0}{1}{2}", _tab, '}', _nl);
				return sb;
		}

		private void GenerateSubClass(MetaItem mi)
		{
				// A sub type name seen before is skipped, so when several items share one sub type
				// name, the first item's fields define the class.
				if(_subClass.ContainsKey(mi.SubTypeName))
				   return;
   				StringBuilder sb = new StringBuilder();

				// Each sub item goes through GenerateField, which comes back here for deeper
				// levels, so a deeper class is stored before its parent's entry is assigned below.
				foreach (MetaItem subItem in mi.Items)
					sb.AppendFormat("{0}{1}", _tab, GenerateField(subItem).ToString());

				_subClass[mi.SubTypeName] = sb.ToString();
		}


		private StringBuilder GenerateField(MetaItem mi)
		{
			StringBuilder sb = new StringBuilder();
			string attr = GenerateAttributes(mi).ToString();

			// The attribute list already ends with a newline, so the field declaration that
			// follows starts on its own line.
			if(attr != null && attr != String.Empty)
				sb.AppendFormat("{0}{1}{0}", _tab, attr, _nl);

			if(mi.HasSubItems)
			{
				// Lists are declared as an untyped ArrayList; their element class is named only in
				// the MapListType attribute.
				if(mi.IsList)
					sb.AppendFormat("{0}public ArrayList {1};{2}", _tab, mi.Name, _nl);
				else
					sb.AppendFormat("{0}public {1} {2};{3}", _tab, mi.SubType.Name, mi.Name, _nl);

				GenerateSubClass(mi);
			}
			else
				sb.AppendFormat("{0}public {1} {2};{3}", _tab, mi.DataType.Name, mi.Name, _nl);

			return sb;

		}

		/// <summary>
		/// Builds one bracketed attribute list, such as "[MapIgnore,MapMinOccurs(1)]" followed by a
		/// newline, or an empty result when no attribute applies. Description and external name are
		/// inserted with backslashes and quotes escaped, and MapSize omits the overflow argument.
		/// </summary>
		public StringBuilder GenerateAttributes(MetaItem mi)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder attrib = new StringBuilder();

			if (mi.Ignore)
				sb.AppendFormat("{0}", "MapIgnore,");
			if (mi.Trigger)
				sb.AppendFormat("{0}", "MapTrigger,");
			// -1 marks an unset bound, so 0 is still written. Example: MinOccurs 0 and MaxOccurs 5
			// give "MapMinOccurs(0),MapMaxOccurs(5)," and, once the trailing comma is cut below,
			// "[MapMinOccurs(0),MapMaxOccurs(5)]".
			if (mi.MinOccurs != -1)
				sb.AppendFormat("MapMinOccurs({0}),", mi.MinOccurs);
			if (mi.MaxOccurs != -1)
				sb.AppendFormat("MapMaxOccurs({0}),", mi.MaxOccurs);
			// Reads mi.SubType.Name, so a list item needs its SubType set before this runs.
			if (mi.IsList)
				sb.AppendFormat("MapListType(typeof({0})),", mi.SubType.Name);
			if (mi.Description !=null && mi.Description.Length>0)
				sb.Append("Description(\""+mi.Description.Replace("\\", "\\\\").Replace("\"", "\\\"")+"\"),");
			if (mi.SizeAttribute != null)
				sb.AppendFormat("MapSize({0}),", mi.SizeAttribute.Size.ToString());
			if (mi.IsInterchangeRecord)
				sb.AppendFormat("{0},", "MapInterchangeRecord");
			if (mi.ExternalName !=null)
				sb.Append("MapExternalName(\"" + mi.ExternalName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"),");
			if (mi.XmlHandling != MapXmlHandlingAttribute.HandlingType.Normal)
				sb.AppendFormat("MapXmlHandlingAttribute(MapXmlHandlingAttribute.HandlingType.{0}),", mi.XmlHandling);

			// Every entry ends with a comma, so exactly one trailing comma is removed here.
			if(sb.ToString().EndsWith(","))
				sb.Remove(sb.Length-1, 1);

			if(sb.Length > 0)
				return attrib.AppendFormat("{0}{1}{2}{3}", '[', sb.ToString(), ']', _nl);

			return attrib.Append(String.Empty);
		}
}
}
