/*
 * Declares plain data classes for a mapper driven by IMapObjectRoot, IMapObjectItem and
 * MapListType. Each External class is a root that implements both interfaces and holds one
 * ArrayList whose element type MapListType states. The Dump classes hold flat public fields and
 * nest further lists the same way, e.g. partner to location to location lookup. Related objects
 * are linked by name strings such as ChannelName or PartnerName, not by object references.
 */
namespace ixneVio.ImportExport
{
    using System;
    using System.Collections;

    using ixneVio.Api;
    using ixneVio.ClassLib;
    using ixneVio.ClassLib.Channels;

    #region ExternalChannel

    public class ExternalChannel : IMapObjectRoot, IMapObjectItem
    {
        /// <summary>
        /// ArrayList is untyped, so the attribute is the only place the element type ChannelDump is
        /// stated.
        /// </summary>
        [MapListType(typeof(ChannelDump))]
        public ArrayList ChannelListe;
    }

    /// <summary>
    /// One channel as a flat record; settings for paths, mail, HTTP, TLS and AS2 sit side by side
    /// in the same class.
    /// </summary>
    public class ChannelDump : IMapObjectItem
    {
        /// <summary>
        /// The channel type is kept as a name string, not as a Type.
        /// </summary>
        public string ChannelSystemTypeName;

        public ChannelDirection ChannelDirection;

        /// <summary>
        /// Refers to a message box by name only.
        /// </summary>
        public string MsgBoxName;

        public MessageDirection MSGDirection;

        public string Name;

        public string DefaultSender;

        public ChannelAddressValidation SenderValidation;

        public string DefaultRecipient;

        public ChannelAddressValidation RecipientValidation;

        public ixneVio.Data.AutoUncompressHandling AutoUncompress;

        public string OutputPath;

        public HarddiskFileNameHandling FileNameHandling;

        public HarddiskFileExistsHandling FileExistsHanling;

        public string InputPath;

        public string InputFileMask;

        public bool DeleteAcceptedFiles;

        public ixneVio.Data.FileHandling FileHandling;

        public string MoveToPath;

        public string Username;

        public string Password;

        public string Host;

        public int Port;

        public AuthentificationType Authentification;

        public string MailForm;

        public bool SendSingleAttachmentsAsBody;

        public ixneVio.Data.SmtpNotificationType RequestNotification;

        public ixneVio.Data.NotificationHashType NotificationHash;

        public bool UseSenderAdressAsFrom;

        public bool DeleteReceivedMessages;

        public ixneVio.Data.SmtpReceiverRecipientValidation RecipientValidationSmtp;

        public string DomailList;

        public ediBOXSlotType SlotType;

        public string SlotName;

        public string URI;

        public bool UseTLS;

        public string CertificateFile;

        public bool Authenticate;

        public string AuthenticateUser;

        public string AuthenticatePassword;

        public string AuthenticateDomain;

        /// <summary>
        /// only for http
        /// </summary>
        public string MimeType;

        public string HttpVersion;

        public string BaseURI;

        public string AS2LogPath;

        /// <summary>
        /// Certificates are referenced by file path strings, each with a separate password or
        /// subject string.
        /// </summary>
        public string SignerCertCsrFile;

        public string OwnCertPfxFile;

        public string OwnCertPassword;

        public string OwnCertSubject;

        public bool UseSsl;

        public string SslServerCertPfxFile;

        public string SslServerCertPassword;

        public string URL;

        public string AS2Sender;

        public string ContentType;

        public bool RequestMDNTo;

        public bool SendFromANToHeaders;

        public string AsynchronousReceipTo;

        public bool UseInternalZipCompression;

        public bool RequestSignedMdn;

        public string SigningCertPfxFile;

        public string SigningCertPassword;

        public string SslClientCertPfxFile;

        public string SslClientCertPassword;

        public string RecipientCertCerFile;

        public bool SignMessage;

        public string CryptMessageAlgorithm;

        public string AcceptServerCertCerFile;

        public string SigningCertSubject;

        public string SslClientCertSubject;
    }

    #endregion

    #region externalEventlistener

    /// <summary>
    /// Root for event listener dumps, with the same single-list pattern as ExternalChannel.
    /// </summary>
    public class ExternalEventListerner : IMapObjectRoot, IMapObjectItem
    {
        [MapListType(typeof(EventListenerDump))]
        public ArrayList EventListenerListe;
    }

    /// <summary>
    /// One event listener of any kind; fields that match the configurations read by
    /// ChannelProxyListener, FileListener and PortListener sit side by side.
    /// </summary>
    public class EventListenerDump : IMapObjectItem
    {
        public string Name;
        public string JobDefName;
        public string User;
        public bool active;
        public string EventListenerType;

        /// <summary>
        /// A name string where the channel proxy listener configuration exposes a Type.
        /// </summary>
        public string ChannelTypeName;
        public bool UseListenUri;

        public string ListenUri;

        /// <summary>
        /// Directory and file pattern in one string, the form FileListener.StartListen splits
        /// apart.
        /// </summary>
        public string WatchMask;

        /// <summary>
        /// PortListener treats an empty or null BindInterfaceIP on its configuration as all
        /// interfaces.
        /// </summary>
        public string BindInterfaceIP;

        /// <summary>
        /// Nested lists of port access rules and schedule times, each typed only through its
        /// attribute.
        /// </summary>
        [MapListType(typeof(PortAccessRuleDump))]
        public ArrayList PortAccessListe;

        [MapListType(typeof(ScheduleTimeDump))]
        public ArrayList ScheduleTimeListe;
    }

    /// <summary>
    /// One port access rule, with Host and NetMask kept as strings.
    /// </summary>
    public class PortAccessRuleDump : IMapObjectItem
    {
        public bool IsException;

        public int Port;

        public string Host;

        public string NetMask;
    }

    /// <summary>
    /// One schedule entry: Month and DayOfWeek use scheduler enums, while DayOfMonth, Hour and
    /// Minute are plain ints.
    /// </summary>
    public class ScheduleTimeDump : IMapObjectItem
    {
        public bool IsException;

        public SchedulerMonth Month;

        public int DayOfMonth;

        public SchedulerDay DayOfWeek;

        public int Hour;

        public int Minute;
    }

    #endregion

    #region externalLookuptable

    public class ExternalLookupTable : IMapObjectRoot, IMapObjectItem
    {
        /// <summary>
        /// Lookup data nests three levels: table type, then its tables, then each table's entries.
        /// </summary>
        [MapListType(typeof(LookupTableTypeDump))]
        public ArrayList LookupTableTypeListe;
    }

    public class LookupTableTypeDump : IMapObjectItem
    {
        public string Name;
        public string ValueProviderName;
        public bool AutoAddNewTables;
        public bool AutoAddKeysDefault;
        [MapListType(typeof(LookupTableDump))]
        public ArrayList LookupTableListe;
    }

    public class LookupTableDump : IMapObjectItem
    {
        public string Name;
        public bool Public;
        /// <summary>
        /// Repeats the owning type's name even though the table is nested under that type.
        /// </summary>
        public string LookupTableTypeName;
        public bool AutoAddKeys;
        [MapListType(typeof(LookupTableEntryDump))]
        public ArrayList LookupTableEntryListe;
    }

    public class LookupTableEntryDump : IMapObjectItem
    {
        public string Key;
        public string Description;
        public string Val;
        public string ValDescription;
        /// <summary>
        /// Repeats the owning table's name, like the other back-reference names in these dumps.
        /// </summary>
        public string LookupTableName;
    }

    #endregion

    #region externalMessagebox

    /// <summary>
    /// Root for message box dumps, each a flat record with filter settings.
    /// </summary>
    public class ExternalMessageBox : IMapObjectRoot, IMapObjectItem
    {
        [MapListType(typeof(MessageBoxDump))]
        public ArrayList MessageBoxListe;
    }

    public class MessageBoxDump : IMapObjectItem
    {
        public BoxType BoxType;
        public string Name;
        public MessageState FilterMaxState;
        public TaskMessage FilterMinTaskState;
        public int FilterNewerThanMinutes;
    }

    #endregion

    #region externalParnter

    public class ExternalPartner : IMapObjectRoot, IMapObjectItem
    {
        [MapListType(typeof(PartnerDump))]
        public ArrayList PartnerListe;
    }

    /// <summary>
    /// A partner with reference counters and three nested lists; its channel, containerizer,
    /// backend reference and template are linked by name.
    /// </summary>
    public class PartnerDump : IMapObjectItem
    {
        public string Name;
        public PartnerType Type;
        public string TNr;
        public string Memo;
        public string GLN;
        public string ChannelName;
        public string ContainerizerName;
        public string BackendReferenceName;
        public string TemplateName;
        /// <summary>
        /// The interchange and document reference counters are plain int values.
        /// </summary>
        public int LastSentInterchangeReference;
        public int LastReceivedInterchangeReference;
        public int LastSentDocumentReference;
        public int LastReceivedDocumentReference;

        [MapListType(typeof(AdressDump))]
        public ArrayList AdressListe;

        [MapListType(typeof(TypeSetDump))]
        public ArrayList TypeSetListe;

        [MapListType(typeof(LocationDump))]
        public ArrayList LocationListe;
    }

    public class AdressDump : IMapObjectItem
    {
        public string Name;
        public AddressType AdressType;
        public string Uri;
        public bool IsDeault;
        public ixneVio.Data.ZipType CompressionMode;
        public string PartnerName;
    }

    public class TypeSetDump : IMapObjectItem
    {
        public string PartnerName;
        public MessageDirection Direction;
        public string TypeName;
        public string ChannelName;
        public string ContainerizerName;
        public string MappingName;
    }

    /// <summary>
    /// A location with two nested lists: lookup table links and variable instances.
    /// </summary>
    public class LocationDump : IMapObjectItem
    {
        public string PartnerName;
        public ixneVio.Data.LocationType Type;
        public string GLN;
        public string Name;
        public string Name2;
        public string Street;
        public string Street2;
        public string ZipCode;
        public string City;
        public string Country;
        public string BackendReference;
        public bool IsMainLocation;
        [MapListType(typeof(LocationLookupDump))]
        public ArrayList LocationLookupListe;

        [MapListType(typeof(VariableInstanceDump))]
        public ArrayList VariableInstanceListe;
    }

    public class LocationLookupDump : IMapObjectItem
    {
        public string LocationName;
        public string LookupTableTypeName;
        public string LookupTableName;
        public bool Enabled;
        public bool ValueRequired;
        public bool AddNewKeys;
    }

    /// <summary>
    /// A variable carried by name and description, with its value as a string.
    /// </summary>
    public class VariableInstanceDump : IMapObjectItem
    {
        public string VariableName;
        public string VariableDescription;
        public string Value;
    }

    /// <summary>
    /// Root holding RepositoryDump items in RepositoryListe.
    /// </summary>
    public class ExternalTypeRepository : IMapObjectRoot, IMapObjectItem
    {
        [MapListType(typeof(RepositoryDump))]
        public ArrayList RepositoryListe;
    }
    #endregion
}
