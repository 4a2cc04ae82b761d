/*
 * Saves and restores the writable public properties marked with WizardProfileAttribute on a wizard
 * and on each of its steps, as key/value entries in an XML document. The constructor reflects over
 * the wizard and its step objects once, recording one field entry per marked property. Save reads
 * each recorded property's current value into the document's Entries and writes it to a file. Load
 * reads the file back, looks up each non-static property by name with XPath, and converts and
 * assigns any non-empty value.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Xml.XPath;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

namespace ixneVio.GuiApi.Wizard
{
	/// <summary>
	/// Summary description for WizardProfiler.
	/// </summary>
	public class WizardProfiler
	{
		/// <summary>
		/// Filled once at construction, then used by both Load and Save.
		/// </summary>
		private ArrayList  _fieldInfos;
		private WizardBase _wizard;

		public WizardProfiler(WizardBase wizard)
		{
			_wizard = wizard;
			LoadWizardObjectInfo();
		}

		public void Load(string configFileName)
		{
			FileStream fs = null;
			// If the file is missing or unreadable, Load returns quietly and every property keeps
			// its value.
			try
			{
				fs = new FileStream(configFileName, FileMode.Open, FileAccess.Read);
			}
			catch { return; }
			XmlObjectReader xmlReader = new XmlObjectReader( new MapObjectMeta(typeof(WizardProfileDocument)) );
			xmlReader.Initialize(fs, null);
			MapObjectDocument mapDoc = xmlReader.ReadNextObject() as MapObjectDocument;
			fs.Close();
			XPathNavigator nav = new MapDocNavigator(mapDoc);
			foreach (WizardProfileFieldInfo fieldInfo in _fieldInfos)
			{
				// Static-marked properties are written by Save but never restored.
				if (fieldInfo.IsStatic)
					continue;
				// The property name is spliced straight into the XPath literal. string() gives an
				// empty string when no entry matches, so unmatched keys are skipped.
				string value = nav.Evaluate("string(//Entries[@Key='" + fieldInfo.PropertyName + "']/@Value)") as string;
				if (value != null && value != string.Empty)
					fieldInfo.SetValue(value);
			}
		}

		public void Save(string configFileName)
		{
			WizardProfileDocument profileDoc = new WizardProfileDocument();
			foreach (WizardProfileFieldInfo fieldInfo in _fieldInfos)
			{
				object value = fieldInfo.GetValue();
				// A null value writes no entry, so on a later Load that property keeps its current
				// value.
				if (value != null)
					profileDoc.Entries.Add( new WizardProfileKey(fieldInfo.PropertyName, value.ToString()) );
			}

			MapObjectDocument mapDoc = new MapObjectDocument(profileDoc);
			XmlObjectWriter writer = new XmlObjectWriter(mapDoc.RootMeta);
			// FileMode.Create overwrites any existing profile file.
			FileStream fs = new FileStream(configFileName, FileMode.Create, FileAccess.Write);
			writer.Initialize(fs, null);
			writer.Write(mapDoc);
			fs.Close();
		}

		protected void LoadWizardObjectInfo()
		{
			_fieldInfos = new ArrayList();
			LoadObjectInfo(_wizard);
			// The step objects are the dictionary's values, and its keys are ignored.
			foreach (DictionaryEntry entry in _wizard.Steps)
				LoadObjectInfo(entry.Value);
		}

		protected void LoadObjectInfo(object o)
		{
			PropertyInfo[] propInfos = o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
			foreach (PropertyInfo propInfo in propInfos)
			{
				// Read-only properties are skipped because Load has to assign them.
				if (!propInfo.CanWrite)
					continue;
				object[] attrs = propInfo.GetCustomAttributes(typeof(WizardProfileAttribute), true);
				if (attrs == null || attrs.Length == 0)
					continue;
				WizardProfileAttribute attr = attrs[0] as WizardProfileAttribute;
				WizardProfileFieldInfo fieldInfo = new WizardProfileFieldInfo();
				fieldInfo.PropertyName = propInfo.Name;
				fieldInfo.RefObject = o;
				fieldInfo.IsStatic = attr.Static;
				fieldInfo.PropertyInfo = propInfo;
				_fieldInfos.Add(fieldInfo);
			}
		}

	}

	[AttributeUsage(AttributeTargets.Property)]
	public class WizardProfileAttribute : Attribute
	{
		/// <summary>
		/// When true, the property is saved but Load skips it.
		/// </summary>
		public bool Static = false;
	}

	#region Internal Objects

	internal class WizardProfileDocument : IMapObjectRoot, IMapObjectItem
	{
		[MapListType(typeof(WizardProfileKey))]
		public ArrayList Entries = new ArrayList();
	}

	internal class WizardProfileKey : IMapObjectItem
	{
		public string Key;
		public string Value;

		public WizardProfileKey() { }
		public WizardProfileKey(string key, string val) { Key = key; Value = val; }
	}

	internal class WizardProfileFieldInfo
	{
		public bool IsStatic = false;
		public string PropertyName;
		public PropertyInfo PropertyInfo;
		public object RefObject;
		public object PreviousValue;

		public void SetValue(string newValue)
		{
			// The old value is kept before the text is converted to the property's type and
			// assigned.
			PreviousValue = PropertyInfo.GetValue(RefObject, null);
			PropertyInfo.SetValue(RefObject, BaseLib.StringTools.FromXmlString(newValue, PropertyInfo.PropertyType), null);
		}

		public object GetValue()
		{
			return PropertyInfo.GetValue(RefObject, null);
		}

	}

	#endregion
}
