/*
 * Works out the file name used for an attachment, following a persisted rule. CalculateFilename
 * starts from the attachment's own name, may replace it with the source document's file name or
 * with a mask expansion, and then optionally replaces or strips a fixed set of unsafe characters.
 * Mask expansion is done by GenerateFilenameByMask, which replaces ${…} macros one at a time
 * through ResolveMacroValue and GetMacroValue. GetMacroValue splits off up to two colon-separated
 * parameters and resolves dates, document, interchange, partner, counter and backend-reference
 * values from the attachment's first document.
 */
using Quavito.Eva;
using System.Text.RegularExpressions;
using Quavito.Eva.Attributes;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Formatters;
using Quavito.Goma.Attributes;
using Quavito.Goma;
using ixneVio.Api;
using System;
using ixneVio.BaseLib;

namespace ixneVio.Data
{
   [Table("FilenameGenerator", typeof(FilenameGenerator))]
   [PersistentClass("FilenameGenerator", typeof(InstanceTable))]    
   [ManagedClass(Application = typeof(Application))]
   public class FilenameGenerator
   {
      /// <summary>
      /// Field-name strings matching the _data keys and PersistentField names of this class.
      /// </summary>
      public class Fields
      {

         #region Definitionen

         internal const string Oid = "Oid";

         public const string FilenameGeneration = "FilenameGeneration";

         public const string FilenameMask = "FilenameMask";

         public const string BadCharReplacingMethod = "BadCharReplacingMethod";

         public const string UseBadCharReplacing = "UseBadCharReplacing";
         #endregion
      }

      /// <summary>
      /// Framework-supplied record that backs every property of this class.
      /// </summary>
      [DataField]
      IData _data;
      /// <summary>
      /// Der Key dieses Eintrags in der Datenbank. Wird vom Datenbanksystem generiert.
      /// </summary>
      [Column("Oid", Oid = true, Mandatory = true)]
      [PersistentField("Oid")]
      [ManagedField(Mandatory = true)]
      Guid Oid
      {
         get { return (System.Guid)_data["Oid"]; }
         set { _data["Oid"] = value; }
      }
      ///<summary>
      /// Die Applikation, die für dieses Objekt verantwortlich ist.
      ///</summary>
      public Application Application
      {
         get { return (Application)_data.Application; }
      }


      /// <summary>
      /// Gibt an, wie der Name der Datei generiert werden soll.
      /// </summary>
      [Column("FilenameGeneration")]
      [PersistentField("FilenameGeneration")]
      [ManagedField(Default = FilenameGenerationType.Default)]
      public FilenameGenerationType FilenameGeneration
      {
         // Selects the branch taken in CalculateFilename; it defaults to
         // FilenameGenerationType.Default, which keeps the attachment's own name.
         get { return (ixneVio.Api.FilenameGenerationType)_data["FilenameGeneration"]; }
         set { _data["FilenameGeneration"] = value; }
      }

      /// <summary>
      /// Macro template used only when FilenameGeneration is ByMask; stored in a 256-wide column.
      /// </summary>
      [Column("FilenameMask", DimensionOne = 256)]
      [PersistentField("FilenameMask")]
      [ManagedField()]
      public string FilenameMask
      {
         get { return (System.String)_data["FilenameMask"]; }
         set { _data["FilenameMask"] = value; }
      }


      [Column("UseBadCharReplacing")]
      [PersistentField("UseBadCharReplacing")]
      [ManagedField(Default = false)]
      bool UseBadCharReplacing
      {
         // Private and persisted; when false (the default), CalculateFilename skips all character
         // replacement, whatever BadCharReplacingMethod says.
         get { return (System.Boolean)_data["UseBadCharReplacing"]; }
         set { _data["UseBadCharReplacing"] = value; }
      }

      /// <summary>
      /// Gibt an, wie die Datei benannt werden soll
      /// </summary>
      [Column("BadCharReplacingMethod")]
      [PersistentField("BadCharReplacingMethod")]
      [ManagedField(Default = BadCharReplacingMethod.Hyphen)]
      public BadCharReplacingMethod BadCharReplacingMethod
      {
         // Only read when UseBadCharReplacing is true; the default Hyphen turns each unsafe
         // character into '-'.
         get { return (BadCharReplacingMethod)_data["BadCharReplacingMethod"]; }
         set { _data["BadCharReplacingMethod"] = value; }
      }


      /// <summary>
      /// Liefert den Dateinamen der zu benutzenden Datei anhand der spezifizierten Regel. 
      /// </summary>
      /// <returns></returns>
      public string CalculateFilename(Attachment attch)
      {
         FilenameGenerationType fileNameGen = this.FilenameGeneration;
         // The attachment's own file name is the result unless a branch below replaces it.
         string fileToReceiveLater = attch.Filename; ;
         Document firstDoc = null;
         // The first document of the first interchange is used as the macro and source context; it
         // stays null when the attachment has no interchanges or the first one has no documents.
         if (attch.Interchanges.Count > 0 && ((Interchange)attch.Interchanges[0]).Documents.Count > 0)
         {
            firstDoc = ((Interchange)attch.Interchanges[0]).Documents[0] as Document;
         }

         switch (fileNameGen)
         {
            case FilenameGenerationType.FromSource:
               // Without an origin document, the attachment's own name is kept.
               if (firstDoc != null && firstDoc.OriginDocument != null)
               {
                  fileToReceiveLater = firstDoc.OriginDocument.Interchange.Attachment.Filename;
               }
               break;
            case FilenameGenerationType.ByMask:
               // Example: mask "INV_${DocumentNumber}.xml" with document number 4711 gives
               // "INV_4711.xml".
               fileToReceiveLater = this.GenerateFilenameByMask(this.FilenameMask, attch, firstDoc);
               break;
            default:
               break;
         }

         char FilenameDelimiter;
         // Each character in the set is handled on its own: Underscore, Dot, Blank and Hyphen
         // replace it with '_', '.', ' ' or '-', and any other method value deletes it. Example:
         // "a/b:c" with Hyphen becomes "a-b-c", and with a deleting method it becomes "abc".
         if (this.UseBadCharReplacing == true)
         {
            FilenameDelimiter = '_';

            string BadChars = "<>?*#'´`;,:^°\\/|\a\b\t\n\v\f\r;=&%$§)!²³{[]}\"";
            foreach (char c in BadChars)
            {
               if (this.BadCharReplacingMethod == BadCharReplacingMethod.Underscore)
               {
                  fileToReceiveLater = fileToReceiveLater.Replace(c, FilenameDelimiter);
               }
               else if (this.BadCharReplacingMethod == BadCharReplacingMethod.Dot)
               {
                  fileToReceiveLater = fileToReceiveLater.Replace(c, '.');
               }
               else if (this.BadCharReplacingMethod == BadCharReplacingMethod.Blank)
               {
                  fileToReceiveLater = fileToReceiveLater.Replace(c, ' ');
               }
               else if (this.BadCharReplacingMethod == BadCharReplacingMethod.Hyphen)
               {
                  fileToReceiveLater = fileToReceiveLater.Replace(c, '-');
               }
               else
               {
                  fileToReceiveLater = fileToReceiveLater.Replace(c.ToString(), String.Empty);
               }
            }
         }

         return fileToReceiveLater;
      }

      /// <summary>
      /// Generiert den Dateinamen auf Basis einer Mustervorlage
      /// </summary>
      /// <param name="mask">Mustervorlage</param>
      /// <param name="attch">Attachment</param>
      /// <param name="firstDoc">das dem Attachment hinterlegte erste Dokument</param>
      /// <returns>generierter Dateiname</returns>
      public string GenerateFilenameByMask(string mask, Attachment attch, Document firstDoc)
      {
         // Muster definieren
         string pattern = @"\$\{\s*([^\s\}]+)\s*\}";

         // Variable zur Ergebnisgenerierung
         string result = mask;

         // Einen Regulären Ausdruck erzeugen
         Regex r = new Regex(pattern);

         // Zum Cycling einbauen
         for (int i = 0; i < 100; i++)
         {
            // Auf den Ausdruck matchen
            Match m = r.Match(result);

            // Ist noch ein Match gegeben?
            if ((m == null) || (m.Success == false))
            {
               // Es gibt keine weiteren Übereinstimmungen
               break;
            }

            // Sind auch Gruppen vorhanden?
            if (m.Groups.Count >= 2)
            {
               // Inhalt zuordnen
               string macro = m.Groups[1].Value;

               // Initialisieren
               string value = string.Empty;

               // A failing resolution leaves value empty, so the macro is removed from the name
               // instead of aborting the whole generation.
               try
               {
                  // Wert auflösen
                  value = ResolveMacroValue(macro, attch, firstDoc);
               }
               catch { }

               // Inhalt auswechseln
               string pre = string.Empty;
               if (m.Index > 0)
               {
                  pre = result.Substring(0, m.Index);
               }
               string post = string.Empty;
               if ((m.Index + m.Length) < result.Length)
               {
                  post = result.Substring(m.Index + m.Length);
               }
               // A null result from GetMacroValue, for an unknown macro or a missing document,
               // concatenates as nothing, so the macro text is simply dropped.
               result = pre + value + post;
            }
         }
         return result;
      }

      /// <summary>
      /// Wert der Makrovariablen auflösen
      /// </summary>
      /// <param name="macro">Makrovariable</param>
      /// <param name="attch">aktuelles Attachment</param>
      /// <param name="firstDoc">erstes Dokument</param>
      /// <returns>aufgelöster Wert</returns>
      private string ResolveMacroValue(string macro, Attachment attch, Document firstDoc)
      {
         // The attachment parameter is not used; resolution depends only on the macro text and the
         // first document.
         return GetMacroValue(macro, firstDoc);
      }

      /// <summary>
      /// Splits at ':' into the macro name and up to two parameters; "Counter:Orders:Daily" gives
      /// "Counter", "Orders", "Daily". Any further segments are ignored, and without a ':' the
      /// parameters keep their incoming values.
      /// </summary>
      private static void ResolveMacroParameter(ref string macro, ref string param1, ref string param2)
      {
         if (macro.Contains(":"))
         {
            string[] subList = macro.Split(':');
            macro = subList[0];
            if (subList.Length > 1)
            {
               param1 = subList[1];
            }
            if (subList.Length > 2)
            {
               param2 = subList[2];
            }
         }
      }

      /// <summary>
      /// Returns the value of the first variable instance, at the location with GLN param2, whose
      /// definition name equals param1, or an empty string if none matches.
      /// </summary>
      private static string GetTradingPartnerLocationVariable(string param1, string param2, Document firstDoc)
      {
         string result = string.Empty;
         foreach (VariableInstance var in firstDoc.TradingPartner.FindLocationByGLN(param2).VariableInstances)
         {
            if (var.VariableDefinition.Name == param1)
            {
               result = var.Value;
               break;
            }
         }
         return result;
      }

      /// <summary>
      /// Returns null for an unknown macro name and for most document-based macros when firstDoc is
      /// null. Exceptions outside the try blocks propagate, and GenerateFilenameByMask turns them
      /// into an empty value.
      /// </summary>
      public static string GetMacroValue(string macro, Document firstDoc)
      {
         string result = null;
         string param1 = null;
         string param2 = null;
         ResolveMacroParameter(ref macro, ref param1, ref param2);
         switch (macro)
         {
            case "TradingPartnerVariable":
               try
               {
                  // With only a variable name given, the partner's main location GLN is used; any
                  // exception in either branch leaves the result null.
                  if (param1 != null && param2 == null)
                  {
                     param2 = firstDoc.TradingPartner.MainLocation.GLN;
                     result = GetTradingPartnerLocationVariable(param1, param2, firstDoc);
                  }
                  else if (param1 != null && param2 != null)
                  {
                     result = GetTradingPartnerLocationVariable(param1, param2, firstDoc);
                  }
               }
               catch { }
               break;
            case "TimeStamp":
               DateTime now = DateTime.Now;
               // 17 digits of local time down to milliseconds, e.g. 20240131235959123.
               result = now.ToString("yyyyMMddHHmmssfff");
               break;
            case "TimeStampWC":
               DateTime now_wc = DateTime.Now;
               // Two-digit year, month, day, then a 12-hour hour, minutes and seconds, 12 digits
               // in all.
               result = now_wc.ToString("yyMMddhhmmss");
               break;
            case "ShortDateStamp":
               result = DateTime.Now.ToString("yyyyMMdd");
               break;
            case "DocumentType":
               if (firstDoc != null)
               {
                  result = firstDoc.DocType;
               }
               break;
            case "DocumentNumber":
               if (firstDoc != null)
               {
                  result = firstDoc.DocNumber;
               }
               break;
            case "InterchangeReference":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.EdiReference;
               }
               break;
            case "InterchangeReference3Digits":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.EdiReference;
                  // Keeps the last three characters and left-pads shorter values with zeros:
                  // "123456" gives "456", "7" gives "007". Null or empty stays as it is.
                  if (result != null && result != string.Empty)
                  {
                     if (result.Length > 3)
                     {
                        result = result.Substring(result.Length - 3);
                     }
                     result = result.PadLeft(3, '0');
                  }
               }
               break;
            case "TradingPartnerTNr":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.Partner.TNr;
               }
               break;
            case "SystemPartnerTNr":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.OwnLocation.TNr;
               }
               break;
            case "TradingPartnerGLN":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.Partner.GLN;
               }
               break;
            case "SystemPartnerGLN":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.OwnLocation.GLN;
               }
               break;
            case "TradingPartnerName":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.Partner.Name;
               }
               break;
            case "SystemPartnerName":
               if (firstDoc != null)
               {
                  result = firstDoc.Interchange.OwnLocation.Name;
               }
               break;
            case "NodeName":
               if (firstDoc != null)
               {
                  result = firstDoc.Message.Node.Name;
               }
               break;
            case "OriginalDocumentTypeName":
               if (firstDoc != null && firstDoc.OriginDocument != null)
               {
                  result = firstDoc.OriginDocument.DocType;
               }
               break;
            case "OriginalDocumentNumber":
               if (firstDoc != null && firstDoc.OriginDocument != null)
               {
                  result = firstDoc.OriginDocument.DocNumber;
               }
               break;
            case "OriginalFileName":
               if (firstDoc != null && firstDoc.OriginDocument != null)
               {
                  result = firstDoc.OriginDocument.Interchange.Attachment.Filename;
               }
               break;
            case "FileFirstName":
               if (firstDoc != null)
               {
                  string txt = firstDoc.Interchange.Attachment.Filename;
                  if (txt != null)
                  {
                     if (txt != string.Empty)
                     {
                        // Cuts at the first dot, so "order.v2.xml" gives "order"; a name without a
                        // dot is returned whole, and a null or empty name leaves the result null.
                        if (txt.IndexOf(".") != -1)
                        {
                           result = txt.Substring(0, txt.IndexOf("."));
                        }
                        else
                        {
                           result = txt;
                        }
                     }
                  }
               }
               break;
            case "Counter":
               if (firstDoc != null)
               {
                  if (firstDoc.Application != null)
                  {
                     if (firstDoc.Application.ClientSession != null)
                     {
                        // param1 names the counter and param2 the scope, "Default" when absent;
                        // each resolution asks the client session for the next value, so every
                        // call consumes a number.
                        if (param2 == null)
                        {
                           param2 = "Default";
                        }

                        long ctr = firstDoc.Application.ClientSession.GetNextCounterValue(param1, param2);
                        result = ctr.ToString();
                     }
                  }
               }
               break;
            case "TradingPartnerBackendReference":
               // Without parameters the whole backend reference is returned.
               if (param1 == null && param2 == null)
               {
                  result = firstDoc.TradingPartner.BackendReference.Val;
               }
               else if (param1 != null && param2 == null)
               {
                  // Only the first character of param1 is used as the separator; "ABC-123" with
                  // "${TradingPartnerBackendReference:-}" gives "123", and a value without the
                  // separator leaves the result null.
                  string[] s = firstDoc.TradingPartner.BackendReference.Val.Split(param1[0]);
                  if (s.Length > 1)
                  {
                     result = s[1];
                  }
               }
               else
               {
                  string[] sL = firstDoc.TradingPartner.BackendReference.Val.Split(param1[0]);
                  if (sL.Length > 1)
                  {
                     result = sL[1];
                     // Parameter "L" selects the part before the separator ("ABC"); any other
                     // second parameter keeps the part after it.
                     if (param2 == "L")
                     {
                        result = sL[0];
                     }
                  }
               }
               break;
            default:
               break;
         }
         return result;
      }
   }
}
