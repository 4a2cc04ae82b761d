/*
 * Builds one EDIFACT interchange on a stream from documents handed in one per call. On the first
 * call it fills in the document's UNB header, writes the UNA service string unless the writer
 * suppresses it, and gives the separator definition to the EdifactObjectWriter. On later calls it
 * seeks back over the previous UNZ trailer and removes the UNB from the new document. Each
 * document gets a message reference equal to its position in the interchange, and a UNZ with the
 * running count and interchange reference follows it. Per-interchange state returns in the
 * EdifactContainerizerHint, while the UNB segment and the UNA definition are held on the
 * containerizer instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ixneVio.Api;
using ixneVio.Api.Segments;

namespace ixneVio.ClassLib.Containerizers
{
    /// <summary>
    /// Summary description for EdifactContainerizer.
    /// </summary>
    public class EdifactContainerizer : IEntityContainerizer
    {
        public EdifactContainerizer()
        {
            _unaDefinition = ixneVio.BaseLib.UNA.UNADefault;
            return;
        }


        public bool WriteUNA
        {
            get { return _writeUNA; }
            set { _writeUNA = value; }
        }

        private bool _writeUNA = true;
        private ixneVio.BaseLib.UNA _unaDefinition;
        private UNB _unbSegment;

        /// <summary>
        /// ow must be an EdifactObjectWriter and iDoc a MapObjectDocument, since both are cast to
        /// those types; s must be seekable for appends.
        /// </summary>
        public IContainerizationHint AppendObject(IContainerizationHint prevHint,
                                                  IEntityInterchange iInterchange, Stream s, IObjectWriter ow, IMapObjectDocument iDoc)
        {

            // Check if any previous hints given.
            EdifactContainerizerHint hint = prevHint as EdifactContainerizerHint;


            if (hint == null)
            {
                // First time no hint got given.
                hint = new EdifactContainerizerHint();

                // Fill up the first UNB Record.
                hint.InterchangeRef = FillupInterchange(iInterchange, iDoc);
                // WriteUNA is overwritten here from the writer's SuppressUNA flag, so a value set
                // on the property beforehand is replaced. FillupInterchange must run first because
                // DoWriteUNA reads the syntax version from the UNB it stores.
                WriteUNA = !(ow as ixneVio.ClassLib.Maps.EdifactObjectWriter).SuppressUNA;
                // Write out UNA Record
                if (WriteUNA) DoWriteUNA(ow);

                (ow as ixneVio.ClassLib.Maps.EdifactObjectWriter).UNADefinition = _unaDefinition;
            }
            else
            {
                // else start appending and write over the UNZ segment created for the
                // previous document.
                s.Seek(hint.StreamPositionBeforeUNZ, SeekOrigin.Begin);

                // Clear the UNB Record so it's not output.
                ClearInterchangeRecord(iDoc);
            }

            // Taken after any seek, so for later documents this is the old UNZ position, where the
            // new message starts; the long position is cast to int.
            hint.StartDocOffset = (int) s.Position;
            (ow as ixneVio.ClassLib.Maps.EdifactObjectWriter).UseUnhRef = (hint.NumDocsWritten + 1).ToString();

            // Output new document.
            ow.WriteObject(iDoc);
            // Counting after the write means the reference given to the writer is NumDocsWritten +
            // 1, so messages are numbered 1, 2, 3 within the interchange.
            hint.NumDocsWritten += 1;

            // Save the position.
            hint.StreamPositionBeforeUNZ = s.Position;

            // Write out UNZ Record
            WriteUNZ(hint, ow);

            (ow as ixneVio.ClassLib.Maps.EdifactObjectWriter).Flush();
            return hint;
        }


        /// <summary>
        /// Makes sure a UNB exists, inserting a new one at index 0 when it is absent, and fills
        /// only components that are still null. It returns the interchange reference, preferring a
        /// non-empty DE_0020 already on the UNB.
        /// </summary>
        private string FillupInterchange(IEntityInterchange iInterchange, IMapObjectDocument iDoc)
        {
            // First check if the UNB Record from the object being sent
            // should be used
            UNB ub = null;

            ixneVio.ClassLib.Maps.MapObjectDocument doc =
                iDoc as ixneVio.ClassLib.Maps.MapObjectDocument;

            ub = doc.Root.GetValue(doc.RootMeta.InterchangeRecord) as UNB;

            if (ub == null)
            {
                // If not create a new UNB and add it to the document
                // with the value of the InterchangeRecord added in the
                // RecordKind enum.
                ub = new UNB();
                doc.Root.Elements.Insert(0,
                                         new ixneVio.ClassLib.Maps.MapObjectElement(doc.RootMeta.InterchangeRecord, ub));
            }
            // Kept on the instance so DoWriteUNA can choose the UNA variant from this UNB's syntax
            // version.
            _unbSegment = ub;
            // Now fillup the defaults in the interchange
            if (ub.DG_S001 == null)
            {
                // The default identifier and version 3 apply only when S001 is missing entirely;
                // an existing S001 is left untouched.
                ub.DG_S001 = new DG_S001();
                ub.DG_S001.DE_0001 = "UNOC";
                ub.DG_S001.DE_0002 = (NullableNumeric) 3m;
            }

            // The sender URI is split on ':' and any part after the third is ignored; for example,
            // "ABC:ZZ:R1" gives DE_0004 "ABC", DE_0007 "ZZ" and DE_0008 "R1".
            if (iInterchange.Sender != null && ub.DG_S002 == null)
            {
                ub.DG_S002 = new DG_S002();
                string[] senderUri = iInterchange.Sender.Uri.Split(':');
                if (senderUri != null)
                {
                    if (senderUri.Length > 0) ub.DG_S002.DE_0004 = senderUri[0].Trim();
                    if (senderUri.Length > 1) ub.DG_S002.DE_0007 = senderUri[1].Trim();
                    if (senderUri.Length > 2) ub.DG_S002.DE_0008 = senderUri[2].Trim();
                }
            }

            if (iInterchange.Recipient != null && ub.DG_S003 == null)
            {
                ub.DG_S003 = new DG_S003();
                string[] recipUri = iInterchange.Recipient.Uri.Split(':');
                if (recipUri != null)
                {
                    if (recipUri.Length > 0) ub.DG_S003.DE_0010 = recipUri[0].Trim();
                    if (recipUri.Length > 1) ub.DG_S003.DE_0007 = recipUri[1].Trim();
                    if (recipUri.Length > 2) ub.DG_S003.DE_0014 = recipUri[2].Trim();
                }
            }

            if (ub.DG_S004 == null)
            {
                ub.DG_S004 = new DG_S004();
                string dtm = "yyMMdd";
                // Syntax versions above 3 get a four-digit year, so version 4 writes yyyyMMdd
                // while version 3 writes yyMMdd.
                if ((decimal) ub.DG_S001.DE_0002 > 3)
                    dtm = "yyyyMMdd";
                ub.DG_S004.DE_0017 = DateTime.Now.ToString(dtm);
                ub.DG_S004.DE_0019 = DateTime.Now.ToString("HHmm");
            }

            string intchRef = iInterchange.Reference;
            // A null or empty reference is replaced with fixed text, so the value returned for
            // DE_0020 and the UNZ is never empty.
            if (intchRef == null || intchRef == string.Empty)
                intchRef = "DummyInterchangeRef";

            if (ub.DE_0020 != null &&
                ub.DE_0020 != string.Empty)
            {
                intchRef = ub.DE_0020;
            }
            else
                ub.DE_0020 = intchRef;

            return intchRef;
        }

        /// <summary>
        /// Removes every root element named "UNB" when the interchange record resolves to a UNB, so
        /// appended documents do not repeat the header.
        /// </summary>
        private void ClearInterchangeRecord(IMapObjectDocument iDoc)
        {
            UNB ub = null;

            ixneVio.ClassLib.Maps.MapObjectDocument doc =
                iDoc as ixneVio.ClassLib.Maps.MapObjectDocument;

            ub = doc.Root.GetValue(doc.RootMeta.InterchangeRecord) as UNB;
            if (ub != null)
            {
                foreach (ixneVio.ClassLib.Maps.MapObjectElement ele in doc.Root.Elements.FindAll("UNB"))
                {
                    doc.Root.Elements.Remove(ele);
                }
            }
        }

        /// <summary>
        /// When the stored UNB declares a syntax version above 3, the variant that replaces the
        /// space with '*' is written and also becomes the definition later handed to the writer. If
        /// UNA output is suppressed, this method is skipped and the default definition is passed on
        /// whatever the version.
        /// </summary>
        private void DoWriteUNA(IObjectWriter ow)
        {
            string unaText = "UNA:+.? '";
            if (_unbSegment != null && _unbSegment.DG_S001 != null && (decimal) _unbSegment.DG_S001.DE_0002 > 3)
            {
                unaText = "UNA:+.?*'";
                _unaDefinition = new ixneVio.BaseLib.UNA(":+.?*'");
            }

            (ow as ixneVio.ClassLib.Maps.EdifactObjectWriter).WriteSegmentString(unaText, false);
            return;
        }

        /// <summary>
        /// The UNZ holds the document count and the interchange reference; after three documents
        /// with reference R1 it carries 3 and R1. It goes through the object writer, which
        /// AppendObject flushes right after this call.
        /// </summary>
        private void WriteUNZ(EdifactContainerizerHint hint, IObjectWriter ow)
        {
            ixneVio.BaseLib.EdiSegment en = new ixneVio.BaseLib.EdiSegment("UNZ");
            en[0,0] = hint.NumDocsWritten.ToString();
            en[1,0] = hint.InterchangeRef;

            (ow as ixneVio.ClassLib.Maps.EdifactObjectWriter).WriteSegmentString(en.ToString(), false);
        }

    }


    /// <summary>
    /// Summary description for EdifactContainerizerHint.
    /// </summary>
    public class EdifactContainerizerHint : IContainerizationHint
    {
        public EdifactContainerizerHint()
        {
            return;
        }

        private string _interchangeRef = null;
        private int _numDocsWritten = 0;
        /// <summary>
        /// -1 until the first AppendObject sets it.
        /// </summary>
        private int _startDocOffset = -1;
        /// <summary>
        /// Position just before the UNZ; the next call seeks here so the new document overwrites
        /// the old trailer.
        /// </summary>
        private long _streamPositionBeforeUNZ = 0;

        #region Properties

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

        public long StreamPositionBeforeUNZ
        {
            get { return _streamPositionBeforeUNZ; }
            set { _streamPositionBeforeUNZ = value; }
        }

        public string InterchangeRef
        {
            get { return _interchangeRef; }
            set { _interchangeRef = value; }
        }

        #endregion
    }
}
