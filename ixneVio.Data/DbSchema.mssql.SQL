-- ixneVio database schema (SQL Server), run by Quavito.Eva.Patch.Updater: one table per [Table]
-- class of ixneVio.Data and one per mapping table.

CREATE TABLE AccessRight (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_AccessRight PRIMARY KEY,
  CanCreateUsers bit NULL,
  CanCreateNodes bit NULL,
  CanEditJobs bit NULL,
  CanCreateJobs bit NULL,
  CanChangeSelf bit NULL,
  CanCreateChannels bit NULL,
  CanCreateTradingPartners bit NULL,
  CanCreateSystemPartners bit NULL,
  CanCreateMaps bit NULL,
  CanEditMaps bit NULL,
  CanCreateRepository bit NULL,
  CanCreateMessageBox bit NULL,
  CanDeleteMaps bit NULL,
  CanDeleteJobs bit NULL,
  CanDeleteNodes bit NULL,
  CanDeleteRepository bit NULL,
  CanDeleteMessageBox bit NULL,
  CanDeleteChannel bit NULL,
  CanDeletePartner bit NULL,
  Node_oid uniqueidentifier NOT NULL,
  User_oid uniqueidentifier NOT NULL,
  CONSTRAINT UNIQUE_AccessRight_UniqueNode UNIQUE (User_oid, Node_oid)
);

CREATE TABLE AddressBase (
  IsDefault bit NULL,
  CompressionMode smallint NULL,
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_AddressBase PRIMARY KEY,
  Name nvarchar(max) NULL,
  AddressType smallint NULL,
  Uri nvarchar(254) NULL,
  Options nvarchar(max) NULL,
  Partner_oid uniqueidentifier NOT NULL,
  Node_oid uniqueidentifier NOT NULL
);

CREATE TABLE AnsiX12ReaderConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_AnsiX12ReaderConfig PRIMARY KEY,
  CoreObjectReader_oid uniqueidentifier NULL
);

CREATE TABLE AnsiX12WriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_AnsiX12WriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NOT NULL
);

CREATE TABLE Article (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Article PRIMARY KEY,
  SupplierGLN nvarchar(14) NULL,
  ManufacturerGLN nvarchar(14) NULL,
  BuyerGLN nvarchar(14) NULL,
  ArticleNumber nvarchar(40) NULL,
  Node_oid uniqueidentifier NOT NULL,
  Location_oid uniqueidentifier NOT NULL,
  LastReceiveDate datetime NULL,
  LastChange datetime NULL
);

CREATE TABLE ArticleAttribute (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticleAttribute PRIMARY KEY,
  Location_oid uniqueidentifier NOT NULL,
  Type smallint NOT NULL,
  Id nvarchar(max) NOT NULL,
  Text nvarchar(max) NULL
);

CREATE TABLE ArticleDetail (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticleDetail PRIMARY KEY,
  Article_oid uniqueidentifier NOT NULL,
  FashionTheme nvarchar(40) NULL,
  Color nvarchar(40) NULL,
  Size nvarchar(max) NULL,
  Size2 nvarchar(40) NULL,
  ProductGroup nvarchar(40) NULL,
  ArticleDescription nvarchar(max) NULL,
  ArticleNumber nvarchar(40) NULL,
  BrandName nvarchar(40) NULL,
  SubBrandName nvarchar(40) NULL,
  CustomsItemNumber nvarchar(20) NULL,
  OriginCountry nvarchar(3) NULL,
  Season nvarchar(40) NULL,
  ArticleClass nvarchar(3) NULL,
  MinimumOrderQuantity int NULL,
  PackagingQuantity int NULL,
  EffectivePurchasePrice decimal(10, 3) NULL,
  ListPurchasePrice decimal(10, 3) NULL,
  PurchasePriceCurrency nvarchar(3) NULL,
  SuggestedRetailPrice decimal(10, 3) NULL,
  RetailPriceCurrency nvarchar(3) NULL,
  ValidFrom datetime NULL,
  ValidTo datetime NULL,
  CreationTime datetime NULL,
  ModificationTime datetime NULL,
  LastTouched datetime NULL,
  BackendReference nvarchar(40) NULL,
  BackendAccepted bit NULL,
  BackendAcceptedTime datetime NULL,
  Ean nvarchar(20) NULL,
  DTBProductGroup int NULL,
  BTEProductGroup int NULL,
  PosAction smallint NULL,
  Node_oid uniqueidentifier NOT NULL,
  ColorAttribute_oid uniqueidentifier NULL,
  SizeAttribute_oid uniqueidentifier NULL,
  ProductGroupAttribute_oid uniqueidentifier NULL,
  StandardProductGroup nvarchar(max) NULL,
  StandardColor nvarchar(max) NULL,
  StandardSize nvarchar(max) NULL,
  AdditionalScanCode nvarchar(25) NULL,
  ExtensionField1 nvarchar(max) NULL,
  ExtensionField2 nvarchar(max) NULL
);

CREATE TABLE ArticleDetailArticleText (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticleDetailArticleText PRIMARY KEY,
  ArticleDetail_oid uniqueidentifier NOT NULL,
  PartnerLanguage_oid uniqueidentifier NOT NULL,
  ProductGroup nvarchar(max) NULL,
  ColorDescription nvarchar(max) NULL,
  ArticleText nvarchar(max) NULL,
  ArticleShortText nvarchar(max) NULL
);

CREATE TABLE ArticleDetailCustomItems (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticleDetailCustomItems PRIMARY KEY,
  ArticleDetail_oid uniqueidentifier NOT NULL,
  ItemKey nvarchar(max) NULL,
  ItemValue nvarchar(max) NULL
);

CREATE TABLE ArticleDetailPreislinien (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticleDetailPreislinien PRIMARY KEY,
  ArticleDetail_oid uniqueidentifier NOT NULL,
  Preislinien_oid uniqueidentifier NOT NULL,
  EffectivePurchasePrice decimal(10, 3) NULL,
  ListPurchasePrice decimal(10, 3) NULL,
  ListPriceCurrency nvarchar(3) NULL,
  PurchasePriceCurrency nvarchar(3) NULL,
  SuggestedRetailPrice decimal(10, 3) NULL,
  ModificationTime datetime NULL,
  CreateTime datetime NULL,
  RetailPriceCurrency nvarchar(3) NULL
);

CREATE TABLE ArticleEAN (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticleEAN PRIMARY KEY,
  ArticleDetail_oid uniqueidentifier NOT NULL,
  EAN nvarchar(max) NULL,
  LastChangeDate datetime NULL
);

CREATE TABLE ArticlePool (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticlePool PRIMARY KEY,
  Location_oid uniqueidentifier NOT NULL,
  Article_oid uniqueidentifier NOT NULL,
  Node_oid uniqueidentifier NOT NULL,
  EntryDate datetime NULL,
  LastChangeDate datetime NULL,
  LastSendDate datetime NULL,
  Deactivated bit NULL
);

CREATE TABLE ArticleSubscription (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ArticleSubscription PRIMARY KEY,
  FieldName nvarchar(max) NULL,
  Value nvarchar(max) NULL,
  Node_oid uniqueidentifier NOT NULL,
  Location_oid uniqueidentifier NOT NULL
);

CREATE TABLE AS2ReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_AS2ReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  AS2LogPath nvarchar(max) NULL,
  SignerCertCsrFile nvarchar(max) NULL,
  OwnCertPfxFile nvarchar(max) NULL,
  OwnCertPassword nvarchar(max) NULL,
  OwnCertSubject nvarchar(max) NULL,
  UseSsl bit NULL,
  SslServerCertPfxFile nvarchar(max) NULL,
  SslServerCertPassword nvarchar(max) NULL
);

CREATE TABLE AS2SendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_AS2SendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  Url nvarchar(254) NOT NULL,
  AS2Sender nvarchar(max) NULL,
  ContentType nvarchar(max) NULL,
  UseSenderAddressAsFrom bit NULL,
  AS2LogPath nvarchar(max) NULL,
  RequestMDNTo nvarchar(max) NULL,
  SendFromAnToHeaders bit NULL,
  AsynchronousReceiptTo nvarchar(max) NULL,
  UseInternalZLibCompression bit NULL,
  RequestSignedMdn bit NULL,
  SigningCertPfxFile nvarchar(max) NULL,
  SigningCertPassword nvarchar(max) NULL,
  SslClientCertPfxFile nvarchar(max) NULL,
  SslClientCertPassword nvarchar(max) NULL,
  RecipientCertCerFile nvarchar(max) NULL,
  SignMessage bit NULL,
  CryptMessageAlgorithm nvarchar(max) NULL,
  AcceptServerCertCerFile nvarchar(max) NULL,
  SigningCertSubject nvarchar(max) NULL,
  SslClientCertSubject nvarchar(max) NULL,
  Timeout int NULL
);

CREATE TABLE AssemblySchemaVersion (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_AssemblySchemaVersion PRIMARY KEY,
  AssemblyName nvarchar(max) NOT NULL,
  Version nvarchar(max) NULL,
  LastUpgrade datetime NULL
);

CREATE TABLE Attachment (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Attachment PRIMARY KEY,
  Message_oid uniqueidentifier NOT NULL,
  Filename nvarchar(254) NULL,
  EdiFileType smallint NULL,
  EntityAnalyzer_oid uniqueidentifier NULL,
  Size int NULL,
  State smallint NULL,
  TaskState smallint NULL,
  SequenceNumber int NULL,
  LevelTaskState smallint NULL
);

CREATE TABLE ChannelProxyEventListener (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ChannelProxyEventListener PRIMARY KEY,
  CoreEventListener_oid uniqueidentifier NULL,
  ChannelTypeName nvarchar(max) NULL,
  ListenUri nvarchar(max) NULL,
  UseListenUri bit NULL
);

CREATE TABLE CoreChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_CoreChannel PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  ChannelTypeName nvarchar(max) NOT NULL,
  MessageBox_oid uniqueidentifier NOT NULL,
  ChannelDirection smallint NOT NULL,
  Name nvarchar(max) NOT NULL,
  MessageDirection smallint NOT NULL,
  SenderValidation smallint NULL,
  RecipientValidation smallint NULL,
  DefaultSender_oid uniqueidentifier NULL,
  DefaultRecipient_oid uniqueidentifier NULL,
  AutoUncompress smallint NULL,
  dbPublic bit NULL
);

CREATE TABLE CoreEventListener (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_CoreEventListener PRIMARY KEY,
  Name nvarchar(120) NOT NULL,
  Active bit NULL,
  JobDef_oid uniqueidentifier NOT NULL,
  Node_oid uniqueidentifier NOT NULL,
  ListenerTypeName nvarchar(max) NOT NULL,
  LastTimeTriggered datetime NULL,
  User_oid uniqueidentifier NOT NULL,
  LastChanged datetime NULL,
  LastChangeSessionId uniqueidentifier NULL
);

CREATE TABLE CoreObjectReader (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_CoreObjectReader PRIMARY KEY,
  Repository_oid uniqueidentifier NOT NULL,
  CharacterEncoding nvarchar(max) NULL,
  Name nvarchar(max) NULL,
  ReaderConfigTypeName nvarchar(max) NOT NULL
);

CREATE TABLE CoreObjectWriter (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_CoreObjectWriter PRIMARY KEY,
  Repository_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NULL,
  WriterConfigTypeName nvarchar(max) NOT NULL,
  CharacterEncoding nvarchar(max) NULL
);

CREATE TABLE CounterDef (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_CounterDef PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NOT NULL,
  _Public bit NULL,
  FirstValue bigint NOT NULL,
  Max bigint NOT NULL,
  Increment int NOT NULL,
  OverflowHandling smallint NULL
);

CREATE TABLE CounterValue (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_CounterValue PRIMARY KEY,
  CounterDef_oid uniqueidentifier NOT NULL,
  RefName nvarchar(max) NOT NULL,
  CurrentValue bigint NOT NULL
);

CREATE TABLE DocMatch (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_DocMatch PRIMARY KEY,
  Partner_oid uniqueidentifier NOT NULL,
  DocType nvarchar(max) NULL,
  DocSubType nvarchar(max) NULL,
  StandardMain nvarchar(max) NULL,
  StandardSub nvarchar(max) NULL,
  StandardVersion nvarchar(max) NULL,
  PartnerMatchString nvarchar(max) NULL,
  StandardMapping_oid uniqueidentifier NULL,
  SpecialMapping_oid uniqueidentifier NULL
);

CREATE TABLE Document (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Document PRIMARY KEY,
  Interchange_oid uniqueidentifier NOT NULL,
  Message_oid uniqueidentifier NOT NULL,
  DocType nvarchar(max) NULL,
  DocSubType nvarchar(max) NULL,
  StandardMain nvarchar(max) NULL,
  StandardSub nvarchar(max) NULL,
  StandardVersion nvarchar(max) NULL,
  CommunicationId nvarchar(max) NULL,
  DocNumber nvarchar(max) NULL,
  DocDate nvarchar(max) NULL,
  State smallint NULL,
  EntityType_oid uniqueidentifier NULL,
  OriginDocument_oid uniqueidentifier NULL,
  TaskState smallint NULL,
  SequenceNumber int NULL,
  StartOffset int NULL,
  LevelTaskState smallint NULL,
  SystemLocation_oid uniqueidentifier NULL,
  PartnerLocation_oid uniqueidentifier NULL
);

CREATE TABLE ediBoxInhouseReaderConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ediBoxInhouseReaderConfig PRIMARY KEY,
  CoreObjectReader_oid uniqueidentifier NULL
);

CREATE TABLE ediBoxInhouseWriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ediBoxInhouseWriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NOT NULL
);

CREATE TABLE ediBOXReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ediBOXReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  SlotType smallint NULL,
  SlotName nvarchar(max) NULL
);

CREATE TABLE ediBOXSendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ediBOXSendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  SlotType smallint NULL,
  SlotName nvarchar(max) NULL
);

CREATE TABLE EdifactReaderConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_EdifactReaderConfig PRIMARY KEY,
  IgnoreUnknownUnUsSegments bit NULL,
  CoreObjectReader_oid uniqueidentifier NULL
);

CREATE TABLE EdifactWriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_EdifactWriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NULL,
  WriteLinebreak bit NULL,
  ContainerizationSuppressUNA bit NULL
);

CREATE TABLE EntityAnalyzer (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_EntityAnalyzer PRIMARY KEY,
  Name nvarchar(max) NOT NULL,
  AnalyzerTypeName nvarchar(max) NOT NULL,
  Repository_oid uniqueidentifier NOT NULL,
  Recognizer_oid uniqueidentifier NOT NULL,
  ObjectReaderTypeName nvarchar(max) NULL,
  CoreObjectReader_oid uniqueidentifier NOT NULL,
  PartnerIdentification smallint NULL,
  UseDifferentIdentificationForSystemPartner bit NULL,
  SystemPartnerIdentification smallint NULL
);

CREATE TABLE EntityContainerizer (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_EntityContainerizer PRIMARY KEY,
  Repository_oid uniqueidentifier NOT NULL,
  ContainerizerTypeName nvarchar(max) NOT NULL,
  Scope smallint NOT NULL,
  Name nvarchar(max) NOT NULL,
  CoreObjectWriter_oid uniqueidentifier NULL,
  FNameGenFilenameGeneration smallint NULL,
  FNameGenFilenameMask nvarchar(256) NULL,
  FNameGenUseBadCharReplacing bit NULL,
  FNameGenBadCharReplacingMethod smallint NULL,
  SNameGenSubjectGeneration smallint NULL,
  SNameGenSubjectMask nvarchar(256) NULL
);

CREATE TABLE EntityType (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_EntityType PRIMARY KEY,
  Repository_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NOT NULL,
  EntityTypeName nvarchar(255) NOT NULL,
  DefaultContainerizer_oid uniqueidentifier NULL,
  DefaultObjectWriter_oid uniqueidentifier NULL,
  DefaultObjectReader_oid uniqueidentifier NULL,
  DocumentSubType nvarchar(255) NULL,
  CONSTRAINT UNIQUE_EntityType_Types UNIQUE (Repository_oid, EntityTypeName, DocumentSubType)
);

CREATE TABLE FileEventListener (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_FileEventListener PRIMARY KEY,
  CoreEventListener_oid uniqueidentifier NULL,
  WatchMask nvarchar(max) NOT NULL
);

CREATE TABLE FilenameGenerator (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_FilenameGenerator PRIMARY KEY,
  FilenameGeneration smallint NULL,
  FilenameMask nvarchar(256) NULL,
  UseBadCharReplacing bit NULL,
  BadCharReplacingMethod smallint NULL
);

CREATE TABLE FileTypeRecognizer (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_FileTypeRecognizer PRIMARY KEY,
  TypeRepository_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NOT NULL,
  Active bit NOT NULL,
  RecognizerTypeName nvarchar(max) NULL,
  Direction smallint NOT NULL,
  FileMask nvarchar(max) NULL,
  MatchString nvarchar(100) NULL,
  CharacterEncoding nvarchar(max) NULL
);

CREATE TABLE FixedLengthReaderConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_FixedLengthReaderConfig PRIMARY KEY,
  CoreObjectReader_oid uniqueidentifier NULL,
  RecordTagLength int NULL,
  RecordTagPosition int NULL,
  SearchPartial bit NULL
);

CREATE TABLE FixedLengthWriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_FixedLengthWriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NOT NULL
);

CREATE TABLE FtpReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_FtpReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  InputPath nvarchar(256) NOT NULL,
  InputFileMask nvarchar(max) NULL,
  Host nvarchar(max) NOT NULL,
  Port int NOT NULL,
  Username nvarchar(max) NULL,
  Password nvarchar(max) NULL,
  DeleteAcceptedFiles bit NULL
);

CREATE TABLE FtpSendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_FtpSendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  OutputPath nvarchar(256) NOT NULL,
  FileNameHandling smallint NULL,
  FileExistsHandling smallint NULL,
  Host nvarchar(max) NOT NULL,
  Port int NOT NULL,
  Username nvarchar(max) NULL,
  Password nvarchar(max) NULL,
  UseTemporaryTransportFileName bit NULL,
  TemporaryTransportFileName nvarchar(max) NULL
);

CREATE TABLE HarddiskReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_HarddiskReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  InputPath nvarchar(256) NOT NULL,
  DeleteAcceptedFiles bit NULL,
  FileHandling smallint NULL,
  MoveToPath nvarchar(max) NULL,
  InputFileMask nvarchar(max) NULL
);

CREATE TABLE HarddiskSendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_HarddiskSendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  OutputPath nvarchar(256) NOT NULL,
  FileNameHandling smallint NULL,
  FileExistsHandling smallint NULL
);

CREATE TABLE HttpReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_HttpReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  URI nvarchar(max) NULL,
  UseTLS bit NULL,
  CertificateFile nvarchar(max) NULL,
  PositiveAnswerDocument nvarchar(max) NULL,
  SendAnswerDocuments bit NULL,
  NegativeAnswerDocument nvarchar(max) NULL,
  ProxyBehaviour smallint NULL
);

CREATE TABLE HttpSendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_HttpSendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  Authenticate bit NULL,
  AuthenticateUser nvarchar(max) NULL,
  AuthenticatePassword nvarchar(max) NULL,
  AuthenticateDomain nvarchar(max) NULL,
  MimeType nvarchar(max) NULL,
  HttpVersion nvarchar(5) NULL,
  BaseURI nvarchar(max) NULL
);

CREATE TABLE Interchange (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Interchange PRIMARY KEY,
  Attachment_oid uniqueidentifier NOT NULL,
  EdiSender nvarchar(max) NULL,
  EdiRecipient nvarchar(max) NULL,
  EdiReference nvarchar(max) NULL,
  Partner_oid uniqueidentifier NULL,
  OwnLocation_oid uniqueidentifier NULL,
  RawContent nvarchar(max) NULL,
  State smallint NULL,
  TaskState smallint NULL,
  SequenceNumber int NULL,
  StartOffset int NULL,
  LevelTaskState smallint NULL
);

CREATE TABLE ixneVioUser (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ixneVioUser PRIMARY KEY,
  Name nvarchar(max) NOT NULL,
  Password nvarchar(max) NULL,
  Node_oid uniqueidentifier NOT NULL,
  ViewMode smallint NULL,
  NotificationAddress nvarchar(254) NULL
);

CREATE TABLE JobDef (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_JobDef PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  Owner_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NULL,
  Flags smallint NULL,
  Description nvarchar(max) NULL,
  JobBytes varbinary(max) NULL,
  VersionString nvarchar(max) NULL,
  LastModified datetime NULL,
  LastModifiedBy_oid uniqueidentifier NULL,
  IsPublic bit NULL
);

CREATE TABLE Location (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Location PRIMARY KEY,
  Partner_oid uniqueidentifier NOT NULL,
  Type smallint NOT NULL,
  BackendReference_oid uniqueidentifier NULL,
  GLN nvarchar(max) NULL,
  Name nvarchar(max) NULL,
  Name2 nvarchar(max) NULL,
  Street nvarchar(max) NULL,
  Street2 nvarchar(max) NULL,
  ZipCode nvarchar(12) NULL,
  City nvarchar(max) NULL,
  Country nvarchar(max) NULL,
  Notes nvarchar(2048) NULL,
  Node_oid uniqueidentifier NULL,
  PartnerType smallint NULL
);

CREATE TABLE LocationLookup (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_LocationLookup PRIMARY KEY,
  Location_oid uniqueidentifier NOT NULL,
  TableType_oid uniqueidentifier NOT NULL,
  Table_oid uniqueidentifier NULL,
  Enabled bit NULL,
  ValueRequired bit NULL,
  AddNewKeys bit NULL
);

CREATE TABLE LookupTable (
  LookupTableType_oid uniqueidentifier NOT NULL,
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_LookupTable PRIMARY KEY,
  Name nvarchar(max) NULL,
  _Public bit NULL,
  AutoAddKeys bit NULL
);

CREATE TABLE LookupTableEntry (
  LookupTable_oid uniqueidentifier NOT NULL,
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_LookupTableEntry PRIMARY KEY,
  _Key nvarchar(max) NULL,
  Description nvarchar(128) NULL,
  ValueEntry_oid uniqueidentifier NULL,
  LastRequested datetime NULL
);

CREATE TABLE LookupTableType (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_LookupTableType PRIMARY KEY,
  Name nvarchar(max) NULL,
  Node_oid uniqueidentifier NOT NULL,
  ValueProvider_oid uniqueidentifier NOT NULL,
  AutoAddNewTables bit NULL,
  AutoAddKeysDefault bit NULL
);

CREATE TABLE LookupTableValueProvider (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_LookupTableValueProvider PRIMARY KEY,
  Name nvarchar(max) NULL,
  BackendLookupProviderTypeName nvarchar(max) NULL,
  Node_oid uniqueidentifier NOT NULL,
  BackendLookupProviderReference nvarchar(max) NULL
);

CREATE TABLE LookupTableValueProviderEntry (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_LookupTableValueProviderEntry PRIMARY KEY,
  ValueProvider_oid uniqueidentifier NOT NULL,
  Val nvarchar(max) NULL,
  Description nvarchar(128) NULL
);

CREATE TABLE MapDef (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_MapDef PRIMARY KEY,
  Name nvarchar(max) NULL,
  Description nvarchar(256) NULL,
  VersionString nvarchar(max) NULL,
  Node_oid uniqueidentifier NOT NULL,
  Owner_oid uniqueidentifier NOT NULL,
  MapBytes varbinary(max) NULL,
  LastModified datetime NULL,
  LastModifiedBy_oid uniqueidentifier NULL,
  SourceTypeName nvarchar(max) NULL,
  TargetTypeName nvarchar(max) NULL,
  IsPublic bit NULL
);

CREATE TABLE Message (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Message PRIMARY KEY,
  _Key nvarchar(max) NULL,
  Subject nvarchar(256) NULL,
  RefExternal nvarchar(128) NULL,
  ComAddressType smallint NULL,
  ComRef nvarchar(128) NULL,
  ComSender nvarchar(128) NULL,
  ComReceiver nvarchar(128) NULL,
  Analyzed bit NULL,
  EntryDate datetime NULL,
  EntryPath nvarchar(max) NULL,
  DelegatedJob_oid uniqueidentifier NULL,
  MessageBox_oid uniqueidentifier NOT NULL,
  Size int NULL,
  OwnLocation_oid uniqueidentifier NULL,
  Partner_oid uniqueidentifier NULL,
  Direction smallint NOT NULL,
  ComNotificationReceiver nvarchar(128) NULL,
  ComMd5HashBase64 nvarchar(max) NULL,
  ComSha1HashBase64 nvarchar(max) NULL,
  NotificationRequested bit NULL,
  IsNotificationMessage bit NULL,
  State smallint NULL,
  TaskState smallint NULL,
  LevelTaskState smallint NULL
);

CREATE TABLE MessageBox (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_MessageBox PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NULL,
  BoxType smallint NULL,
  FilterMaxState smallint NULL,
  FilterMinTaskState smallint NULL,
  FilterNewerThanMinutes int NULL
);

CREATE TABLE Node (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Node PRIMARY KEY,
  Name nvarchar(max) NOT NULL,
  ParentNode_oid uniqueidentifier NULL,
  DefaultSystemPartner_oid uniqueidentifier NULL,
  DefaultTemplatePartner_oid uniqueidentifier NULL,
  Level int NULL CONSTRAINT DF_Node_Level DEFAULT -1
);

CREATE TABLE ObjectReference (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ObjectReference PRIMARY KEY,
  TypeName nvarchar(max) NULL,
  RefOid uniqueidentifier NULL
);

CREATE TABLE Partner (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Partner PRIMARY KEY,
  Name nvarchar(max) NOT NULL,
  TNr nvarchar(max) NULL,
  Memo nvarchar(2048) NULL,
  Type smallint NOT NULL,
  LastSentInterchangeReference int NULL,
  LastSentDocumentReference int NULL,
  LastReceivedInterchangeReference int NULL,
  LastReceivedDocumentReference int NULL,
  Channel_oid uniqueidentifier NULL,
  Preislinien_oid uniqueidentifier NULL,
  PartnerLanguage_oid uniqueidentifier NULL,
  Containerizer_oid uniqueidentifier NULL,
  MainLocation_oid uniqueidentifier NULL,
  Node_oid uniqueidentifier NOT NULL,
  Template_oid uniqueidentifier NULL
);

CREATE TABLE PartnerLanguage (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_PartnerLanguage PRIMARY KEY,
  Sprache nvarchar(max) NOT NULL,
  Node_oid uniqueidentifier NOT NULL
);

CREATE TABLE Pop3ReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Pop3ReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  Username nvarchar(max) NOT NULL,
  Password nvarchar(max) NULL,
  Host nvarchar(max) NOT NULL,
  Port int NOT NULL,
  Authentification smallint NOT NULL,
  DeleteReceivedMessages bit NULL,
  SslHandling smallint NULL,
  SslClientCertPfxFile nvarchar(max) NULL,
  SslClientCertPfxPassword nvarchar(max) NULL
);

CREATE TABLE Pop3SendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Pop3SendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  NotificationHash smallint NULL,
  UseSenderAddressAsFrom bit NULL,
  MailFrom nvarchar(max) NULL,
  SendSingleAttachmentsAsBody bit NULL,
  RequestNotification smallint NULL,
  SslHandling smallint NULL,
  SslServerCertPfxFile nvarchar(max) NULL,
  SslServerCertPfxPassword nvarchar(max) NULL
);

CREATE TABLE PortAccessRule (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_PortAccessRule PRIMARY KEY,
  PortEventListener_oid uniqueidentifier NOT NULL,
  IsException bit NULL,
  Host nvarchar(max) NULL,
  Netmask nvarchar(max) NULL
);

CREATE TABLE PortEventListener (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_PortEventListener PRIMARY KEY,
  Port int NOT NULL,
  CoreEventListener_oid uniqueidentifier NULL,
  BindInterfaceIP nvarchar(max) NULL
);

CREATE TABLE Preislinien (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Preislinien PRIMARY KEY,
  ParentPreislinie_oid uniqueidentifier NULL,
  Bezeichnung nvarchar(max) NOT NULL,
  Node_oid uniqueidentifier NOT NULL,
  PurchasePriceCurrency nvarchar(3) NULL,
  RetailPriceCurrency nvarchar(3) NULL,
  Level int NULL CONSTRAINT DF_Preislinien_Level DEFAULT -1
);

CREATE TABLE ProcessInstance (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ProcessInstance PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  NumOpenEntities int NULL,
  State smallint NULL,
  StartDate datetime NULL,
  LastTouched datetime NULL,
  Name nvarchar(max) NULL,
  RuntimeSession_oid uniqueidentifier NOT NULL,
  EndDate datetime NULL,
  ProcessLog nvarchar(max) NULL
);

CREATE TABLE Reports (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Reports PRIMARY KEY,
  ReportData varbinary(max) NULL,
  Node_oid uniqueidentifier NOT NULL,
  EntryDate datetime NULL,
  Name nvarchar(max) NULL,
  SourceType nvarchar(max) NULL,
  Output nvarchar(max) NULL,
  LastChangeDate datetime NULL
);

CREATE TABLE RuntimeSession (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_RuntimeSession PRIMARY KEY,
  StartDate datetime NULL,
  EndDate datetime NULL,
  State smallint NULL,
  User_oid uniqueidentifier NOT NULL,
  Node_oid uniqueidentifier NOT NULL
);

CREATE TABLE SapIDocReaderConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SapIDocReaderConfig PRIMARY KEY,
  CoreObjectReader_oid uniqueidentifier NULL
);

CREATE TABLE SapIDocWriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SapIDocWriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NOT NULL
);

CREATE TABLE ScheduleEvent (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ScheduleEvent PRIMARY KEY,
  NextTime datetime NULL,
  CoreEventListener_oid uniqueidentifier NULL
);

CREATE TABLE ScheduleTime (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ScheduleTime PRIMARY KEY,
  ScheduleEvent_oid uniqueidentifier NOT NULL,
  IsException bit NULL,
  Month smallint NULL,
  DayOfMonth int NULL,
  DayOfWeek smallint NULL,
  Hour int NULL,
  Minute int NULL
);

CREATE TABLE SdfReaderConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SdfReaderConfig PRIMARY KEY,
  CoreObjectReader_oid uniqueidentifier NULL,
  Seperator smallint NULL,
  RecordTagPosition int NULL,
  ExtendedParser bit NULL,
  OpenBrackets nvarchar(max) NULL,
  CloseBrackets nvarchar(max) NULL,
  EscapeChars nvarchar(max) NULL,
  AdditionalSeperators nvarchar(max) NULL
);

CREATE TABLE SdfWriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SdfWriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NOT NULL,
  Seperator smallint NULL
);

CREATE TABLE ShoeTransactionResponseChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ShoeTransactionResponseChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  ImmediateCommit bit NULL
);

CREATE TABLE ShoeTransactionSendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_ShoeTransactionSendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  Url nvarchar(128) NOT NULL,
  AuthUserName nvarchar(max) NOT NULL,
  AuthPassword nvarchar(max) NOT NULL,
  TransactionType nvarchar(max) NULL,
  TimeoutSeconds int NULL
);

CREATE TABLE SmtpReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SmtpReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  RecipientValidation smallint NULL,
  DomainList nvarchar(2048) NULL,
  Authentification smallint NULL,
  ProxyBehaviour smallint NULL,
  SslHandling smallint NULL,
  SslServerCertPfxFile nvarchar(max) NULL,
  SslServerCertPfxPassword nvarchar(max) NULL
);

CREATE TABLE SmtpSendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SmtpSendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  Username nvarchar(max) NULL,
  Password nvarchar(max) NULL,
  Host nvarchar(max) NOT NULL,
  Port int NOT NULL,
  Authentification smallint NOT NULL,
  MailFrom nvarchar(max) NULL,
  SendSingleAttachmentsAsBody bit NULL,
  RequestNotification smallint NULL,
  NotificationHash smallint NULL,
  UseSenderAddressAsFrom bit NULL,
  SslHandling smallint NULL,
  SslClientCertPfxFile nvarchar(max) NULL,
  SslClientCertPfxPassword nvarchar(max) NULL
);

CREATE TABLE SPEDIDWriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SPEDIDWriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NOT NULL,
  UseCRLFDelimiter bit NULL
);

CREATE TABLE SubjectGenerator (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_SubjectGenerator PRIMARY KEY,
  SubjectGeneration smallint NULL,
  SubjectMask nvarchar(256) NULL
);

CREATE TABLE Task (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_Task PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  ResponsibleUser_oid uniqueidentifier NULL,
  TaskMessage smallint NULL,
  ProcessInstance_oid uniqueidentifier NULL,
  ResolvObjectReference_oid uniqueidentifier NULL,
  Done bit NULL,
  CreationDate datetime NULL,
  DoneDate datetime NULL,
  Info nvarchar(max) NULL,
  NotificationSent bit NULL
);

CREATE TABLE TypeRepository (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_TypeRepository PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NOT NULL CONSTRAINT DF_TypeRepository_Name DEFAULT 'Repository',
  IsPublic bit NULL
);

CREATE TABLE TypeSet (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_TypeSet PRIMARY KEY,
  Partner_oid uniqueidentifier NOT NULL,
  Direction smallint NULL,
  Type_oid uniqueidentifier NULL,
  TargetType_oid uniqueidentifier NULL,
  CoreChannel_oid uniqueidentifier NULL,
  EntityContainerizer_oid uniqueidentifier NULL,
  Mapping_oid uniqueidentifier NULL
);

CREATE TABLE VariableDefinition (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_VariableDefinition PRIMARY KEY,
  Node_oid uniqueidentifier NOT NULL,
  Name nvarchar(max) NOT NULL,
  Type smallint NOT NULL,
  Description nvarchar(256) NULL,
  DefaultValue nvarchar(256) NULL,
  IsSystemLocationBindable bit NULL,
  IsTradingPartnerLocationBindable bit NULL,
  LookupTableValueProvider_oid uniqueidentifier NULL
);

CREATE TABLE VariableInstance (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_VariableInstance PRIMARY KEY,
  VariableDefinition_oid uniqueidentifier NOT NULL,
  Value nvarchar(256) NULL,
  Location_oid uniqueidentifier NULL
);

CREATE TABLE X400ReceiveChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_X400ReceiveChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  Country nvarchar(10) NOT NULL,
  ADMD nvarchar(64) NOT NULL,
  Organisation nvarchar(64) NOT NULL,
  Surname nvarchar(64) NULL,
  GivenName nvarchar(64) NULL,
  Password nvarchar(64) NULL,
  OrganisationalUnit1 nvarchar(64) NULL,
  AdditionalX400Identifiers nvarchar(256) NULL,
  CharSet nvarchar(3) NULL,
  FetchMask nvarchar(64) NULL,
  DeleteTemporaryDirectory bit NULL
);

CREATE TABLE X400SendChannel (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_X400SendChannel PRIMARY KEY,
  CoreChannel_oid uniqueidentifier NULL,
  Country nvarchar(10) NOT NULL,
  ADMD nvarchar(64) NOT NULL,
  Organisation nvarchar(64) NOT NULL,
  Surname nvarchar(64) NULL,
  GivenName nvarchar(64) NULL,
  Password nvarchar(64) NULL,
  OrganisationalUnit1 nvarchar(64) NULL,
  AdditionalX400Identifiers nvarchar(256) NULL,
  CharSet nvarchar(3) NULL,
  DeleteTemporaryDirectory bit NULL
);

CREATE TABLE XmlReaderConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_XmlReaderConfig PRIMARY KEY,
  CoreObjectReader_oid uniqueidentifier NULL
);

CREATE TABLE XmlReaderExConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_XmlReaderExConfig PRIMARY KEY,
  CoreObjectReader_oid uniqueidentifier NULL,
  UseOfAdditionalXmlRootTag bit NULL
);

CREATE TABLE XmlWriterConfig (
  Oid uniqueidentifier NOT NULL CONSTRAINT PK_XmlWriterConfig PRIMARY KEY,
  CoreObjectWriter_oid uniqueidentifier NOT NULL,
  XMLBehaviour smallint NULL,
  ContainerizationRootPath nvarchar(max) NULL,
  SupressXmlStandAlone bit NULL,
  WriteEmptyTag bit NULL
);

CREATE TABLE EntityAnalyzer_EntityType (
  EntityAnalyzer_oid uniqueidentifier NOT NULL,
  EntityType_oid uniqueidentifier NOT NULL,
  CONSTRAINT PK_EntityAnalyzer_EntityType PRIMARY KEY (EntityAnalyzer_oid, EntityType_oid)
);

CREATE TABLE ProcessInstance_Message (
  Message_oid uniqueidentifier NOT NULL,
  ProcessInstance_oid uniqueidentifier NOT NULL,
  CONSTRAINT PK_ProcessInstance_Message PRIMARY KEY (Message_oid, ProcessInstance_oid)
);

CREATE TABLE Task_ObjectReference (
  Task_oid uniqueidentifier NOT NULL,
  ObjectReference_oid uniqueidentifier NOT NULL,
  CONSTRAINT PK_Task_ObjectReference PRIMARY KEY (Task_oid, ObjectReference_oid)
);

CREATE TABLE TypeSet_AddressBase (
  TypeSet_oid uniqueidentifier NOT NULL,
  AddressBase_oid uniqueidentifier NOT NULL,
  CONSTRAINT PK_TypeSet_AddressBase PRIMARY KEY (TypeSet_oid, AddressBase_oid)
);
