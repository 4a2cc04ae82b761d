/*
 * Shared helpers and XML-backed settings for an ASP.NET application: app-relative folder and log
 * paths, file-based XML serialization, timestamped log appends, a forced file download and a
 * mapping from file extension to MIME type. PendingInfo, TradingPartners and PersonalInfo persist
 * themselves through Common.Serialize and Deserialize. The last two resolve their "~" paths with
 * Server.MapPath and so need a current HttpContext, as does logging. The loaders differ on
 * failure: PendingInfo and PersonalInfo return null, while TradingPartners lets the error
 * propagate.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Globalization;

namespace lantaRix {

    /// <summary>
    /// Common methods
    /// </summary>
    public class Common {

        /// <summary>
        /// Paths beginning with ~ are app-relative and must go through Server.MapPath before any
        /// file access.
        /// </summary>
        public static string DIR_INCOMING = "~/Incoming/";
        public static string DIR_OUTGOING = "~/Outgoing/";
        public static string DIR_PENDING = "~/Pending/";
        public static string DIR_SENT = "~/Sent/";
        public static string DIR_LOGS = "~/Logs/";
        /// <summary>
        /// Unlike the other folder constants, the Logs subfolder paths have no trailing slash, so a
        /// separator is needed before a file name is appended.
        /// </summary>
        public static string DIR_LOGS_RECEIVED = "~/Logs/Received";
        public static string DIR_LOGS_SENT = "~/Logs/Sent";
        public static string DIR_LOGS_SCRIPT = "~/Logs/Script";
        public static string DIR_LOGS_ASYNC_MDN = "~/Logs/ReceivedMDN";
        public static string DIR_CONFIG = "~/Config/";
        public static string DIR_PARTNERS = "~/Config/Partners/";

        /// <summary>
        /// Resolves to "~/Logs/errors.log". The Logs folder has to exist, because LogInformation
        /// silently drops appends that fail.
        /// </summary>
        public static string ERROR_LOG_PATH = DIR_LOGS + "errors.log";
        public static string INSITU_LOG_PATH = DIR_LOGS + "insitu.log";

        public static void testGridEmpty(DataGrid dg) {

            // Adds a placeholder label when the grid has no rows, so it only has an effect once
            // the grid has been bound.
            if (dg.Items.Count == 0) {
                Label lblMissing = new Label();
                lblMissing.Text = "<< No Files Available >>";
                lblMissing.Font.Italic = true;
                dg.Controls.Add(lblMissing);
            }

        }

        public static object Deserialize(string filename, Type type) {

            try {
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);

                XmlTextReader xtr = new XmlTextReader(fs);
                // DTD processing is prohibited, so a file that contains a DTD fails to load.
                xtr.DtdProcessing = DtdProcessing.Prohibit;
                XmlSerializer xs = new XmlSerializer(type);

                object o = xs.Deserialize(xtr);

                fs.Close();
                return o;
            }
            catch (Exception ex) {
                // Any failure is rethrown as a plain Exception carrying only the original message;
                // the original exception type and stack trace are not kept.
                throw new Exception("Error during object deserialization: " + ex.Message);
            }
        }

        public static void Serialize(string filename, Type type, object o) {

            try {
                // Serialize to file
                FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
                // FileMode.Create replaces any existing content, and new UTF8Encoding() writes no
                // byte-order mark.
                XmlTextWriter writer = new XmlTextWriter(fs, new UTF8Encoding());

                //Serialize the object to the XML file.
                XmlSerializer xs = new XmlSerializer(type);
                xs.Serialize(writer, o);
                fs.Close();
            }
            catch (Exception ex) {
                throw new Exception("Error during object serialization: " + ex.Message);
            }
        }

        public static void SendFile(string name, string content) {
            HttpResponse Response = HttpContext.Current.Response;
            // Clear drops any buffered page output, so only the file content is sent.
            Response.Clear();
            // The force-download content type and the Content-Disposition header make the browser
            // save the text, and ".txt" is always appended to the given name.
            Response.ContentType = "application/force-download";
            Response.AppendHeader("Content-Disposition", "inline; filename=" + name + ".txt");
            Response.AppendHeader("Content-Length", content.Length.ToString());
            Response.AppendHeader("Connection", "close");
            Response.Write(content);
            Response.Flush();
            Response.Close();
        }

        public static string RemoveSpecialCharacters(string str) {

            // Strips . / \ [ ] : ; | = * ? _, whitespace and double quotes; for example, "Acme
            // Corp. [EU]" becomes "AcmeCorpEU". A null input throws ArgumentNullException.
            string ret = Regex.Replace(str, @"[\.]|[/]|[\\]|[\[]|[\]]|[:]|[;]|[\|]|[=]|[*]|[\?]|[_]|[\s]|[""]", string.Empty);

            return ret;
        }

        public static string DetermineContentType(string FileExtension) {

            string contentType;

            // The comparison is case-insensitive and expects the leading dot: ".x12" maps to
            // application/edi-x12, while "x12" or ".txt" fall through to application/octet-stream.
            switch (FileExtension.ToUpper()) {
                case ".X12":
                    contentType = "application/edi-x12";
                    break;
                case ".EDIFACT":
                    contentType = "application/edifact";
                    break;
                case ".XML":
                    contentType = "application/xml";
                    break;
                default:
                    contentType = "application/octet-stream";
                    break;
            }

            return contentType;
        }

        public static void LogError(string ErrorMessage) {
            LogInformation(ERROR_LOG_PATH, ErrorMessage);
        }

        public static void LogInSitu(string message) {
            LogInformation(INSITU_LOG_PATH, message);
        }

        public static void LogInformation(string FileName, string message) {
            DateTime timestamp = DateTime.Now;
            // The "r" format with invariant culture gives an RFC 1123 style stamp that does not
            // depend on the server locale.
            string timestampStr = timestamp.ToString("r", DateTimeFormatInfo.InvariantInfo);

            // ASCII encoding replaces every non-ASCII character in the message with '?'.
            byte[] msgData = Encoding.ASCII.GetBytes("[" + timestampStr + "] " + message + "\r\n");

            try {
                // FileMode.Append creates the file if it is missing. Any error, including a
                // missing folder or no HttpContext, is swallowed, so logging never interrupts the
                // caller.
                FileStream fs = new FileStream(HttpContext.Current.Server.MapPath(FileName), FileMode.Append);
                fs.Write(msgData, 0, msgData.Length);
                fs.Close();
            }
            catch (Exception){}
        }
    }

    /// <summary>
    /// Per-message record kept in its own XML file; each public field becomes an XML element of the
    /// same name.
    /// </summary>
    public class PendingInfo {

        public string MessageId;
        public string OriginalContentMIC;
        public string OriginalMDNOptions;
        public string LogFilePath;
        public string DataFilePath;

        #region Methods

        /// <summary>
        /// Unlike the other loaders, FileName is used as given and is not mapped. Returns null both
        /// when the file is missing and when it cannot be read.
        /// </summary>
        public static PendingInfo Load(string FileName) {

            try {
                if (File.Exists(FileName)) {
                    return (PendingInfo)Common.Deserialize(FileName, typeof(PendingInfo));
                }
                else {
                    return null;
                }
            }
            catch (Exception) {
                return null;
            }
        }

        public void Save(string FileName) {
            // Overwrites FileName, and serialization errors propagate to the caller.
            Common.Serialize(FileName, typeof(PendingInfo), this);
        }

        #endregion
    }

    /// <summary>
    /// XmlInclude makes the nested collection and partner types known to the serializer.
    /// </summary>
    [XmlInclude(typeof(TradingPartners.PartnerCollection))]
    [XmlInclude(typeof(TradingPartners.PartnerInfo))]
    public class TradingPartners {

        public static string FilePath = "~/Config/Partners.xml";

        public TradingPartners() {
            Partners = new PartnerCollection();
        }

        [XmlArray("Partners"), XmlArrayItem("Partner", typeof(PartnerInfo))]
        public PartnerCollection Partners;

        /// <summary>
        /// Typed list over CollectionBase; partners are looked up either by position or by
        /// UniqueID.
        /// </summary>
        public class PartnerCollection : System.Collections.CollectionBase {
            public PartnerInfo this[int index] {
                get {
                    PartnerInfo p = (PartnerInfo)(List[index]);
                    return p;
                }
                set {
                    List[index] = value;
                }
            }
            public PartnerInfo this[string id] {
                get {
                    // Linear search that returns the first partner whose UniqueID matches, or
                    // null. Partners whose organizations differ only in stripped characters share
                    // an ID, so only the first of them can be reached here.
                    foreach (PartnerInfo p in List) {
                        if (p.UniqueID == id) return p;
                    }
                    return null;
                }
            }
            public void Add(PartnerInfo o) {
                List.Add(o);
            }
            public int IndexOf(string id) {
                for (int i = 0; i < Count; i++) {
                    // Returns -1 when no partner has the ID.
                    if (this[i].UniqueID == id) {
                        return i;
                    }
                }
                return -1;
            }
        }

        public class PartnerInfo {
            private string _uniqueID;
            public string UniqueID {
                get {
                    return _uniqueID;
                }
                // The setter is empty, so UniqueID always reflects Organization; a value read back
                // from XML is discarded and recomputed when Organization is assigned.
                set {
                }
            }

            private string _organization;
            public string Organization {
                get {
                    return _organization;
                }
                set {
                    // remove any spaces from the organization field and any characters that would impact the logic of the ASP; need to remove brackets for XML serializer...                      
                    _organization = value;
                    // For example, "Acme Corp." gives the UniqueID "AcmeCorp"; assigning null
                    // throws from Regex.Replace.
                    _uniqueID = Common.RemoveSpecialCharacters(_organization);
                }
            }

            public string ConnectUrl;
            public string SSLConnectUrl;
            public bool SecuritySign;
            public bool SecurityEncrypt;

            public bool SecuritySSL;

            public bool MdnRequested;
            public bool MdnRequestSigned;
            public string MdnHashingAlgorithm;
            public bool MdnRequestSynchronous; // this could be called MdnSynchronous
            public bool Compression;
            public string EncryptionCertEncoded;
            public bool SigningCertSame;
            public string SigningCertEncoded;

            public string SSLCertTrust;
            public string SSLCertEncoded;
        }

        public static TradingPartners Load() {
            // gonna be storing the partner info in its own file, xml format, deserialize into partner collection
            TradingPartners tp = new TradingPartners();
            string FileName = HttpContext.Current.Server.MapPath(TradingPartners.FilePath);
            if (File.Exists(FileName)) {
                // The file holds a serialized PartnerCollection rather than a TradingPartners
                // object, which matches what Save writes. Read errors propagate as Exception.
                tp.Partners = (PartnerCollection)Common.Deserialize(FileName, typeof(PartnerCollection));
            }
            else {
                // A missing file gives an empty collection.
                tp.Partners = new PartnerCollection();
            }

            return tp;
        }

        public static TradingPartners CacheLoad() {
            // Always throws, so callers must use Load.
            throw new SystemException("Don't do this!!!");
        }

        public void Save() {
            // need to serialize the props collection object
            try {
                Common.Serialize(HttpContext.Current.Server.MapPath(TradingPartners.FilePath), typeof(PartnerCollection), Partners);
            }
            catch (Exception ex) {
                // Rethrows with the inner exception appended after an HTML line break.
                throw new Exception(ex.Message + "<br>" + ex.InnerException);
            }
        }
    }

    /// <summary>
    /// information about our organization
    /// </summary>
    public class PersonalInfo {

        #region Variable declarations

        public static string FilePath = "~/Config/Personal.xml";

        public string Organization;
        public string Email;
        public string CertSubject;
        public string CertPassword;
        public string CertPath;

        public string AsyncMdnUrl;
        public string AsyncMdnSslUrl;

        #endregion

        #region Methods

        public static PersonalInfo Load() {

            try {
                PersonalInfo p;

                string MyFilePath = HttpContext.Current.Server.MapPath(PersonalInfo.FilePath);

                if (File.Exists(MyFilePath)) {
                    // A missing file gives an empty PersonalInfo. Any other failure, including a
                    // read error or no HttpContext, returns null, so callers must check the
                    // result.
                    p = (PersonalInfo)Common.Deserialize(MyFilePath, typeof(PersonalInfo));
                }
                else {
                    p = new PersonalInfo();
                }

                return p;
            }
            catch (Exception) {
                return null;
            }

        }

        #endregion

    }
}
