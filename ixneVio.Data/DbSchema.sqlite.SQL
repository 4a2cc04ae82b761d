-- ixneVio database schema (SQLite), run by Quavito.Eva.Patch.Updater: one table per [Table]
-- class of ixneVio.Data and one per mapping table.

CREATE TABLE AccessRight (
  Oid GUID NOT NULL PRIMARY KEY,
  CanCreateUsers BIT,
  CanCreateNodes BIT,
  CanEditJobs BIT,
  CanCreateJobs BIT,
  CanChangeSelf BIT,
  CanCreateChannels BIT,
  CanCreateTradingPartners BIT,
  CanCreateSystemPartners BIT,
  CanCreateMaps BIT,
  CanEditMaps BIT,
  CanCreateRepository BIT,
  CanCreateMessageBox BIT,
  CanDeleteMaps BIT,
  CanDeleteJobs BIT,
  CanDeleteNodes BIT,
  CanDeleteRepository BIT,
  CanDeleteMessageBox BIT,
  CanDeleteChannel BIT,
  CanDeletePartner BIT,
  Node_oid GUID NOT NULL,
  User_oid GUID NOT NULL,
  CONSTRAINT UNIQUE_AccessRight_UniqueNode UNIQUE (User_oid, Node_oid)
);

CREATE TABLE AddressBase (
  IsDefault BIT,
  CompressionMode INTEGER,
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT,
  AddressType INTEGER,
  Uri VARCHAR(254),
  Options TEXT,
  Partner_oid GUID NOT NULL,
  Node_oid GUID NOT NULL
);

CREATE TABLE AnsiX12ReaderConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectReader_oid GUID
);

CREATE TABLE AnsiX12WriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID NOT NULL
);

CREATE TABLE Article (
  Oid GUID NOT NULL PRIMARY KEY,
  SupplierGLN VARCHAR(14),
  ManufacturerGLN VARCHAR(14),
  BuyerGLN VARCHAR(14),
  ArticleNumber VARCHAR(40),
  Node_oid GUID NOT NULL,
  Location_oid GUID NOT NULL,
  LastReceiveDate DATETIME,
  LastChange DATETIME
);

CREATE TABLE ArticleAttribute (
  Oid GUID NOT NULL PRIMARY KEY,
  Location_oid GUID NOT NULL,
  Type INTEGER NOT NULL,
  Id TEXT NOT NULL,
  Text TEXT
);

CREATE TABLE ArticleDetail (
  Oid GUID NOT NULL PRIMARY KEY,
  Article_oid GUID NOT NULL,
  FashionTheme VARCHAR(40),
  Color VARCHAR(40),
  Size TEXT,
  Size2 VARCHAR(40),
  ProductGroup VARCHAR(40),
  ArticleDescription TEXT,
  ArticleNumber VARCHAR(40),
  BrandName VARCHAR(40),
  SubBrandName VARCHAR(40),
  CustomsItemNumber VARCHAR(20),
  OriginCountry VARCHAR(3),
  Season VARCHAR(40),
  ArticleClass VARCHAR(3),
  MinimumOrderQuantity INTEGER,
  PackagingQuantity INTEGER,
  EffectivePurchasePrice NUMERIC,
  ListPurchasePrice NUMERIC,
  PurchasePriceCurrency VARCHAR(3),
  SuggestedRetailPrice NUMERIC,
  RetailPriceCurrency VARCHAR(3),
  ValidFrom DATETIME,
  ValidTo DATETIME,
  CreationTime DATETIME,
  ModificationTime DATETIME,
  LastTouched DATETIME,
  BackendReference VARCHAR(40),
  BackendAccepted BIT,
  BackendAcceptedTime DATETIME,
  Ean VARCHAR(20),
  DTBProductGroup INTEGER,
  BTEProductGroup INTEGER,
  PosAction INTEGER,
  Node_oid GUID NOT NULL,
  ColorAttribute_oid GUID,
  SizeAttribute_oid GUID,
  ProductGroupAttribute_oid GUID,
  StandardProductGroup TEXT,
  StandardColor TEXT,
  StandardSize TEXT,
  AdditionalScanCode VARCHAR(25),
  ExtensionField1 TEXT,
  ExtensionField2 TEXT
);

CREATE TABLE ArticleDetailArticleText (
  Oid GUID NOT NULL PRIMARY KEY,
  ArticleDetail_oid GUID NOT NULL,
  PartnerLanguage_oid GUID NOT NULL,
  ProductGroup TEXT,
  ColorDescription TEXT,
  ArticleText TEXT,
  ArticleShortText TEXT
);

CREATE TABLE ArticleDetailCustomItems (
  Oid GUID NOT NULL PRIMARY KEY,
  ArticleDetail_oid GUID NOT NULL,
  ItemKey TEXT,
  ItemValue TEXT
);

CREATE TABLE ArticleDetailPreislinien (
  Oid GUID NOT NULL PRIMARY KEY,
  ArticleDetail_oid GUID NOT NULL,
  Preislinien_oid GUID NOT NULL,
  EffectivePurchasePrice NUMERIC,
  ListPurchasePrice NUMERIC,
  ListPriceCurrency VARCHAR(3),
  PurchasePriceCurrency VARCHAR(3),
  SuggestedRetailPrice NUMERIC,
  ModificationTime DATETIME,
  CreateTime DATETIME,
  RetailPriceCurrency VARCHAR(3)
);

CREATE TABLE ArticleEAN (
  Oid GUID NOT NULL PRIMARY KEY,
  ArticleDetail_oid GUID NOT NULL,
  EAN TEXT,
  LastChangeDate DATETIME
);

CREATE TABLE ArticlePool (
  Oid GUID NOT NULL PRIMARY KEY,
  Location_oid GUID NOT NULL,
  Article_oid GUID NOT NULL,
  Node_oid GUID NOT NULL,
  EntryDate DATETIME,
  LastChangeDate DATETIME,
  LastSendDate DATETIME,
  Deactivated BIT
);

CREATE TABLE ArticleSubscription (
  Oid GUID NOT NULL PRIMARY KEY,
  FieldName TEXT,
  Value TEXT,
  Node_oid GUID NOT NULL,
  Location_oid GUID NOT NULL
);

CREATE TABLE AS2ReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  AS2LogPath TEXT,
  SignerCertCsrFile TEXT,
  OwnCertPfxFile TEXT,
  OwnCertPassword TEXT,
  OwnCertSubject TEXT,
  UseSsl BIT,
  SslServerCertPfxFile TEXT,
  SslServerCertPassword TEXT
);

CREATE TABLE AS2SendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  Url VARCHAR(254) NOT NULL,
  AS2Sender TEXT,
  ContentType TEXT,
  UseSenderAddressAsFrom BIT,
  AS2LogPath TEXT,
  RequestMDNTo TEXT,
  SendFromAnToHeaders BIT,
  AsynchronousReceiptTo TEXT,
  UseInternalZLibCompression BIT,
  RequestSignedMdn BIT,
  SigningCertPfxFile TEXT,
  SigningCertPassword TEXT,
  SslClientCertPfxFile TEXT,
  SslClientCertPassword TEXT,
  RecipientCertCerFile TEXT,
  SignMessage BIT,
  CryptMessageAlgorithm TEXT,
  AcceptServerCertCerFile TEXT,
  SigningCertSubject TEXT,
  SslClientCertSubject TEXT,
  Timeout INTEGER
);

CREATE TABLE AssemblySchemaVersion (
  Oid GUID NOT NULL PRIMARY KEY,
  AssemblyName TEXT NOT NULL,
  Version TEXT,
  LastUpgrade DATETIME
);

CREATE TABLE Attachment (
  Oid GUID NOT NULL PRIMARY KEY,
  Message_oid GUID NOT NULL,
  Filename VARCHAR(254),
  EdiFileType INTEGER,
  EntityAnalyzer_oid GUID,
  Size INTEGER,
  State INTEGER,
  TaskState INTEGER,
  SequenceNumber INTEGER,
  LevelTaskState INTEGER
);

CREATE TABLE ChannelProxyEventListener (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreEventListener_oid GUID,
  ChannelTypeName TEXT,
  ListenUri TEXT,
  UseListenUri BIT
);

CREATE TABLE CoreChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  ChannelTypeName TEXT NOT NULL,
  MessageBox_oid GUID NOT NULL,
  ChannelDirection INTEGER NOT NULL,
  Name TEXT NOT NULL,
  MessageDirection INTEGER NOT NULL,
  SenderValidation INTEGER,
  RecipientValidation INTEGER,
  DefaultSender_oid GUID,
  DefaultRecipient_oid GUID,
  AutoUncompress INTEGER,
  dbPublic BIT
);

CREATE TABLE CoreEventListener (
  Oid GUID NOT NULL PRIMARY KEY,
  Name VARCHAR(120) NOT NULL,
  Active BIT,
  JobDef_oid GUID NOT NULL,
  Node_oid GUID NOT NULL,
  ListenerTypeName TEXT NOT NULL,
  LastTimeTriggered DATETIME,
  User_oid GUID NOT NULL,
  LastChanged DATETIME,
  LastChangeSessionId GUID
);

CREATE TABLE CoreObjectReader (
  Oid GUID NOT NULL PRIMARY KEY,
  Repository_oid GUID NOT NULL,
  CharacterEncoding TEXT,
  Name TEXT,
  ReaderConfigTypeName TEXT NOT NULL
);

CREATE TABLE CoreObjectWriter (
  Oid GUID NOT NULL PRIMARY KEY,
  Repository_oid GUID NOT NULL,
  Name TEXT,
  WriterConfigTypeName TEXT NOT NULL,
  CharacterEncoding TEXT
);

CREATE TABLE CounterDef (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  Name TEXT NOT NULL,
  _Public BIT,
  FirstValue INTEGER NOT NULL,
  Max INTEGER NOT NULL,
  Increment INTEGER NOT NULL,
  OverflowHandling INTEGER
);

CREATE TABLE CounterValue (
  Oid GUID NOT NULL PRIMARY KEY,
  CounterDef_oid GUID NOT NULL,
  RefName TEXT NOT NULL,
  CurrentValue INTEGER NOT NULL
);

CREATE TABLE DocMatch (
  Oid GUID NOT NULL PRIMARY KEY,
  Partner_oid GUID NOT NULL,
  DocType TEXT,
  DocSubType TEXT,
  StandardMain TEXT,
  StandardSub TEXT,
  StandardVersion TEXT,
  PartnerMatchString TEXT,
  StandardMapping_oid GUID,
  SpecialMapping_oid GUID
);

CREATE TABLE Document (
  Oid GUID NOT NULL PRIMARY KEY,
  Interchange_oid GUID NOT NULL,
  Message_oid GUID NOT NULL,
  DocType TEXT,
  DocSubType TEXT,
  StandardMain TEXT,
  StandardSub TEXT,
  StandardVersion TEXT,
  CommunicationId TEXT,
  DocNumber TEXT,
  DocDate TEXT,
  State INTEGER,
  EntityType_oid GUID,
  OriginDocument_oid GUID,
  TaskState INTEGER,
  SequenceNumber INTEGER,
  StartOffset INTEGER,
  LevelTaskState INTEGER,
  SystemLocation_oid GUID,
  PartnerLocation_oid GUID
);

CREATE TABLE ediBoxInhouseReaderConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectReader_oid GUID
);

CREATE TABLE ediBoxInhouseWriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID NOT NULL
);

CREATE TABLE ediBOXReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  SlotType INTEGER,
  SlotName TEXT
);

CREATE TABLE ediBOXSendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  SlotType INTEGER,
  SlotName TEXT
);

CREATE TABLE EdifactReaderConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  IgnoreUnknownUnUsSegments BIT,
  CoreObjectReader_oid GUID
);

CREATE TABLE EdifactWriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID,
  WriteLinebreak BIT,
  ContainerizationSuppressUNA BIT
);

CREATE TABLE EntityAnalyzer (
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT NOT NULL,
  AnalyzerTypeName TEXT NOT NULL,
  Repository_oid GUID NOT NULL,
  Recognizer_oid GUID NOT NULL,
  ObjectReaderTypeName TEXT,
  CoreObjectReader_oid GUID NOT NULL,
  PartnerIdentification INTEGER,
  UseDifferentIdentificationForSystemPartner BIT,
  SystemPartnerIdentification INTEGER
);

CREATE TABLE EntityContainerizer (
  Oid GUID NOT NULL PRIMARY KEY,
  Repository_oid GUID NOT NULL,
  ContainerizerTypeName TEXT NOT NULL,
  Scope INTEGER NOT NULL,
  Name TEXT NOT NULL,
  CoreObjectWriter_oid GUID,
  FNameGenFilenameGeneration INTEGER,
  FNameGenFilenameMask VARCHAR(256),
  FNameGenUseBadCharReplacing BIT,
  FNameGenBadCharReplacingMethod INTEGER,
  SNameGenSubjectGeneration INTEGER,
  SNameGenSubjectMask VARCHAR(256)
);

CREATE TABLE EntityType (
  Oid GUID NOT NULL PRIMARY KEY,
  Repository_oid GUID NOT NULL,
  Name TEXT NOT NULL,
  EntityTypeName TEXT NOT NULL,
  DefaultContainerizer_oid GUID,
  DefaultObjectWriter_oid GUID,
  DefaultObjectReader_oid GUID,
  DocumentSubType TEXT,
  CONSTRAINT UNIQUE_EntityType_Types UNIQUE (Repository_oid, EntityTypeName, DocumentSubType)
);

CREATE TABLE FileEventListener (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreEventListener_oid GUID,
  WatchMask TEXT NOT NULL
);

CREATE TABLE FilenameGenerator (
  Oid GUID NOT NULL PRIMARY KEY,
  FilenameGeneration INTEGER,
  FilenameMask VARCHAR(256),
  UseBadCharReplacing BIT,
  BadCharReplacingMethod INTEGER
);

CREATE TABLE FileTypeRecognizer (
  Oid GUID NOT NULL PRIMARY KEY,
  TypeRepository_oid GUID NOT NULL,
  Name TEXT NOT NULL,
  Active BIT NOT NULL,
  RecognizerTypeName TEXT,
  Direction INTEGER NOT NULL,
  FileMask TEXT,
  MatchString VARCHAR(100),
  CharacterEncoding TEXT
);

CREATE TABLE FixedLengthReaderConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectReader_oid GUID,
  RecordTagLength INTEGER,
  RecordTagPosition INTEGER,
  SearchPartial BIT
);

CREATE TABLE FixedLengthWriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID NOT NULL
);

CREATE TABLE FtpReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  InputPath VARCHAR(256) NOT NULL,
  InputFileMask TEXT,
  Host TEXT NOT NULL,
  Port INTEGER NOT NULL,
  Username TEXT,
  Password TEXT,
  DeleteAcceptedFiles BIT
);

CREATE TABLE FtpSendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  OutputPath VARCHAR(256) NOT NULL,
  FileNameHandling INTEGER,
  FileExistsHandling INTEGER,
  Host TEXT NOT NULL,
  Port INTEGER NOT NULL,
  Username TEXT,
  Password TEXT,
  UseTemporaryTransportFileName BIT,
  TemporaryTransportFileName TEXT
);

CREATE TABLE HarddiskReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  InputPath VARCHAR(256) NOT NULL,
  DeleteAcceptedFiles BIT,
  FileHandling INTEGER,
  MoveToPath TEXT,
  InputFileMask TEXT
);

CREATE TABLE HarddiskSendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  OutputPath VARCHAR(256) NOT NULL,
  FileNameHandling INTEGER,
  FileExistsHandling INTEGER
);

CREATE TABLE HttpReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  URI TEXT,
  UseTLS BIT,
  CertificateFile TEXT,
  PositiveAnswerDocument TEXT,
  SendAnswerDocuments BIT,
  NegativeAnswerDocument TEXT,
  ProxyBehaviour INTEGER
);

CREATE TABLE HttpSendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  Authenticate BIT,
  AuthenticateUser TEXT,
  AuthenticatePassword TEXT,
  AuthenticateDomain TEXT,
  MimeType TEXT,
  HttpVersion VARCHAR(5),
  BaseURI TEXT
);

CREATE TABLE Interchange (
  Oid GUID NOT NULL PRIMARY KEY,
  Attachment_oid GUID NOT NULL,
  EdiSender TEXT,
  EdiRecipient TEXT,
  EdiReference TEXT,
  Partner_oid GUID,
  OwnLocation_oid GUID,
  RawContent VARCHAR(4096),
  State INTEGER,
  TaskState INTEGER,
  SequenceNumber INTEGER,
  StartOffset INTEGER,
  LevelTaskState INTEGER
);

CREATE TABLE ixneVioUser (
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT NOT NULL,
  Password TEXT,
  Node_oid GUID NOT NULL,
  ViewMode INTEGER,
  NotificationAddress VARCHAR(254)
);

CREATE TABLE JobDef (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  Owner_oid GUID NOT NULL,
  Name TEXT,
  Flags INTEGER,
  Description TEXT,
  JobBytes IMAGE,
  VersionString TEXT,
  LastModified DATETIME,
  LastModifiedBy_oid GUID,
  IsPublic BIT
);

CREATE TABLE Location (
  Oid GUID NOT NULL PRIMARY KEY,
  Partner_oid GUID NOT NULL,
  Type INTEGER NOT NULL,
  BackendReference_oid GUID,
  GLN TEXT,
  Name TEXT,
  Name2 TEXT,
  Street TEXT,
  Street2 TEXT,
  ZipCode VARCHAR(12),
  City TEXT,
  Country TEXT,
  Notes VARCHAR(2048),
  Node_oid GUID,
  PartnerType INTEGER
);

CREATE TABLE LocationLookup (
  Oid GUID NOT NULL PRIMARY KEY,
  Location_oid GUID NOT NULL,
  TableType_oid GUID NOT NULL,
  Table_oid GUID,
  Enabled BIT,
  ValueRequired BIT,
  AddNewKeys BIT
);

CREATE TABLE LookupTable (
  LookupTableType_oid GUID NOT NULL,
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT,
  _Public BIT,
  AutoAddKeys BIT
);

CREATE TABLE LookupTableEntry (
  LookupTable_oid GUID NOT NULL,
  Oid GUID NOT NULL PRIMARY KEY,
  _Key TEXT,
  Description VARCHAR(128),
  ValueEntry_oid GUID,
  LastRequested DATETIME
);

CREATE TABLE LookupTableType (
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT,
  Node_oid GUID NOT NULL,
  ValueProvider_oid GUID NOT NULL,
  AutoAddNewTables BIT,
  AutoAddKeysDefault BIT
);

CREATE TABLE LookupTableValueProvider (
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT,
  BackendLookupProviderTypeName TEXT,
  Node_oid GUID NOT NULL,
  BackendLookupProviderReference TEXT
);

CREATE TABLE LookupTableValueProviderEntry (
  Oid GUID NOT NULL PRIMARY KEY,
  ValueProvider_oid GUID NOT NULL,
  Val TEXT,
  Description VARCHAR(128)
);

CREATE TABLE MapDef (
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT,
  Description VARCHAR(256),
  VersionString TEXT,
  Node_oid GUID NOT NULL,
  Owner_oid GUID NOT NULL,
  MapBytes IMAGE,
  LastModified DATETIME,
  LastModifiedBy_oid GUID,
  SourceTypeName TEXT,
  TargetTypeName TEXT,
  IsPublic BIT
);

CREATE TABLE Message (
  Oid GUID NOT NULL PRIMARY KEY,
  _Key TEXT,
  Subject VARCHAR(256),
  RefExternal VARCHAR(128),
  ComAddressType INTEGER,
  ComRef VARCHAR(128),
  ComSender VARCHAR(128),
  ComReceiver VARCHAR(128),
  Analyzed BIT,
  EntryDate DATETIME,
  EntryPath TEXT,
  DelegatedJob_oid GUID,
  MessageBox_oid GUID NOT NULL,
  Size INTEGER,
  OwnLocation_oid GUID,
  Partner_oid GUID,
  Direction INTEGER NOT NULL,
  ComNotificationReceiver VARCHAR(128),
  ComMd5HashBase64 TEXT,
  ComSha1HashBase64 TEXT,
  NotificationRequested BIT,
  IsNotificationMessage BIT,
  State INTEGER,
  TaskState INTEGER,
  LevelTaskState INTEGER
);

CREATE TABLE MessageBox (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  Name TEXT,
  BoxType INTEGER,
  FilterMaxState INTEGER,
  FilterMinTaskState INTEGER,
  FilterNewerThanMinutes INTEGER
);

CREATE TABLE Node (
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT NOT NULL,
  ParentNode_oid GUID,
  DefaultSystemPartner_oid GUID,
  DefaultTemplatePartner_oid GUID,
  Level INTEGER DEFAULT -1
);

CREATE TABLE ObjectReference (
  Oid GUID NOT NULL PRIMARY KEY,
  TypeName TEXT,
  RefOid GUID
);

CREATE TABLE Partner (
  Oid GUID NOT NULL PRIMARY KEY,
  Name TEXT NOT NULL,
  TNr TEXT,
  Memo VARCHAR(2048),
  Type INTEGER NOT NULL,
  LastSentInterchangeReference INTEGER,
  LastSentDocumentReference INTEGER,
  LastReceivedInterchangeReference INTEGER,
  LastReceivedDocumentReference INTEGER,
  Channel_oid GUID,
  Preislinien_oid GUID,
  PartnerLanguage_oid GUID,
  Containerizer_oid GUID,
  MainLocation_oid GUID,
  Node_oid GUID NOT NULL,
  Template_oid GUID
);

CREATE TABLE PartnerLanguage (
  Oid GUID NOT NULL PRIMARY KEY,
  Sprache TEXT NOT NULL,
  Node_oid GUID NOT NULL
);

CREATE TABLE Pop3ReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  Username TEXT NOT NULL,
  Password TEXT,
  Host TEXT NOT NULL,
  Port INTEGER NOT NULL,
  Authentification INTEGER NOT NULL,
  DeleteReceivedMessages BIT,
  SslHandling INTEGER,
  SslClientCertPfxFile TEXT,
  SslClientCertPfxPassword TEXT
);

CREATE TABLE Pop3SendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  NotificationHash INTEGER,
  UseSenderAddressAsFrom BIT,
  MailFrom TEXT,
  SendSingleAttachmentsAsBody BIT,
  RequestNotification INTEGER,
  SslHandling INTEGER,
  SslServerCertPfxFile TEXT,
  SslServerCertPfxPassword TEXT
);

CREATE TABLE PortAccessRule (
  Oid GUID NOT NULL PRIMARY KEY,
  PortEventListener_oid GUID NOT NULL,
  IsException BIT,
  Host TEXT,
  Netmask TEXT
);

CREATE TABLE PortEventListener (
  Oid GUID NOT NULL PRIMARY KEY,
  Port INTEGER NOT NULL,
  CoreEventListener_oid GUID,
  BindInterfaceIP TEXT
);

CREATE TABLE Preislinien (
  Oid GUID NOT NULL PRIMARY KEY,
  ParentPreislinie_oid GUID,
  Bezeichnung TEXT NOT NULL,
  Node_oid GUID NOT NULL,
  PurchasePriceCurrency VARCHAR(3),
  RetailPriceCurrency VARCHAR(3),
  Level INTEGER DEFAULT -1
);

CREATE TABLE ProcessInstance (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  NumOpenEntities INTEGER,
  State INTEGER,
  StartDate DATETIME,
  LastTouched DATETIME,
  Name TEXT,
  RuntimeSession_oid GUID NOT NULL,
  EndDate DATETIME,
  ProcessLog TEXT
);

CREATE TABLE Reports (
  Oid GUID NOT NULL PRIMARY KEY,
  ReportData IMAGE,
  Node_oid GUID NOT NULL,
  EntryDate DATETIME,
  Name TEXT,
  SourceType TEXT,
  Output TEXT,
  LastChangeDate DATETIME
);

CREATE TABLE RuntimeSession (
  Oid GUID NOT NULL PRIMARY KEY,
  StartDate DATETIME,
  EndDate DATETIME,
  State INTEGER,
  User_oid GUID NOT NULL,
  Node_oid GUID NOT NULL
);

CREATE TABLE SapIDocReaderConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectReader_oid GUID
);

CREATE TABLE SapIDocWriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID NOT NULL
);

CREATE TABLE ScheduleEvent (
  Oid GUID NOT NULL PRIMARY KEY,
  NextTime DATETIME,
  CoreEventListener_oid GUID
);

CREATE TABLE ScheduleTime (
  Oid GUID NOT NULL PRIMARY KEY,
  ScheduleEvent_oid GUID NOT NULL,
  IsException BIT,
  Month INTEGER,
  DayOfMonth INTEGER,
  DayOfWeek INTEGER,
  Hour INTEGER,
  Minute INTEGER
);

CREATE TABLE SdfReaderConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectReader_oid GUID,
  Seperator INTEGER,
  RecordTagPosition INTEGER,
  ExtendedParser BIT,
  OpenBrackets TEXT,
  CloseBrackets TEXT,
  EscapeChars TEXT,
  AdditionalSeperators TEXT
);

CREATE TABLE SdfWriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID NOT NULL,
  Seperator INTEGER
);

CREATE TABLE ShoeTransactionResponseChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  ImmediateCommit BIT
);

CREATE TABLE ShoeTransactionSendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  Url VARCHAR(128) NOT NULL,
  AuthUserName TEXT NOT NULL,
  AuthPassword TEXT NOT NULL,
  TransactionType TEXT,
  TimeoutSeconds INTEGER
);

CREATE TABLE SmtpReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  RecipientValidation INTEGER,
  DomainList VARCHAR(2048),
  Authentification INTEGER,
  ProxyBehaviour INTEGER,
  SslHandling INTEGER,
  SslServerCertPfxFile TEXT,
  SslServerCertPfxPassword TEXT
);

CREATE TABLE SmtpSendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  Username TEXT,
  Password TEXT,
  Host TEXT NOT NULL,
  Port INTEGER NOT NULL,
  Authentification INTEGER NOT NULL,
  MailFrom TEXT,
  SendSingleAttachmentsAsBody BIT,
  RequestNotification INTEGER,
  NotificationHash INTEGER,
  UseSenderAddressAsFrom BIT,
  SslHandling INTEGER,
  SslClientCertPfxFile TEXT,
  SslClientCertPfxPassword TEXT
);

CREATE TABLE SPEDIDWriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID NOT NULL,
  UseCRLFDelimiter BIT
);

CREATE TABLE SubjectGenerator (
  Oid GUID NOT NULL PRIMARY KEY,
  SubjectGeneration INTEGER,
  SubjectMask VARCHAR(256)
);

CREATE TABLE Task (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  ResponsibleUser_oid GUID,
  TaskMessage INTEGER,
  ProcessInstance_oid GUID,
  ResolvObjectReference_oid GUID,
  Done BIT,
  CreationDate DATETIME,
  DoneDate DATETIME,
  Info TEXT,
  NotificationSent BIT
);

CREATE TABLE TypeRepository (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  Name TEXT NOT NULL DEFAULT 'Repository',
  IsPublic BIT
);

CREATE TABLE TypeSet (
  Oid GUID NOT NULL PRIMARY KEY,
  Partner_oid GUID NOT NULL,
  Direction INTEGER,
  Type_oid GUID,
  TargetType_oid GUID,
  CoreChannel_oid GUID,
  EntityContainerizer_oid GUID,
  Mapping_oid GUID
);

CREATE TABLE VariableDefinition (
  Oid GUID NOT NULL PRIMARY KEY,
  Node_oid GUID NOT NULL,
  Name TEXT NOT NULL,
  Type INTEGER NOT NULL,
  Description VARCHAR(256),
  DefaultValue VARCHAR(256),
  IsSystemLocationBindable BIT,
  IsTradingPartnerLocationBindable BIT,
  LookupTableValueProvider_oid GUID
);

CREATE TABLE VariableInstance (
  Oid GUID NOT NULL PRIMARY KEY,
  VariableDefinition_oid GUID NOT NULL,
  Value VARCHAR(256),
  Location_oid GUID
);

CREATE TABLE X400ReceiveChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  Country VARCHAR(10) NOT NULL,
  ADMD VARCHAR(64) NOT NULL,
  Organisation VARCHAR(64) NOT NULL,
  Surname VARCHAR(64),
  GivenName VARCHAR(64),
  Password VARCHAR(64),
  OrganisationalUnit1 VARCHAR(64),
  AdditionalX400Identifiers VARCHAR(256),
  CharSet VARCHAR(3),
  FetchMask VARCHAR(64),
  DeleteTemporaryDirectory BIT
);

CREATE TABLE X400SendChannel (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreChannel_oid GUID,
  Country VARCHAR(10) NOT NULL,
  ADMD VARCHAR(64) NOT NULL,
  Organisation VARCHAR(64) NOT NULL,
  Surname VARCHAR(64),
  GivenName VARCHAR(64),
  Password VARCHAR(64),
  OrganisationalUnit1 VARCHAR(64),
  AdditionalX400Identifiers VARCHAR(256),
  CharSet VARCHAR(3),
  DeleteTemporaryDirectory BIT
);

CREATE TABLE XmlReaderConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectReader_oid GUID
);

CREATE TABLE XmlReaderExConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectReader_oid GUID,
  UseOfAdditionalXmlRootTag BIT
);

CREATE TABLE XmlWriterConfig (
  Oid GUID NOT NULL PRIMARY KEY,
  CoreObjectWriter_oid GUID NOT NULL,
  XMLBehaviour INTEGER,
  ContainerizationRootPath TEXT,
  SupressXmlStandAlone BIT,
  WriteEmptyTag BIT
);

CREATE TABLE EntityAnalyzer_EntityType (
  EntityAnalyzer_oid GUID NOT NULL,
  EntityType_oid GUID NOT NULL,
  CONSTRAINT PK_EntityAnalyzer_EntityType PRIMARY KEY (EntityAnalyzer_oid, EntityType_oid)
);

CREATE TABLE ProcessInstance_Message (
  Message_oid GUID NOT NULL,
  ProcessInstance_oid GUID NOT NULL,
  CONSTRAINT PK_ProcessInstance_Message PRIMARY KEY (Message_oid, ProcessInstance_oid)
);

CREATE TABLE Task_ObjectReference (
  Task_oid GUID NOT NULL,
  ObjectReference_oid GUID NOT NULL,
  CONSTRAINT PK_Task_ObjectReference PRIMARY KEY (Task_oid, ObjectReference_oid)
);

CREATE TABLE TypeSet_AddressBase (
  TypeSet_oid GUID NOT NULL,
  AddressBase_oid GUID NOT NULL,
  CONSTRAINT PK_TypeSet_AddressBase PRIMARY KEY (TypeSet_oid, AddressBase_oid)
);
