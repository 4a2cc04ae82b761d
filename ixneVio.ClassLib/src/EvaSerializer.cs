/*
 * Writes an object graph described by Eva metadata to XML and reads such a dump back as a new
 * child object. Serialize wraps the root in an ixneVio.ObjectDump element and then drains a queue
 * of aggregated instances that WriteRelations finds, all under one read transaction;
 * _serializedHash keeps any object from being written twice. Persistent scalar fields become
 * attributes, skipped when they equal the field default. Relationships become child elements
 * holding Reference entries. The private LoadObject overloads read a dump file, pick a relation or
 * reference on the current object to create the root, and in a write transaction recursively
 * assign attributes and fill aggregated containers.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections;

using handy = ixneVio.BaseLib;
using Quavito.Eva.Core;
using Quavito.Collections;

namespace ixneVio.ClassLib
{
	public class EvaSerializer
	{
		/// <summary>
		/// Set of objects already written in the current Serialize call, with each object as both
		/// key and value, so a non-null lookup means written.
		/// </summary>
		private Hashtable _serializedHash;
		/// <summary>
		/// Aggregated instances found while writing relations that still wait to be written as
		/// sibling elements after the root.
		/// </summary>
		private Queue _queuedInstances;

	    private ixneVio.Data.Application _app;

        public EvaSerializer(ixneVio.Data.Application app)
        {
	        _app = app;
        }

        public void Serialize(System.Xml.XmlWriter tw, object o)
		{
            // A null root writes nothing, not even the ObjectDump wrapper.
            if (o == null)
            {
                return;
            }

			// Both collections are recreated on each call, so objects written by an earlier
			// Serialize are written again.
			_serializedHash = new Hashtable();
			_queuedInstances = new Queue();

            tw.WriteStartElement("ixneVio.ObjectDump");
            tw.WriteAttributeString("RootType", o.GetType().FullName);

            // All field and relation reads happen inside one read transaction; the closing element
            // is written after it is disposed.
            using (_app.ReadTransaction())
			{
                WriteObject(tw, o);
                // Breadth-first drain: WriteObject may queue more instances while this loop runs.
                // Example: root A aggregating B, which aggregates C, writes A, then B, then C,
                // each as a sibling under the dump element.
                while (_queuedInstances.Count > 0)
				{
					WriteObject(tw, _queuedInstances.Dequeue());
				}
            }

            tw.WriteEndElement();

		}
		
		private void WriteObject(System.Xml.XmlWriter tw, object o)
		{
			// The element name and the field list come from the meta class registered for the
			// object's runtime type.
			IMetaClass mc = _app[o.GetType()];

			if (_serializedHash[o] != null)
				return;

			// The object is marked before its relations are processed, so QueueInstance will not
			// queue it again, and cycles end here.
			_serializedHash[o] = o;

			ArrayList relations = new ArrayList();

			tw.WriteStartElement(mc.Name);
			
			foreach (IMetaField mf in mc.MetaFields)
			{
				if (mf.IsPersistent == false)
					continue;

				if (mf.IsNull(o))
					continue;

                // Relationship fields are collected and written after the loop because XmlWriter
                // needs every attribute written before any child element.
                if ((mf.IsElementary == false) && mf.IsRelationship)
				{
					relations.Add(mf);
				}
				else
				{
					object val = mf.GetValue(o);

                    // Values equal to a non-null default are omitted. Example: an Int32 field with
                    // default 0 writes no attribute for 0 and writes "5" for 5.
                    if ((mf.DefaultValue == null) || (mf.DefaultValue.Equals(val) == false))
                    {
                        tw.WriteAttributeString(mf.Name, ConvertToXmlString(val));
                    }
				}
			}

			WriteRelations(tw, o, relations);

			tw.WriteEndElement();
		}

		private void WriteRelations(System.Xml.XmlWriter writer, object o, System.Collections.ArrayList relations)
		{
			foreach (IMetaField mf in relations)
			{
				IMetaRelationship mr = mf.Relationship;
				object target = mf.GetValue(o);

				if (target != null)
				{
					writer.WriteStartElement(mf.Name);

					// A to-many relation writes one Reference per member; only members of an
					// aggregation container are queued for full serialization, and the rest stay
					// bare references.
					if (mr.IsRelation && (target is IReadSet))
					{
						foreach (object aim in (target as IReadSet))
						{
							WriteRef(writer, mr, aim);

							if (mr.IsAggregation && mr.IsContainer)
							{
								QueueInstance(aim);
							}
						}
					}
					else
					{
						WriteRef(writer, mr, target);
						// A single target is queued only when the relationship is an aggregation
						// that is not a part; otherwise only its Reference is written.
						if (mr.IsAggregation && !mr.IsPart)
						{
							QueueInstance(target);
						}
					}

					writer.WriteEndElement();
				}
			}
		}
		
		/// <summary>
		/// Skips objects that are already written or already waiting, so each instance appears at
		/// most once in the dump.
		/// </summary>
		private void QueueInstance(object o)
		{
			if (_serializedHash[o] != null)
				return;

			if (_queuedInstances.Contains(o))
				return;

			_queuedInstances.Enqueue(o); 
		}

        /// <summary>
        /// Writes the relation's field name and only the first component of the target's object id,
        /// converted by StringTools.ToXmlString.
        /// </summary>
        private void WriteRef(System.Xml.XmlWriter writer, IMetaRelationship relation, object referencedObject)
		{
            if (referencedObject == null)
                return;

			IMetaClass target = relation.TargetClass;
			
			writer.WriteStartElement("Reference");
			writer.WriteAttributeString("Name",relation.MetaField.Name);
			writer.WriteAttributeString("Oid", handy.StringTools.ToXmlString(relation.TargetClass.GetObjectId(referencedObject)[0]));
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Loads the dump in fileName as a new child of cur, using the dump's RootType to choose
		/// the relation or reference that creates it. A null argument returns without doing
		/// anything.
		/// </summary>
		private void LoadObject(object cur, string fileName)
		{
            if ((cur == null) || (fileName == null))
                return;

            bool isRelation = false;
            bool isSelfreferential = false;

            System.Xml.XPath.XPathDocument doc = new System.Xml.XPath.XPathDocument(fileName);
            System.Xml.XPath.XPathNavigator docNav = doc.CreateNavigator();
            System.Xml.XPath.XPathNodeIterator pnb = docNav.Select("ixneVio.ObjectDump");

            if (pnb.MoveNext() == false)
                throw new Exception("No ixneVio.ObjectDump Node available");

            docNav = pnb.Current;

            // GetAttribute returns an empty string for a missing attribute, so a dump without
            // ParentProperty yields String.Empty here.
            string rootType = docNav.GetAttribute("RootType", docNav.NamespaceURI);
            string parentProperty = docNav.GetAttribute("ParentProperty", docNav.NamespaceURI);

            // A type name the plugin manager cannot resolve aborts the load.
            Type t = handy.PluginManager.GetTypeByName(rootType);

            if (t == null)
                throw new Exception("Cannot load dump - no root info");

            // Self-referential means the dump root has exactly cur's type, which permits creating
            // it through the field named by ParentProperty.
            if (cur.GetType() == t)
                isSelfreferential = true;

            using (ITransaction txn = _app.WriteTransaction())
            {
                IMetaClass mc = _app[cur.GetType()];

                // First we check, if we use parentProperty configured field
                // if not we search for the first relation, which could be used
                // (Serialize writes no ParentProperty, so a dump may name none)

                IMetaField mf = (parentProperty != String.Empty) ? mc.MetaFields[parentProperty] : null;

                // A named field is used only when it is a relation that currently reports CanAdd.
                if ((mf != null) && mf.IsRelation && mf.Relation.CanAdd())
                {
                    isRelation = true;
                }
                else
                {
                    // second we try to find the matching relation

                    foreach (IMetaField f in mc.MetaFields)
                    {
                        // The fallback takes the first aggregation container relation whose target
                        // type equals the root type exactly; a subclass does not match.
                        if (f.IsRelation && f.Relation.IsAggregation && f.Relation.IsContainer && (f.Relation.TargetType == t))
                        {
                            mf = f;
                            isRelation = true;
                            break;
                        }
                    }
                }

                // The self-referential case needs the ParentProperty field to create through.
                if ((isRelation == false) && ((isSelfreferential == false) || (mf == null)))
                    throw new Exception("no matching class for loading");

                if (isRelation)
                {
                    if (isSelfreferential)
                        isSelfreferential = false; // Statement , otherwise because prefer relation
                }

                object new_instance = null;

                if (isRelation)
                {
                    new_instance = mf.Relation.Create(cur);
                }
                else
                {
                    // Reached only in the self-referential case, where mf is the ParentProperty
                    // field the dump names.
                    new_instance = mf.Reference.Create(cur);
                }

                if (new_instance == null)
                    throw new Exception("Unable to create root object");

                // Reads the root element, chosen by the meta class name of the root type, directly
                // under the ObjectDump node.
                LoadObject(docNav, _app[t], ref new_instance);

                // Commit runs only after the whole tree has loaded; any exception leaves the using
                // block before it.
                txn.Commit();

            }

 
        }
        
        /// <summary>
        /// Reads every element named after mc under xpn_parent into new_instance. Attributes become
        /// field values, and child elements naming aggregated containers recurse into their
        /// targets. Every matching element writes into the same instance.
        /// </summary>
        private void LoadObject(System.Xml.XPath.XPathNavigator xpn_parent, IMetaClass mc, ref object new_instance)
		{
            System.Xml.XPath.XPathNodeIterator pnb = xpn_parent.Select(mc.Name);

            while (pnb.MoveNext())
            {
                // read all properties

                System.Xml.XPath.XPathNavigator xpn = pnb.Current.Clone();

                if (xpn.MoveToFirstAttribute())
                {
                    do
                    {
                        IMetaField mf = mc.MetaFields[xpn.Name];

                        if ((mf != null) && (mf.Name == "Oid"))
                            continue; // no assignment of oids

                        // Unknown attributes are ignored.
                        if (mf != null )
                            AssignValue(mf, new_instance, xpn.Value);

                    }
                    while (xpn.MoveToNextAttribute());
                }

                // now get references and relations

                xpn = pnb.Current;

                if (xpn.MoveToFirstChild())
                {
                    do
                    {
                        if (xpn.NodeType != System.Xml.XPath.XPathNodeType.Element)
                            continue;

                        IMetaField mf = mc.MetaFields[xpn.Name];

                        if (mf == null)
                            continue; // ignore unknown

                        // A container reference that is already set is reused, and a new target is
                        // created only when it is empty; either way its element is loaded into it.
                        if (mf.IsReference && mf.Reference.IsAggregation && mf.Reference.IsContainer)
                        {
                            object obj_target = mf.GetValue(new_instance);

                            if (obj_target == null) // The Container can be made by default
                            {
                                obj_target = mf.Reference.Create(new_instance);
                            }

                            if (obj_target == null)
                                throw new Exception("unable to create " + mc.Name + "." + mf.Name + " [" + mf.Reference.TargetType.Name + "]");

                            LoadObject(xpn, mf.Reference.TargetClass, ref obj_target);
                        }
                        else if (mf.IsRelation && mf.Relation.IsAggregation && mf.Relation.IsContainer && xpn.HasChildren)
                        {
                            object obj_target = mf.Relation.Create(new_instance);

                            if (obj_target == null)
                                throw new Exception("unable to create " + mc.Name + "." + mf.Name + " [" + mf.Relation.TargetType.Name + "]");

                            LoadObject(xpn, mf.Relation.TargetClass, ref obj_target);
                        }


                    }
                    while (xpn.MoveToNext());

                }
            }
		}


        /// <summary>
        /// The listed types use invariant XmlConvert text. Any other type, enums included, goes
        /// through Convert.ChangeType with the installed UI culture, so its text can differ between
        /// machines.
        /// </summary>
        private string ConvertToXmlString(object o)
        {
            Type t = o.GetType();
            string sxml = null;

            if (t == typeof(System.String))
            {
                sxml = o as string;
            }
            else if (t == typeof(System.DateTime))
            {
                sxml = System.Xml.XmlConvert.ToString((System.DateTime)o);
            }
            else if (t == typeof(System.Int32))
            {
                sxml = System.Xml.XmlConvert.ToString((System.Int32)o);
            }
            else if (t == typeof(System.Guid))
            {
                sxml = System.Xml.XmlConvert.ToString((System.Guid)o);
            }
            else if (t == typeof(System.Double))
            {
                sxml = System.Xml.XmlConvert.ToString((System.Double)o);
            }
            else if (t == typeof(System.Decimal))
            {
                sxml = System.Xml.XmlConvert.ToString((System.Decimal)o);
            }
            else if (t == typeof(System.Boolean))
            {
                sxml = System.Xml.XmlConvert.ToString((bool)o);
            }
            else
            {
                sxml = Convert.ChangeType(o, typeof(System.String), System.Globalization.CultureInfo.InstalledUICulture).ToString();
            }

            return sxml;
        }

        /// <summary>
        /// Parses text for the same type list as ConvertToXmlString except Boolean, which falls to
        /// Convert.ChangeType like any unlisted type.
        /// </summary>
        private object ConvertFromXmlString(Type t, string xmlval)
        {

            object o = null;

            if (t == typeof(System.String))
            {
                o = xmlval;
            }
            else if (t == typeof(System.DateTime))
            {
                o = System.Xml.XmlConvert.ToDateTime(xmlval);
            }
            else if (t == typeof(System.Int32))
            {
                o = System.Xml.XmlConvert.ToInt32(xmlval);
            }
            else if (t == typeof(System.Guid))
            {
                o = System.Xml.XmlConvert.ToGuid(xmlval);
            }
            else if (t == typeof(System.Double))
            {
                o = System.Xml.XmlConvert.ToDouble(xmlval);
            }
            else if (t == typeof(System.Decimal))
            {
                o = System.Xml.XmlConvert.ToDecimal(xmlval);
            }
            else
            {
                o = System.Convert.ChangeType(xmlval, t, System.Globalization.CultureInfo.InstalledUICulture);
            }

            return o;

        }

        /// <summary>
        /// Chooses the parser by the field's declared type. Enums go through Enum.Parse, which is
        /// case-sensitive here and also accepts numeric text. All other types go to
        /// ConvertFromXmlString.
        /// </summary>
        private void AssignValue(IMetaField mf, object instance, string val)
        {
            if (mf.Type == typeof(System.String))
            {
                mf.SetValue(instance, val);
            }
            else if (mf.Type == typeof(System.DateTime))
            {
                mf.SetValue(instance, System.Xml.XmlConvert.ToDateTime(val));
            }
            else if (mf.Type == typeof(System.Int32))
            {
                mf.SetValue(instance, System.Xml.XmlConvert.ToInt32(val));
            }
            else if (mf.Type == typeof(System.Guid))
            {
                mf.SetValue(instance, System.Xml.XmlConvert.ToGuid(val));
            }
            else if (mf.Type == typeof(System.Double))
            {
                mf.SetValue(instance, System.Xml.XmlConvert.ToDouble(val));
            }
            else if (mf.Type == typeof(System.Decimal))
            {
                mf.SetValue(instance, System.Xml.XmlConvert.ToDecimal(val));
            }
            else if (mf.Type.IsEnum)
            {
                mf.SetValue(instance, Enum.Parse(mf.Type, val));
            }
            else
            {
                mf.SetValue(instance, ConvertFromXmlString(mf.Type, val));
            }
        }
  
    }
}
