/*
 * Concatenates documents on a stream without adding an envelope: with an existing hint it seeks to
 * the end, then lets the object writer output the document as is. From the second document on, the
 * interchange record is removed before writing, so only the first document carries it. The
 * returned hint counts documents and records where the latest one begins.
 */
using System.Collections.Generic;
using System.IO;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Containerizers
{
    /// <summary>
    /// Summary description for PlainContainerizer.
    /// </summary>
    public class PlainContainerizer : IEntityContainerizer
    {
        public PlainContainerizer()
        {
            return;
        }

        public IContainerizationHint AppendObject(IContainerizationHint prevHint,
                                                  IEntityInterchange iInterchange, Stream s, IObjectWriter ow, IMapObjectDocument iDoc)
        {
            bool first = false;
            PlainContainerizerHint hint = prevHint as PlainContainerizerHint;

            if (hint == null)
            {
                hint = new PlainContainerizerHint();
                first = true;
            }
            else
            {
                // Later documents go after everything already in the stream; the first call writes
                // at the stream's current position.
                s.Seek(0, SeekOrigin.End);
            }

            hint.StartDocOffset = (int) s.Position;

            if (!first)
                ClearInterchangeRecord(iDoc);

            ow.WriteObject(iDoc);
            hint.NumDocsWritten += 1;

            return hint;
        }

        /// <summary>
        /// Returns early when the root metadata has no interchange record; FindAll matches elements
        /// by that record's name.
        /// </summary>
        private void ClearInterchangeRecord(IMapObjectDocument iDoc)
        {
            MapObjectDocument mDoc = iDoc as MapObjectDocument;

            if (mDoc.RootMeta.InterchangeRecord == null)
                return;

            object o = mDoc.Root.GetValue(mDoc.RootMeta.InterchangeRecord);
            if (o != null)
            {
                foreach (MapObjectElement ele in mDoc.Root.Elements.FindAll(mDoc.RootMeta.InterchangeRecord.Name))
                {
                    mDoc.Root.Elements.Remove(ele);
                }
            }
        }
    }

    /// <summary>
    /// Summary description for PlainContainerizerHint.
    /// </summary>
    public class PlainContainerizerHint : IContainerizationHint
    {
        public PlainContainerizerHint()
        {
            return;
        }
        private int _numDocsWritten = 0;
        /// <summary>
        /// -1 until AppendObject records where the first document starts.
        /// </summary>
        private int _startDocOffset = -1;

        public int NumDocsWritten
        {
            get { return _numDocsWritten; }
            set { _numDocsWritten = value; }
        }

        public int StartDocOffset
        {
            get { return _startDocOffset; }
            set { _startDocOffset = value; }
        }
    }
}
