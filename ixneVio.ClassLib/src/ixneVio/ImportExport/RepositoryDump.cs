/*
 * Plain serializable records describing one repository, with its recognizers, analyzers, readers,
 * writers, entity types and containerizers. Each list's element type is declared through
 * MapListType. Cross-references between items are stored as name strings, for example an analyzer
 * naming its recognizer and reader, so the links can be rebuilt by name lookup.
 */
using System.Collections;
using ixneVio.Api;

namespace ixneVio.ImportExport
{
	/// <summary>
	/// Serialize object for the global repository configuration
	/// </summary>
	public class RepositoryDump : IMapObjectItem
	{
		public string Name;
		public bool Public;

		/// <summary>
		/// The attribute gives the element type of the untyped ArrayList, here RecognizerDump.
		/// </summary>
		[MapListType(typeof(RecognizerDump))]
		public ArrayList RecognizerListe;

		[MapListType(typeof(AnalyzerDump))]
		public ArrayList AnalyzerListe;
	
		[MapListType(typeof(ReaderDump))]
		public ArrayList ReaderListe;
	
		[MapListType(typeof(WriterDump))]
		public ArrayList WriterListe;
	
		[MapListType(typeof(EntityTypeDump))]
		public ArrayList EntityTypeListe;
	
		[MapListType(typeof(ContainerizerDump))]
		public ArrayList ContainerizerListe;
	}
	/// <summary>
	/// Serialize object for a recognizer
	/// </summary>
	public class RecognizerDump : IMapObjectItem 
	{
		public string Name;
		public bool Active;
		public string RecognizerTypeName;
		public MessageDirection Direction;
		public string FileMask;
		public string MatchString;
		public string CharacterEncoding;
	}
	/// <summary>
	/// Serialize object for an analyzer
	/// </summary>	
	public class AnalyzerDump : IMapObjectItem 
	{
		public string Name;
		public string AnalyzerTypeName;
		/// <summary>
		/// RecognizerName and ReaderName refer to other items by name rather than holding object
		/// references.
		/// </summary>
		public string RecognizerName;
		public string ReaderName;

		//Partner Ident
		public PartnerIdentificationType PartnerIdentification;

		/// <summary>
		/// When this flag is set, SystemPartnerIdentification is meant to apply to the system
		/// partner in place of PartnerIdentification.
		/// </summary>
		public bool UseDifferentIdentificationForSystemPartner;
		public PartnerIdentificationType SystemPartnerIdentification;
	}


	/// <summary>
	/// Serialize object for a reader
	/// </summary>
	public class ReaderDump : IMapObjectItem 
	{
		public string Name;
		public string ReaderConfigTypeName;
		public string CharacterEncoding;
		public SdfSeperator Seperator;
		public int RecordTypeLength;
		public int RecordTagPosition;
		public bool ExtendedParser;
		public string OpenBrackets;
		public string ClosedBrackets;
		public string EscapeChars;
		public string AdditionalSeperators;
		public bool SearchPartial;
	}
	/// <summary>
	/// Serialize object for a writer
	/// </summary>
	public class WriterDump : IMapObjectItem 
	{
		public string Name;
		public string WriterConfigTypeName;
		public string CharacterEncoding;
		public bool WriteLineBreak;
		public bool ContainerizationSuppressUNA;
		public SdfSeperator Seperator;
		public string ContainerizationRootPath;

		//XML
		public bool SupressXmlStandAlone;

		public ixneVio.ClassLib.Maps.XmlObjectWriter.XMLProperty XmlBehaviour;
	}
	/// <summary>
	/// Serialize object for an entity type
	/// </summary>
	public class EntityTypeDump : IMapObjectItem 
	{
		public string Name;
		public string EntityTypeName;
		/// <summary>
		/// The three defaults name a containerizer, writer and reader, stored as names.
		/// </summary>
		public string DefaultContainerizerName;
		public string DefaultObjectWriterName;
		public string DefaultObjectReaderName;
		public string DocumentSubType;
	}
	/// <summary>
	/// Serialize object for a containerizer
	/// </summary>
	public class ContainerizerDump : IMapObjectItem 
	{
		public string Name;
		public string ContainerizerTypeName;
		public ContainerizationScope Scope;
		/// <summary>
		/// Links the containerizer to a writer and a repository by name.
		/// </summary>
		public string WriterName;
		public string RepositoryName;
		public FilenameGenerationType FileNameGenerationType;
		public string FileNameMask;
		/// <summary>
		/// Subject generation uses the same FilenameGenerationType enum as file names, paired with
		/// its own mask.
		/// </summary>
		public FilenameGenerationType SubjectGenerationType;
		public string SubjectMask;
	}
}
