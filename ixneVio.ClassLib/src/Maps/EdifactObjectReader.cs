/*
 * Parses an EDIFACT segment stream into a MapObjectDocument by matching each segment name against
 * the metadata tree. A segment reader is attached with Initialize or InitializeSteppedRead. Each
 * ReadStep reads one segment and places it through ReadNextSegment, stopping at UNZ or just after
 * UNT. ReadNextSegment searches outward from the current element's metadata and opens a group
 * element when a trigger segment begins a new list item. LoadFromSegment then copies the segment's
 * data elements into that element. ReadObject runs the whole loop and clears state, while
 * ReadNextObject reads one message from an already attached reader.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Maps
{
	public class EdifactObjectReader : IObjectReader
	{
		private MapObjectMeta _DocMeta;
		private MapObjectDocument _Doc;
		private EdiSegmentReader _Reader;
		/// <summary>
		/// When true, unmatched segments whose names start with UN or US are skipped instead of
		/// causing an exception.
		/// </summary>
		private bool _ignoreUnknownUnUsSegments = false;

		public EdifactObjectReader()
		{
		}

		public EdifactObjectReader(MapObjectMeta mom)
		{
			_DocMeta = mom;
		}

		/// <summary>
		/// Intialize the reader from a stream. Overwrite the previous info.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="encoding"></param>
		public void Initialize(Stream s, Encoding encoding)
		{
			InitializeSteppedRead(new EdiSegmentReader(s));
		}

		public bool PositionOnDocument(string doc_ref) 
		{
			if (_Reader == null) {
				throw new InvalidOperationException("EdifactObjectReader is not initialized");
			}
			return _Reader.PositionOnDocument(doc_ref);
		}
		public IMapObjectDocument ReadNextObject() 
		{
			// Clearing _Doc makes the Doc getter build a fresh document, using the current
			// _DocMeta, for the next message.
			_Doc =  null;
			while(this.ReadStep());
			return this.Doc;
		}
		public IMapObjectDocument ReadNextObject(Type t)
		{

			_DocMeta = new MapObjectMeta(t);
			return ReadNextObject();

		}

		public bool IgnoreUnknownUnUsSegments 
		{
			get { return this._ignoreUnknownUnUsSegments; }
			set { this._ignoreUnknownUnUsSegments = value; }
		}
		

		public MapObjectMeta MetaInfo 
		{
			get { return this._DocMeta; }
		}

		/// <summary>
		/// The document is created lazily, so _DocMeta must already be set, by the constructor or
		/// by ReadNextObject(Type), when the first segment is placed.
		/// </summary>
		public MapObjectDocument Doc {
			get {
				if (_Doc == null) {
					_Doc = new MapObjectDocument(_DocMeta);
				}
				return _Doc;
			}
		}

		public void InitializeSteppedRead(EdiSegmentReader esr)
		{
			_Reader = esr;
		}
		
		public void EndSteppedRead()
		{
			_Reader = null;
			_Doc = null;
		}
		
		public MapObjectDocument ReadObject(Stream s)
		{
			return ReadObject(new EdiSegmentReader(s));
		}
		public MapObjectDocument ReadObject(EdiSegmentReader esr)
		{
			InitializeSteppedRead(esr);
			while(ReadStep());
			MapObjectDocument doc = Doc;
			EndSteppedRead();
			return doc;
		}
		public bool ReadStep()
		{
			if (!_Reader.Read()) return false;
			switch (_Reader.CurrentSegment.Name)
			{
				// UNZ ends reading without being placed. UNT is placed in the document before the
				// message ends.
				case "UNZ": 
					return false;
				case "UNT": 
					ReadNextSegment();
					return false;
			}

			return ReadNextSegment();
		}

		/// <summary>
		/// Climbs from cur_mi through its parents. At each level it tries the level's own Name,
		/// then the children starting at the one it came up from, then all children from the first.
		/// At the starting level last is null, so the offset search finds nothing. At higher
		/// levels, groups at or after the one just left are preferred over earlier ones.
		/// </summary>
		protected MetaItem FindMatchingItem(MetaItem cur_mi, string name)
		{
			MetaItem mi = cur_mi;
			MetaItem last = null;
			while (mi != null)
			{
				if (mi.Name == name) return mi;
				MetaItem ret = FindMatchingSubItemOffsetted(last, mi, name);
				if (ret != null) return ret;
				ret = FindMatchingSubItem(mi, name);
				if (ret != null) return ret;
				last = mi;
				mi = mi.Parent;
			}
			return null;
		}

		/// <summary>
		/// Matches a child by EffectiveExternalName. A grandchild matches only if it is a trigger,
		/// so a nested group can be entered only through its trigger segment.
		/// </summary>
		protected MetaItem FindMatchingSubItem(MetaItem cur_mi, string name)
		{
			if (!cur_mi.HasSubItems) return null;
			foreach(MetaItem child in cur_mi.SubItems)
			{
				if (child.EffectiveExternalName == name) return child;

				// Find matching *trigger*-grandchild
				if (child.HasSubItems) {
					foreach(MetaItem grandchild in child.SubItems) {
						if (grandchild.Trigger && grandchild.EffectiveExternalName == name) return grandchild;
					}
				}	
			}
			return null;
		}

		/// <summary>
		/// Children before offset_mi are skipped, and offset_mi itself is still checked. If
		/// offset_mi is null or not among the children, nothing matches and null is returned.
		/// </summary>
		protected MetaItem FindMatchingSubItemOffsetted(MetaItem offset_mi, MetaItem cur_mi, string name)
		{
			if (!cur_mi.HasSubItems) return null;
			bool offsetted = true;
			foreach(MetaItem child in cur_mi.SubItems)
			{
				if (offsetted) {
					if (child != offset_mi) continue;
					offsetted = false;
				}
				if (child.EffectiveExternalName == name) return child;

				// Find matching *trigger*-grandchild
				if (child.HasSubItems) {
					foreach(MetaItem grandchild in child.SubItems) {
						if (grandchild.Trigger && grandchild.EffectiveExternalName == name) return grandchild;
					}
				}
			}
			return null;
		}


		protected bool ReadNextSegment()
		{
			MapObjectElement tgroup = null;
			MetaItem cur_mi = null;
			if (this.Doc.Current != null) {
				cur_mi = Doc.Current.MetaItem;
			}
			else {
				// Wir sind am Anfang des Dokuments: with no current element yet, the search starts
				// at the root.
				cur_mi = Doc.RootMeta.Root;  // Wir sind am Anfang des Dokuments
			}

			MetaItem mi = FindMatchingItem(cur_mi, _Reader.CurrentSegment.Name);
			if (mi == null) {
				if (_Reader.CurrentSegment.Name.StartsWith("UN") || _Reader.CurrentSegment.Name.StartsWith("US")) {
					if (_ignoreUnknownUnUsSegments) 
						return true;  // Ignore UNx/USx-Segments we don't know (unless ReadObject has been called without explicit metadata). Helps processing different message variants
				}
				throw new Exception(string.Format("EdifactObjectReader: Segment {0} not in definition {1}",
					_Reader.CurrentSegment.Name,_DocMeta.MapObjectType.FullName ));
			}

			// The segment is consumed without creating an element and without moving Doc.Current.
			if (mi.IgnoreOnRead) return true;
			
			// Trigger-member of a list must introduce a new list item: 
			// If current item is itself a member of this list - simply append
			// If it is a member of a different list we must introduce the item
			// by appending a *group*-item to the parent and appending the new item to the group
			// the parent is the root-item in the simplest case
			if (mi.Trigger && mi.Parent != mi.MOMeta.Root) { 
				// The group element stands for the list item. It is appended to the document and
				// the new segment goes inside it. Making the segment current lets the following
				// segments be matched from inside this group.
				tgroup = new MapObjectElement(mi.Parent, null);
				Doc.AppendElement(tgroup, AppendElementOptions.None);
			}

			MapObjectElement t = new MapObjectElement(mi, null);
			LoadFromSegment(t, _Reader.CurrentSegment);
			if (tgroup != null) {
				tgroup.AddElement(t);
				Doc.Current = t;
			} else {
				Doc.AppendElement(t, AppendElementOptions.SetAsCurrent);
			}

			return true;
		}


		protected void LoadFromSegment(MapObjectElement e, EdiSegment es)
		{
			string error_info;
			
			foreach (DictionaryEntry de in es.Items )
			{
				try 
				{
					// Item keys encode the position as element*100 + component. For example, key
					// 203 gives idx1 2 and idx2 3. An attribute at idx1 takes the whole value;
					// otherwise component idx2 is set on the last item at idx1.
					int idx1 = (int) de.Key / 100;
					int idx2 = (int) de.Key % 100;

					if (e.IsAttribute(idx1)) {
						e.SetValueAt(idx1,de.Value);  
					} else {
						MapObjectElement toe = e.GetLastItemAt(idx1); 
						if (toe == null) {
							throw new ArgumentOutOfRangeException("index", idx1 ,"Index out of range");
						} else {
							toe.SetValueAt(idx2,de.Value);
						}
					}
				} 
				catch(Exception ex) 
				{
					// Every failure is rethrown as a plain Exception. It names the element, value
					// and document, and the original message is appended.
					error_info = string.Format("Segment: \"{0}\" of Object {3} has no corresponding field value for \"{1}\", of Document {2}, Function: EdifactObjectReader.LoadFromSegment. ", e.EffectiveExternalName, de.Value, this._DocMeta.Name, this._DocMeta.MetaType.FullName);
					throw new Exception(error_info + ex.Message);
				}
			}  // end foreach
		}  // end fct
	}
}
