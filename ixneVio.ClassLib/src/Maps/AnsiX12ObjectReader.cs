using System;
using System.Collections;
using System.IO;
using System.Text;
using ixneVio.Api;
using ixneVio.BaseLib.AnsiX12;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
	/// Builds a MapObjectDocument from X12 segments by matching each segment name against the meta
	/// tree around the current element.
	/// </summary>
	public class AnsiX12ObjectReader : IObjectReader
	{
		private MapObjectMeta   _DocMeta;
		private MapObjectDocument       _Doc;
		private AnsiX12SegmentReader    _Reader;

		public AnsiX12ObjectReader()
		{
		}

		public AnsiX12ObjectReader( MapObjectMeta mom )
		{
			_DocMeta = mom;
		}

		//**** IObjectReader Interface ****
		public void Initialize(Stream s, Encoding encoding)
		{
			// The encoding argument is not used; the segment reader works from the raw stream.
			InitializeSteppedRead(new AnsiX12SegmentReader(s));
		}

		public bool PositionOnDocument(string doc_ref)
		{
			if (_Reader == null)
				throw new InvalidOperationException("EdifactObjectReader is not initialized");

			return _Reader.PositionOnDocument(doc_ref);
		}

		public IMapObjectDocument ReadNextObject()
		{
			// Clearing the document makes the Doc getter start a new one for this message.
			_Doc = null;
			do
			{ } while (ReadStep());
			return Doc;
		}

		public IMapObjectDocument ReadNextObject(Type t)
		{
			_DocMeta = new MapObjectMeta(t);
			return ReadNextObject();
		}
		//*********

		/// <summary>
		/// The document description for the document being read
		/// </summary>
		public MapObjectMeta MetaInfo
		{
			get { return _DocMeta; }
		}

		/// <summary>
		/// Returns the document being constructed
		/// </summary>
		public MapObjectDocument Doc
		{
			get 
			{
				if (_Doc == null)
					_Doc = new MapObjectDocument(_DocMeta);
				return _Doc; 
			}
		}


		/// <summary>
		/// Initialize the stepped reading process to begin reading from the start of TR
		/// </summary>
		/// <param name="tr"></param>
		public void InitializeSteppedRead( AnsiX12SegmentReader asr )
		{
			_Reader = asr;
		}

		/// <summary>
		/// Call when ever ReadStep returns false AND EVERY TIME after
		/// </summary>
		public void EndSteppedRead()
		{
			_Reader = null;
			_Doc = null;
		}

		/// <summary>
		/// Reads a document from a stream
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public MapObjectDocument ReadObject( Stream s )
		{
			return ReadObject(new AnsiX12SegmentReader(s));
		}

		/// <summary>
		/// Reads a document from the TextReader
		/// </summary>
		/// <param name="tr"></param>
		/// <returns></returns>
		public MapObjectDocument ReadObject( AnsiX12SegmentReader asr )
		{
			InitializeSteppedRead(asr);

			do
			{		// read until read step returns false
			} while (ReadStep());

			MapObjectDocument od = Doc;
			EndSteppedRead();
			return od;
		}

		/// <summary>
		/// Reads elements from the TextReader, this is useful for stepped reading one object at a time from the TR
		/// in a file with lots of objects like edifact
		/// </summary>
		/// <returns></returns>
		public bool ReadStep()
		{
			if (!_Reader.Read())
				return false;

			switch (_Reader.CurrentSegment.Name)
			{
				// IEA ends the whole interchange, so no segment after it is read.
				case "IEA":	// end of file segment
					return false;
				case "SE":	// end of document segment, next one must be 'ST' or 'GE'
					// The SE segment itself is still added to the document before reading stops.
					ReadNextSegment();
					return false;
				default:
					return ReadNextSegment();
			}
		}

		/// <summary>
		/// Finds the next segment in the result data
		/// </summary>
		/// <param name="cur_mi">The current meta item used to test found segements</param>
		/// <param name="name">The name of the segment to be found</param>
		/// <returns>the meta item of the segment</returns>
		protected MetaItem FindMatchingItem(MetaItem cur_mi, string name)
		{
			// search up the tree for a match
			for(MetaItem t = cur_mi; t != null; t = t.Parent)
			{
				// see if we have a name match first
				if (t.Name == name)
					return t;

				// ok search all the sub items at this level
				MetaItem ss = FindMatchingSubItem(t, name);
				if (ss != null)
					return ss;
			}
			return null;
		}

		protected MetaItem FindMatchingSubItem(MetaItem cur_mi, string name)
		{
			if (!cur_mi.HasSubItems)
				return null;

			foreach (MetaItem mi in cur_mi.SubItems)
			{
				if (mi.Name == name)
					return mi;
				// search next layer down for 'Trigger' tripped items
				if (mi.HasSubItems)
				{
					// A trigger member one level down stands for its whole record, so finding it
					// starts that record.
					foreach (MetaItem mi2 in mi.SubItems)
						if (mi2.Trigger && mi2.Name == name)
							return mi2;
				}
			}
			return null;
		}

		protected bool ReadNextSegment()
		{
			MapObjectElement current = null;

			// find the current item on the stack
			MetaItem cur = null;
			if (Doc.Current != null)
				cur = Doc.Current.MetaItem;
			else
				cur = Doc.RootMeta.Root;

			// will return the first item found as it search up the parent tree
			MetaItem miTemp = FindMatchingItem(cur, _Reader.CurrentSegment.Name);

			// exit if we didn't find a matching item because we will be confused about where to put it
			//    no need to finish the document now because it might never get finished
			if (miTemp == null)
				throw new Exception(string.Format("AnsiX12ObjectReader: Segment {0} not in definition {1}", _Reader.CurrentSegment.Name, _DocMeta.MapObjectType.FullName));

			// Ignored segments are skipped but reading goes on.
			if (miTemp.IgnoreOnRead)
				return true;

			// if is a trigger, results in the currrent level changing
			if (miTemp.Trigger && miTemp.Parent != miTemp.MOMeta.Root)
			{
				current = new MapObjectElement(miTemp.Parent, null);
				Doc.AppendElement(current, AppendElementOptions.None);
			}

			MapObjectElement o = new MapObjectElement(miTemp, null);
			LoadFromSegment(o, _Reader.CurrentSegment);

			if (current != null)
			{
				// we popped up a trigger
				current.AddElement(o);
				// The new record is already appended, so the segment goes into it directly and
				// becomes the current element.
				Doc.Current = o;
			}
			else
			{
				Doc.AppendElement(o, AppendElementOptions.SetAsCurrent);
			}

			return true;
		}

		protected void LoadFromSegment(MapObjectElement e, AnsiX12Segment X12s)
		{
			int elem_num, comp_num;
			foreach (DictionaryEntry de in X12s.Items)
			{
				// Item keys encode element and component as element * 100 + component, e.g. 0302
				// gives element 3, component 2.
				elem_num = (int) de.Key / 100;
				comp_num = (int) de.Key % 100;
				if (e.IsAttribute(elem_num))
				{
					e.SetValueAt(elem_num, de.Value);
				}
				else
				{
					// Composite elements place each component into the last sub element at that
					// element position.
					MapObjectElement newElem = e.GetLastItemAt(elem_num);
					newElem.SetValueAt(comp_num, de.Value);
				}
			}
		}
	}
}
