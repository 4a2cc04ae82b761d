/*
 * Numeric codes for the API: address kinds, message, entity, session and processing states, task
 * messages, logging levels, mapping options, scheduling and file handling. Several enums spread
 * their values in bands with explicit start and end markers, so related codes share a numeric
 * range and a code's group can be read from its number. The numbers themselves matter, since
 * members with equal values compare equal and flag members combine by bit.
 */
using System;


namespace ixneVio.Api
{
	/// <summary>
	/// EdiIdentificationMin/Max bracket the interchange-identification kinds (1000–1999) and
	/// ComIdentificationMin/Max the communication kinds (2000–2999); Ftp, 2006, for example, lies
	/// in the second band. Factor and EdiIdentificationMin share 1000, so they compare equal and
	/// Enum.ToString may print either name.
	/// </summary>
	public enum AddressType
	{
		None = 0,
		Factor = 1000,
		EdiIdentificationMin = 1000,
		EdifactUNB = 1001,
		AnsiX12ISA = 1005,
		DocumentAddress = 1011,
		CustomInterchange = 1901,
		EdiIdentificationMax = 1999,
		ComIdentificationMin = 2000,
		Harddisk = 2001,
		EMail = 2002,
		X400 = 2003,
		Http = 2004,
		EdiInt = 2005,
		Ftp = 2006,
		ediBOX = 2007,
		ediBOX2 = 2008,
		SHOE = 2009,
		VPAA = 2010,
		CustomCommunication = 2901,
		ComIdentificationMax = 2999
	}

	public enum AuthentificationType
	{
		None = 0,
		Basic = 101,
		CramMd5 = 201,
		APop = 301
	}

	public enum BoxType
	{
		None = 0,
		Incoming = 1000,
		Outgoing = 2000,
		Private = 3000
	}

	public enum ChannelAddressValidation
	{
		None = 0,
		Optional = 10,
		Required = 20,
		FixedPartner = 30
	}

	public enum ChannelDirection
	{
		NotInitialized = 0,
		Send = 10,
		Receive = 20
	}

	/// <summary>
	/// No member is zero, so default(ContainerizationScope) is not a named value; Global, 90,
	/// stands apart from the finer scopes 10–30.
	/// </summary>
	public enum ContainerizationScope
	{
		Individual = 10,
		PerDocumentType = 20,
		PerInputFile = 30,
		Global = 90
	}

	public enum EdiFileType
	{
		None = 0,
		Edifact = 100,
		Xml = 200,
		AnsiX12 = 300,
		TexWeave = 400,
		ediboxInhouse = 500,
		User1 = 900,
		User2 = 901
	}

	public enum EntityNodeType
	{
		Interchange = 0,
		Document = 1
	}

	/// <summary>
	/// Values rise from initial through pending, warning and error to finished states, and each
	/// Indirect variant shares the tens band of its direct form, e.g. Error 61 and ErrorIndirect
	/// 69.
	/// </summary>
	public enum EntityState
	{
		None = 0,
		Initial = 5,
		Restart = 9,
		Pending = 21,
		Warning = 51,
		WarningIndirect = 59,
		Error = 61,
		ErrorIndirect = 69,
		Finished = 91,
		FinishedWarning = 95,
		FinishedWarningIndirect = 96,
		FinishedManual = 99
	}

	public enum EventListenerType
	{
		None = 0,
		Core = 1,
		Port = 10
	}

	public enum FilenameGenerationType
	{
		Default = 0,
		FromSource = 10,
		ByMask = 20
	}

	/// <summary>
	/// Like HarddiskFileNameHandling below, it starts at 1 rather than 0, so an unset value of 0
	/// matches no member.
	/// </summary>
	public enum HarddiskFileExistsHandling
	{
		RenameSequentialPart = 1,
		RenameSeqTimeStamp = 10,
		RenameSequential = 20,
		Append = 30,
		Override = 40,
		Fail = 50
	}

	public enum HarddiskFileNameHandling
	{
		UseOriginalFileName = 1,
		GenerateSequentialFileName = 2,
		UseHarddiskAddress = 3
	}

	public enum JobState
	{
		Ok = 0,
		Error = 200
	}

	/// <summary>
	/// Levels rise with severity from Debug 1 to Fatal 9, so a threshold is a numeric test: Warning
	/// (6) and above covers Warning, Error, Critical and Fatal.
	/// </summary>
	public enum LogMsgType
	{
		None = 0,
		Debug = 1,
		Trace = 2,
		Progress = 3,
		Info = 4,
		Struct = 5,
		Warning = 6,
		Error = 7,
		Critical = 8,
		Fatal = 9
	}

	/// <summary>
	/// Bit flags: ReadWrite is Read | Write (1 | 2 = 3).
	/// </summary>
	[Flags]
	public enum MapFormatScope
	{
		Read = 1,
		Write = 2,
		ReadWrite = 3
	}

	/// <summary>
	/// OnReadWrite equals OnRead | OnWrite (3), while Full is its own bit (4); a value of Full
	/// alone therefore does not have the OnRead or OnWrite bit set.
	/// </summary>
	[Flags]
	public enum MapIgnoreScope
	{
		None = 0,
		OnRead = 1,
		OnWrite = 2,
		Full = 4,
		OnReadWrite = 3
	}

	/// <summary>
	/// None is 0 and so the default value even though it is declared last; the segment classes pass
	/// Error with each MapSize.
	/// </summary>
	public enum MapSizeOverflow
	{
		Error = 1,
		CutRight = 2,
		CutLeft = 3,
		None = 0
	}

	public enum MessageDirection
	{
		Unknown = 0,
		Inbound = 10,
		Outbound = 20,
		Both = 30
	}

	/// <summary>
	/// Main states are spaced by the hundred and their user variants add 6, 7 or 8, e.g. Sent 800
	/// with SentUser1 806, SentUser2 807 and SentUser3 808; Failed 990 and Discarded 998 sit just
	/// below Max 999.
	/// </summary>
	public enum MessageState
	{
		None = 0,
		Preparing = 50,
		Entry = 100,
		Retry = 101,
		InboundReceived = 110,
		InboundReceivedUser1 = 116,
		InboundReceivedUser2 = 117,
		Halted = 120,
		HaltedUser1 = 126,
		HaltedUser2 = 127,
		ComittedToRemote = 150,
		ComittedToRemoteUser1 = 156,
		ComittedToRemoteUser2 = 157,
		Processed = 200,
		ProcessedUser1 = 206,
		ProcessedUser2 = 207,
		Scheduled = 300,
		Converted = 500,
		ConvertedUser1 = 506,
		ConvertedUser2 = 507,
		ConvertedUser3 = 508,
		Sent = 800,
		SentUser1 = 806,
		SentUser2 = 807,
		SentUser3 = 808,
		CommittedByRemote = 900,
		CommittedByBackend = 901,
		ComittedUser1 = 906,
		ComittedUser2 = 907,
		ComittedUser3 = 908,
		Failed = 990,
		Discarded = 998,
		Max = 999
	}

	public enum PartnerIdentificationType
	{
		None = 0,
		ByInterchangeAddress = 10,
		ByBackendReference = 20,
		ByTeilnehmerNummer = 30,
		ByGlobalIdentificationNumber = 40,
		SubjectBased = 50,
		SetToDefaultSystemPartner = 110,
		SetToMessageCommunicationPartner = 120
	}

	public enum PartnerType
	{
		Unknown = 0,
		SystemPartner = 100,
		NodeAdministration = 120,
		Template = 150,
		TradingPartner = 200,
		BankingPartner = 250,
		UserInstance = 300,
		MessageBox = 400,
		Parent = 500
	}

	public enum PositionAction
	{
		None = 0,
		Add = 1,
		Delete = 2,
		Change = 3,
		AutoDetect = 4,
		DeliverBackend = 5
	}

	/// <summary>
	/// Template 150 and TradingPartner 200 carry the same numbers as the matching PartnerType
	/// members.
	/// </summary>
	public enum PreislinienSelectionStretegy
	{
		Fixed = 100,
		Template = 150,
		TradingPartner = 200,
		None = 0
	}

	public enum ProcessingState
	{
		None = 0,
		Scheduled = 5,
		Preparing = 10,
		InitializedAndReady = 15,
		Running = 20,
		Paused = 30,
		DoneWithErrors = 90,
		SuccessfullyDone = 99
	}

	public enum ProgressInfo
	{
		None = 0,
		Start = 10,
		Step = 20,
		PercentChanged = 50,
		End = 99
	}

	/// <summary>
	/// ErrorStart and ErrorsEnd bracket 2000–2099 for login and command-line errors;
	/// FatalException, 4001, lies outside that band.
	/// </summary>
	public enum ReturnCode
	{
		Ok = 0,
		CanceledByUser = 10,
		ErrorStart = 2000,
		CannotLogin = 2001,
		CannotParseCommandLine = 2002,
		ErrorsEnd = 2099,
		FatalException = 4001
	}

	/// <summary>
	/// Sunday 0 to Saturday 6 match System.DayOfWeek numbering, so a cast converts between them;
	/// Every, -1, lies outside that range.
	/// </summary>
	public enum SchedulerDay
	{
		Every = -1,
		Sunday = 0,
		Monday = 1,
		Tuesday = 2,
		Wednesday = 3,
		Thursday = 4,
		Friday = 5,
		Saturday = 6
	}

	/// <summary>
	/// Months 1–12 match DateTime.Month; All is -1.
	/// </summary>
	public enum SchedulerMonth
	{
		All = -1,
		January = 1,
		February = 2,
		March = 3,
		April = 4,
		May = 5,
		June = 6,
		July = 7,
		August = 8,
		September = 9,
		October = 10,
		November = 11,
		December = 12
	}

	/// <summary>
	/// Each value is the ASCII code of its separator character, so a cast to char yields it:
	/// (char)SdfSeperator.Pipe is '|' (124) and Tab is '\t' (9).
	/// </summary>
	public enum SdfSeperator
	{
		Tab = 9,
		Semicolon = 59,
		Pipe = 124,
		Space = 32,
		Carret = 94,
		At = 64,
		Tilde = 126,
		Asterisk = 42,
		Hash = 35,
		Colon = 58,
		Comma = 44,
		Plus = 43
	}

	public enum SessionState
	{
		None = 0,
		Active = 1,
		Finished = 10,
		Aborted = 91
	}

	/// <summary>
	/// Start and End markers split the codes into bands named like TaskMessageSeverity's levels:
	/// notifications 1000–1499, warnings 1500–1999, errors 2000–2999, exceptions 3000–3999 and
	/// fatal 9000–9999. CannotFindChannel, 2008, thus falls among errors; NewLookupValuesAdded 1011
	/// and NewCounterInstanceAdded 1012 lie in the notification band though below
	/// ReceivedNewMessages 1100.
	/// </summary>
	public enum TaskMessage
	{
		None = 0,
		NotificationStart = 1000,
		AutoPartnerCreated = 1001,
		AutoLocationCreated = 1002,
		AutoLookupTableCreated = 1003,
		AutoAddressCreated = 1004,
		ReceivedNewMessages = 1100,
		NewLookupValuesAdded = 1011,
		NewCounterInstanceAdded = 1012,
		New = 1200,
		Started = 1210,
		Pending = 1220,
		Completed = 1230,
		ExportAck = 1240,
		NotificationEnd = 1499,
		WarningStart = 1500,
		ResultingDocumentErrorWarning = 1501,
		ChannelWarningOccured = 1510,
		ONLINEJOB_ALREADY_EXISTS = 1601,
		WarningEnd = 1999,
		ErrorStart = 2000,
		CannotFindPartner = 2001,
		CannotFindLocation = 2002,
		RequestedLookupValueMissing = 2003,
		CannotFindAddress = 2004,
		CannotIdentifyPartnerOrLocation = 2005,
		CannotLoadDocument = 2006,
		CannotPositionOnDocument = 2007,
		CannotFindChannel = 2008,
		DuplicateDocument = 2009,
		MissingJobDefinition = 2101,
		TransformationException = 2201,
		CannotFindType = 2301,
		UnableToSend = 2401,
		GenericChannelException = 2402,
		ChannelErrorOccured = 2403,
		ChannelAuthentificationFailed = 2404,
		ChannelMessageNotSent = 2405,
		ChannelSendError = 2406,
		CannotFindNotificationAddress = 2411,
		NotifiedMessageDoesNotExist = 2412,
		ExecutionFailed = 2500,
		EanQueryIncomplete = 2801,
		CannotExtractEans = 2802,
		ExternalProgramFailed = 2901,
		CustomError1 = 2951,
		CustomError2 = 2952,
		CustomError3 = 2953,
		CustomError4 = 2954,
		CustomError5 = 2955,
		Correction = 2980,
		Failed = 2990,
		ErrorEnd = 2999,
		ExceptionStart = 3000,
		UnableToAnalyseContent = 3001,
		FailureInBackendObjectTransmitter = 3002,
		ChannelExceptionOccured = 3003,
		BackendSenderFailed = 3004,
		GenericException = 3998,
		ExceptionEnd = 3999,
		FatalStart = 9000,
		ChannelFatal = 9001,
		FatalEnd = 9999
	}

	/// <summary>
	/// Unknown, 99, stands apart from the ordered levels Notification 0 to Fatal 4.
	/// </summary>
	public enum TaskMessageSeverity
	{
		Notification = 0,
		Warning = 1,
		Error = 2,
		Exception = 3,
		Fatal = 4,
		Unknown = 99
	}

	public enum TlsHandling
	{
		None = 0,
		Offer = 10,
		Require = 20
	}

	public enum WhitespaceHandling
	{
		None = 0,
		TrimLeft = 10,
		TrimRight = 20,
		TrimAll = 30
	}

	public enum ediBOXSlotType
	{
		None = 0,
		egate = 1,
		inet = 2,
		hdsk = 3,
		tlbx = 4,
		ibmn = 5,
		ID2 = 6
	}
}
