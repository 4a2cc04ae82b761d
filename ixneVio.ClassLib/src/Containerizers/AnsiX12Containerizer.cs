/*
 * Writes successive ANSI X12 documents into one interchange on a stream, one call per document.
 * The first call, with no hint, fills in the document's ISA header. Each later call seeks back
 * over the trailer written last time and strips the ISA from the new document, so only one header
 * appears. After each document the stream position is saved and the GE and IEA trailers are
 * written with the running document count and the interchange reference. The returned
 * AnsiX12ContainerizerHint carries this state and must be passed into the next call on the same
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ixneVio.Api;
using ixneVio.Api.Segments.AnsiX12;
using ixneVio.BaseLib.AnsiX12;
using ixneVio.ClassLib.Maps;

namespace ixneVio.ClassLib.Containerizers
{
    /// <summary>
    /// Summary description for AnsiX12Containerizer.
    /// </summary>
    public class AnsiX12Containerizer : IEntityContainerizer
    {
        public AnsiX12Containerizer()
        {
            return;
        }

        /// <summary>
        /// ow must be an AnsiX12ObjectWriter and iDoc a MapObjectDocument, since both are cast to
        /// those types; s must be seekable for every call after the first.
        /// </summary>
        public IContainerizationHint AppendObject(IContainerizationHint prevHint,
                                                  IEntityInterchange iInterchange, Stream s, IObjectWriter ow, IMapObjectDocument iDoc)
        {

            // Check if any previous hints given.
            AnsiX12ContainerizerHint hint = prevHint as AnsiX12ContainerizerHint;


            if (hint == null)
            {
                // First time no hint got given.
                hint = new AnsiX12ContainerizerHint();

                // Fill up the first ISA Record.
                hint.InterchangeRef = FillupInterchange(iInterchange, iDoc);
            }
            else
            {
                // else start appending and write over the IEA segment created for the
                // previous document.
                s.Seek(hint.StreamPositionBeforeIEA, SeekOrigin.Begin);

                // Clear the ISA Record so it's not output.
                ClearInterchangeRecord(iDoc);
            }

            (ow as ixneVio.ClassLib.Maps.AnsiX12ObjectWriter).UseSeRef = (hint.NumDocsWritten + 1).ToString();

            // Output new document.
            ow.WriteObject(iDoc);
            // The count is raised only after the write, which is why the reference handed to the
            // writer above is NumDocsWritten + 1: the first document gets "1", the second "2".
            hint.NumDocsWritten += 1;

            // Save the position.
            hint.StreamPositionBeforeIEA = s.Position;

            // Write out IEA Record
            WriteGE(hint, s);
            // GE and IEA both lie after the saved position, so the next call overwrites this pair
            // with its document and then writes a fresh pair carrying the new count.
            WriteIEA(hint, s);

            return hint;
        }


        /// <summary>
        /// Makes sure the document has an ISA record, fills only the elements still null, and
        /// returns the interchange control reference. Sender and recipient URIs are split on '*'
        /// into two parts; for example, "ZZ*SENDER01" gives ISA05 "ZZ" and ISA06 "SENDER01".
        /// </summary>
        private string FillupInterchange(IEntityInterchange iInterchange, IMapObjectDocument iDoc)
        {
            // First check if the ISA Record from the object being sent
            // should be used
            ISA ia = null;

            MapObjectDocument doc = iDoc as MapObjectDocument;
            ia = doc.Root.GetValue(doc.RootMeta.InterchangeRecord) as ISA;

            if (ia == null)
            {
                // If not create a new ISA and add it to the document
                // with the value of the InterchangeRecord added in the
                // RecordKind enum.
                ia = new ISA();

                // A newly created ISA is inserted at index 0 so it is written ahead of the
                // document's other elements.
                doc.Root.Elements.Insert(0,
                                         new MapObjectElement(doc.RootMeta.InterchangeRecord, ia));
            }

            // Now fillup the defaults in the interchange
            if (ia.ISA01_I01 == null) ia.ISA01_I01 = "00";
            // A width of 10 right-aligns the single space, giving a field of ten spaces.
            if (ia.ISA02_I02 == null) ia.ISA02_I02 = String.Format("{0,10}", ' ');
            if (ia.ISA03_I03 == null) ia.ISA03_I03 = "00";
            if (ia.ISA04_I04 == null) ia.ISA04_I04 = String.Format("{0,10}", ' ');

            // The sender pair is filled only when both ISA05 and ISA06 are null, so a partly
            // filled pair already in the document is kept as it is.
            if (iInterchange.Sender != null && ia.ISA05_I05 == null && ia.ISA06_I06 == null)
            {
                string[] senderUri = iInterchange.Sender.Uri.Split('*');
                if (senderUri != null)
                {
                    if (senderUri.Length > 0) ia.ISA05_I05 = senderUri[0].Trim();
                    if (senderUri.Length > 1) ia.ISA06_I06 = senderUri[1].Trim();
                }
            }

            if (iInterchange.Recipient != null && ia.ISA07_I05 == null && ia.ISA08_I07 == null)
            {
                string[] recipUri = iInterchange.Recipient.Uri.Split('*');
                if (recipUri != null)
                {
                    if (recipUri.Length > 0) ia.ISA07_I05 = recipUri[0].Trim();
                    if (recipUri.Length > 1) ia.ISA08_I07 = recipUri[1].Trim();
                }
            }

            if (ia.ISA09_I08 == null) ia.ISA09_I08 = DateTime.Now.ToString("yyMMdd");
            if (ia.ISA10_I09 == null) ia.ISA10_I09 = DateTime.Now.ToString("HHmm");
            if (ia.ISA11_I65 == null) ia.ISA11_I65 = '^'.ToString();
            if (ia.ISA12_I11 == null) ia.ISA12_I11 = "00403";

            string intchRef = iInterchange.Reference;
            if (ia.ISA13_I12 != null)
            {
                // An ISA13 already present in the document takes precedence over the interchange
                // reference and is used without padding.
                intchRef = ia.ISA13_I12;
            }
            else
            {
                string sref = null;
                // Left-pads the reference with zeros to nine characters, e.g. "42" becomes
                // "000000042"; a reference of nine or more characters is kept unchanged, because
                // sref starts as null and the loop does not run.
                for (int i = intchRef.Length; i < 9; i++)
                    sref += '0';

                sref += intchRef;
                ia.ISA13_I12 = sref;
                intchRef = sref;
            }
            if (ia.ISA14_I13 == null) ia.ISA14_I13 = "0";
            if (ia.ISA15_I14 == null) ia.ISA15_I14 = "P";
            if (ia.ISA16_I15 == null) ia.ISA16_I15 = ">";

            return intchRef;
        }

        /// <summary>
        /// Removes every root element named "ISA", but only if the interchange record resolves to
        /// an ISA value.
        /// </summary>
        private void ClearInterchangeRecord(IMapObjectDocument iDoc)
        {
            ISA ia = null;

            MapObjectDocument doc = iDoc as MapObjectDocument;

            ia = doc.Root.GetValue(doc.RootMeta.InterchangeRecord) as ISA;
            if (ia != null)
            {
                foreach (MapObjectElement ele in doc.Root.Elements.FindAll("ISA"))
                {
                    doc.Root.Elements.Remove(ele);
                }
            }
        }

        private void WriteGE(AnsiX12ContainerizerHint hint, Stream s)
        {
            // The StreamWriter writes at the stream's current position and is flushed, not
            // disposed, so s stays open for the IEA write and later calls.
            StreamWriter sw = new StreamWriter(s);
            AnsiX12Segment gs = new AnsiX12Segment("GE");
            gs[0,0] = hint.NumDocsWritten.ToString();
            // The reference passes through Convert.ToDecimal, which drops leading zeros, so
            // "000000042" is written here as "42"; a non-numeric reference makes this call throw.
            gs[1,0] = Convert.ToDecimal(hint.InterchangeRef).ToString();

            sw.WriteLine(gs);
            sw.Flush();
        }

        private void WriteIEA(AnsiX12ContainerizerHint hint, Stream s)
        {
            StreamWriter sw = new StreamWriter(s);
            AnsiX12Segment ia = new AnsiX12Segment("IEA");
            ia[0,0] = hint.NumDocsWritten.ToString();
            ia[1,0] = hint.InterchangeRef;

            sw.WriteLine(ia);
            sw.Flush();
        }

    }

    /// <summary>
    /// Summary description for AnsiX12ContainerizerHint.
    /// </summary>
    public class AnsiX12ContainerizerHint : IContainerizationHint
    {
        public AnsiX12ContainerizerHint()
        {
            return;
        }

        private string _interchangeRef = null;
        private int _numDocsWritten = 0;
        /// <summary>
        /// Offset where the GE/IEA trailer begins; the next AppendObject seeks here to overwrite
        /// it.
        /// </summary>
        private long _streamPositionBeforeIEA = 0;

        public int NumDocsWritten
        {
            get { return _numDocsWritten; }
            set { _numDocsWritten = value; }
        }

        /// <summary>
        /// This hint tracks no document offset and always reports -1.
        /// </summary>
        public int StartDocOffset
        {
            get { return -1; }
        }

        public long StreamPositionBeforeIEA
        {
            get { return _streamPositionBeforeIEA; }
            set { _streamPositionBeforeIEA = value; }
        }

        public string InterchangeRef
        {
            get { return _interchangeRef; }
            set { _interchangeRef = value; }
        }
    }
}
