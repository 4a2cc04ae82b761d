/*
 * Turns type repositories into dump objects and builds or updates repository items from such
 * dumps. Export copies each item's settings into a dump and replaces references to other items
 * with their names. Import works in the other direction: it finds each item by name and either
 * updates it or creates it, then looks the referenced names up in the target repository. The whole
 * import runs in one write transaction. The private field _o carries the item found by MayImport
 * over to the Import*Dump method that called it, so each such method must read _o directly after
 * its MayImport call.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using ixneVio.BaseLib;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;
using Quavito.Collections;
using Quavito.Eva.Core;
using Application = ixneVio.Data.Application;

namespace ixneVio.ImportExport
{
	/// <summary>
	/// Exports type repositories (recognizers, analyzers, readers, writers, entity types and
	/// containerizers) into serializable repository dumps and imports them again. Items refer to
	/// each other by name, so they are resolved within the repository they are imported into.
	/// </summary>
	public class ImportExportRepository
	{
		/// <summary>
		/// How an import treats objects that already exist.
		/// </summary>
		public enum Mode
		{
			Ask,
			Overwrite,
			NeverOverwrite,
			Merge,
			OverwriteMode,
			createNew,
			withEvents
		}

		/// <summary>
		/// The add and remove accessors are marked Synchronized, so on this instance they lock the
		/// object itself. The delegate h is also passed by ref to
		/// ImportExportHelpers.CheckIfObjectExists, which gives that helper access to the
		/// registered handlers.
		/// </summary>
		public event DelImport OnObjectExists
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				h += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				h -= value;
			}
		}

		/// <summary>
		/// Passed by ref into CheckIfObjectExists for every item. Whatever value the helper leaves
		/// here carries over to the later items handled by the same instance. An import starts in
		/// Ask.
		/// </summary>
		private Mode _importMode = Mode.Ask;

		#region Constructor

		/// <summary>
		/// Repositories are imported into the given node.
		/// </summary>
		public ImportExportRepository(Node n)
		{
			// Sets _node and _app but not _repository or _alRepositories. Use this constructor for
			// ImportRepository, which creates and finds repositories under _node.
			_node = n;
			_app = n.Application;
		}

		/// <summary>
		/// Single items of the given repository are exported or imported.
		/// </summary>
		public ImportExportRepository(TypeRepository repository)
		{
			// The single-item ExportX methods need this constructor, because ExportSingle builds
			// its dump from _repository.
			_repository = repository;
			_node = repository.Node;
			_app = repository.Application;
		}

		/// <summary>
		/// The given repositories are exported.
		/// </summary>
		public ImportExportRepository(ArrayList repositories, Application app)
		{
			// Only ExportRepository uses _alRepositories. _node stays null here, so this instance
			// is meant for export.
			_alRepositories = repositories;
			_app = app;
		}

		#endregion

		#region Export

		/// <summary>
		/// Exports every repository of the list with all its items.
		/// </summary>
		public ExternalTypeRepository ExportRepository()
		{
			ExternalTypeRepository etr = new ExternalTypeRepository();
			etr.RepositoryListe = new ArrayList();
			try
			{
				// All items are read inside one read transaction, so they are read as a whole.
				using (ITransaction tr = _app.ReadTransaction())
				{
					foreach (TypeRepository repository in _alRepositories)
					{
						RepositoryDump rd = NewDump(repository);
						etr.RepositoryListe.Add(rd);
						foreach (FileTypeRecognizer o in repository.Recognizers)
							rd.RecognizerListe.Add(ExportRecognizerDump(o));
						foreach (EntityAnalyzer o in repository.Analyzers)
							rd.AnalyzerListe.Add(ExportAnalyzerDump(o));
						foreach (CoreObjectReader o in repository.ObjectReader)
							rd.ReaderListe.Add(ExportReaderDump(o));
						foreach (CoreObjectWriter o in repository.ObjectWriter)
							rd.WriterListe.Add(ExportWriterDump(o));
						foreach (EntityType o in repository.EntityTypes)
							rd.EntityTypeListe.Add(ExportEntityTypeDump(o));
						foreach (EntityContainerizer o in repository.Containerizers)
							rd.ContainerizerListe.Add(ExportContainerizerDump(o));
					}
				}
			}
			catch (Exception e)
			{
				// Only the message is kept. Callers receive a plain Exception, without the
				// original exception type or stack trace.
				throw new Exception(e.Message);
			}
			return etr;
		}

		public ExternalTypeRepository ExportRecognizer(FileTypeRecognizer recognizer)
		{
			return ExportSingle(ExportRecognizerDump(recognizer));
		}

		public ExternalTypeRepository ExportAnalyzer(EntityAnalyzer analyzer)
		{
			return ExportSingle(ExportAnalyzerDump(analyzer));
		}

		public ExternalTypeRepository ExportReader(CoreObjectReader reader)
		{
			return ExportSingle(ExportReaderDump(reader));
		}

		public ExternalTypeRepository ExportWriter(CoreObjectWriter writer)
		{
			return ExportSingle(ExportWriterDump(writer));
		}

		public ExternalTypeRepository ExportEntityType(EntityType entityType)
		{
			return ExportSingle(ExportEntityTypeDump(entityType));
		}

		public ExternalTypeRepository ExportContainerizer(EntityContainerizer containerizer)
		{
			return ExportSingle(ExportContainerizerDump(containerizer));
		}

		/// <summary>
		/// Wraps one item in a dump of this object's repository, in the list of its kind.
		/// </summary>
		private ExternalTypeRepository ExportSingle(object dump)
		{
			ExternalTypeRepository etr = new ExternalTypeRepository();
			etr.RepositoryListe = new ArrayList();
			RepositoryDump rd = NewDump(_repository);
			etr.RepositoryListe.Add(rd);
			// The dump is sorted into a list by its runtime type. Any dump that matches none of
			// the first five types ends up in ContainerizerListe.
			if (dump is RecognizerDump) rd.RecognizerListe.Add(dump);
			else if (dump is AnalyzerDump) rd.AnalyzerListe.Add(dump);
			else if (dump is ReaderDump) rd.ReaderListe.Add(dump);
			else if (dump is WriterDump) rd.WriterListe.Add(dump);
			else if (dump is EntityTypeDump) rd.EntityTypeListe.Add(dump);
			else rd.ContainerizerListe.Add(dump);
			return etr;
		}

		private RepositoryDump NewDump(TypeRepository repository)
		{
			RepositoryDump rd = new RepositoryDump();
			rd.Name = repository.Name;
			rd.Public = repository.IsPublic;
			// All six lists are created here, so callers can Add to them without null checks. The
			// import side still tolerates null lists, through List().
			rd.RecognizerListe = new ArrayList();
			rd.AnalyzerListe = new ArrayList();
			rd.ReaderListe = new ArrayList();
			rd.WriterListe = new ArrayList();
			rd.EntityTypeListe = new ArrayList();
			rd.ContainerizerListe = new ArrayList();
			return rd;
		}

		private RecognizerDump ExportRecognizerDump(FileTypeRecognizer r)
		{
			RecognizerDump d = new RecognizerDump();
			d.Name = r.Name;
			d.Active = r.Active;
			d.RecognizerTypeName = r.RecognizerTypeName;
			d.Direction = r.Direction;
			d.FileMask = r.FileMask;
			d.MatchString = r.MatchString;
			d.CharacterEncoding = r.CharacterEncoding;
			return d;
		}

		private AnalyzerDump ExportAnalyzerDump(EntityAnalyzer a)
		{
			AnalyzerDump d = new AnalyzerDump();
			d.Name = a.Name;
			d.AnalyzerTypeName = a.AnalyzerTypeName;
			if (a.Recognizer != null)
				d.RecognizerName = a.Recognizer.Name;
			if (a.CoreObjectReader != null)
				d.ReaderName = a.CoreObjectReader.Name;
			d.PartnerIdentification = a.PartnerIdentification;
			d.UseDifferentIdentificationForSystemPartner = a.UseDifferentIdentificationForSystemPartner;
			d.SystemPartnerIdentification = a.SystemPartnerIdentification;
			return d;
		}

		/// <summary>
		/// The config values that the dump holds are taken from the config type that has them.
		/// </summary>
		private ReaderDump ExportReaderDump(CoreObjectReader r)
		{
			ReaderDump d = new ReaderDump();
			d.Name = r.Name;
			d.ReaderConfigTypeName = r.ReaderConfigTypeName;
			d.CharacterEncoding = r.CharacterEncoding;
			// Only the values of the config type that the reader actually has are filled in; the
			// other dump fields keep their defaults. RecordTagPosition is one dump field shared by
			// the SDF and fixed-length configs.
			SdfReaderConfig sdf = r.ReaderConfig as SdfReaderConfig;
			if (sdf != null)
			{
				d.Seperator = sdf.Seperator;
				d.RecordTagPosition = sdf.RecordTagPosition;
				d.ExtendedParser = sdf.ExtendedParser;
				d.OpenBrackets = sdf.OpenBrackets;
				d.ClosedBrackets = sdf.CloseBrackets;
				d.EscapeChars = sdf.EscapeChars;
				d.AdditionalSeperators = sdf.AdditionalSeperators;
			}
			FixedLengthReaderConfig fl = r.ReaderConfig as FixedLengthReaderConfig;
			if (fl != null)
			{
				// The config's RecordTagLength is stored in the dump field RecordTypeLength.
				// ImportReaderDump maps it back the same way.
				d.RecordTypeLength = fl.RecordTagLength;
				d.RecordTagPosition = fl.RecordTagPosition;
				d.SearchPartial = fl.SearchPartial;
			}
			return d;
		}

		private WriterDump ExportWriterDump(CoreObjectWriter w)
		{
			WriterDump d = new WriterDump();
			d.Name = w.Name;
			d.WriterConfigTypeName = w.WriterConfigTypeName;
			d.CharacterEncoding = w.CharacterEncoding;
			// Each of the three config kinds is checked on its own. The dump only gets the fields
			// of the kind the writer's config is.
			EdifactWriterConfig edi = w.WriterConfig as EdifactWriterConfig;
			if (edi != null)
			{
				d.WriteLineBreak = edi.WriteLinebreak;
				d.ContainerizationSuppressUNA = edi.ContainerizationSuppressUNA;
			}
			SdfWriterConfig sdf = w.WriterConfig as SdfWriterConfig;
			if (sdf != null)
				d.Seperator = sdf.Seperator;
			XmlWriterConfig xml = w.WriterConfig as XmlWriterConfig;
			if (xml != null)
			{
				d.ContainerizationRootPath = xml.ContainerizationRootPath;
				d.SupressXmlStandAlone = xml.SupressXmlStandAlone;
				// An enum-to-enum cast keeps the numeric value. ImportWriterDump casts back to
				// XmlWriterConfig.XMLProperty, so the two enums must keep the same numbers for
				// each member. For example, the member with value 2 comes back as whatever has
				// value 2 in the other enum.
				d.XmlBehaviour = (XmlObjectWriter.XMLProperty)xml.XMLBehaviour;
			}
			return d;
		}

		private EntityTypeDump ExportEntityTypeDump(EntityType t)
		{
			EntityTypeDump d = new EntityTypeDump();
			d.Name = t.Name;
			d.EntityTypeName = t.EntityTypeName;
			if (t.DefaultContainerizer != null)
				d.DefaultContainerizerName = t.DefaultContainerizer.Name;
			if (t.DefaultObjectWriter != null)
				d.DefaultObjectWriterName = t.DefaultObjectWriter.Name;
			if (t.DefaultObjectReader != null)
				d.DefaultObjectReaderName = t.DefaultObjectReader.Name;
			d.DocumentSubType = t.DocumentSubType;
			return d;
		}

		private ContainerizerDump ExportContainerizerDump(EntityContainerizer c)
		{
			ContainerizerDump d = new ContainerizerDump();
			d.Name = c.Name;
			d.ContainerizerTypeName = c.ContainerizerTypeName;
			d.Scope = c.Scope;
			if (c.CoreObjectWriter != null)
				d.WriterName = c.CoreObjectWriter.Name;
			if (c.Repository != null)
				d.RepositoryName = c.Repository.Name;
			if (c.FilenameGenerator != null)
			{
				d.FileNameGenerationType = c.FilenameGenerator.FilenameGeneration;
				d.FileNameMask = c.FilenameGenerator.FilenameMask;
			}
			if (c.SubjectGenerator != null)
			{
				d.SubjectGenerationType = c.SubjectGenerator.SubjectGeneration;
				d.SubjectMask = c.SubjectGenerator.SubjectMask;
			}
			return d;
		}

		#endregion Export

		#region Import

		/// <summary>
		/// Imports every repository of the dump into the node; a repository of the same name is
		/// merged into. Items are imported in the order their references need.
		/// </summary>
		public void ImportRepository(ExternalTypeRepository etr)
		{
			// If there is no dump or no repository list, the method returns without doing anything
			// and without opening a transaction.
			if (etr == null || etr.RepositoryListe == null)
				return;
			try
			{
				using (ITransaction tr = _app.WriteTransaction())
				{
					foreach (RepositoryDump rd in etr.RepositoryListe)
					{
						// Repositories are matched by Name within _node. A dump repository whose
						// name already exists is merged into the existing one rather than
						// duplicated.
						TypeRepository repository = _app.FindObject(_node.Repositories, "Name", rd.Name) as TypeRepository;
						if (repository == null)
						{
							repository = (TypeRepository)_app.CreatePart(typeof(TypeRepository), _node);
							repository.Node = _node;
							repository.Name = rd.Name;
						}
						// The dump's Public flag is applied to both newly created and existing
						// repositories.
						repository.IsPublic = rd.Public;
						// Passing a null kind imports every kind of item.
						ImportItems(rd, repository, null);
					}
					// Commit runs only after every repository of the dump has been processed. An
					// exception anywhere skips it.
					tr.Commit();
				}
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		public void ImportRecogizer(ExternalTypeRepository etr, TypeRepository repository)
		{
			ImportInto(etr, repository, typeof(RecognizerDump));
		}

		public void ImportAnalyzer(ExternalTypeRepository etr, TypeRepository repository)
		{
			ImportInto(etr, repository, typeof(AnalyzerDump));
		}

		public void ImportReader(ExternalTypeRepository etr, TypeRepository repository)
		{
			ImportInto(etr, repository, typeof(ReaderDump));
		}

		public void ImportWriter(ExternalTypeRepository etr, TypeRepository repository)
		{
			ImportInto(etr, repository, typeof(WriterDump));
		}

		public void ImportEntityType(ExternalTypeRepository etr, TypeRepository repository)
		{
			ImportInto(etr, repository, typeof(EntityTypeDump));
		}

		public void ImportContainizer(ExternalTypeRepository etr, TypeRepository repository)
		{
			ImportInto(etr, repository, typeof(ContainerizerDump));
		}

		/// <summary>
		/// Imports the items of one kind from every repository of the dump into the given one.
		/// </summary>
		private void ImportInto(ExternalTypeRepository etr, TypeRepository repository, Type kind)
		{
			if (etr == null || etr.RepositoryListe == null)
				return;
			try
			{
				using (ITransaction tr = _app.WriteTransaction())
				{
					// Only items of the given kind are taken, but from every repository in the
					// dump, and all of them go into the one target repository.
					foreach (RepositoryDump rd in etr.RepositoryListe)
						ImportItems(rd, repository, kind);
					tr.Commit();
				}
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// Imports the items of the dump, only those of the given kind unless it is null.
		/// </summary>
		private void ImportItems(RepositoryDump rd, TypeRepository repository, Type kind)
		{
			// The order matters because references are looked up by name among items already in
			// the repository. Readers and writers come first. Recognizers come before analyzers,
			// which refer to a recognizer and a reader. Containerizers, which refer to a writer,
			// come before entity types, which refer to a containerizer, a writer and a reader.
			if (Wanted(kind, typeof(ReaderDump)))
				foreach (ReaderDump d in List(rd.ReaderListe))
					ImportReaderDump(d, repository);
			if (Wanted(kind, typeof(WriterDump)))
				foreach (WriterDump d in List(rd.WriterListe))
					ImportWriterDump(d, repository);
			if (Wanted(kind, typeof(RecognizerDump)))
				foreach (RecognizerDump d in List(rd.RecognizerListe))
					ImportRecognizerDump(d, repository);
			if (Wanted(kind, typeof(AnalyzerDump)))
				foreach (AnalyzerDump d in List(rd.AnalyzerListe))
					ImportAnalyzerDump(d, repository);
			if (Wanted(kind, typeof(ContainerizerDump)))
				foreach (ContainerizerDump d in List(rd.ContainerizerListe))
					ImportContainerizerDump(d, repository);
			if (Wanted(kind, typeof(EntityTypeDump)))
				foreach (EntityTypeDump d in List(rd.EntityTypeListe))
					ImportEntityTypeDump(d, repository);
		}

		private static bool Wanted(Type kind, Type dumpType)
		{
			// A null kind stands for all kinds. For example, Wanted(null, typeof(ReaderDump)) is
			// true, while Wanted(typeof(WriterDump), typeof(ReaderDump)) is false.
			return kind == null || kind == dumpType;
		}

		private static IEnumerable List(ArrayList al)
		{
			// A missing list counts as empty, so a dump without it imports nothing of that kind.
			return al == null ? new ArrayList() : al;
		}

		/// <summary>
		/// Looks the item up by name. Returns false when it exists and must be kept; otherwise
		/// _o holds the existing item or null.
		/// </summary>
		private bool MayImport(IReadSet set, string name)
		{
			// Cleared first so that an item found for an earlier dump is never mistaken for this
			// one.
			_o = null;
			// The helper fills _o with the existing item when one is found. It may also update
			// _importEventArgs and _importMode, since both are passed by ref.
			bool exists = ImportExportHelpers.CheckIfObjectExists(set, "Name", name, _app, ref _o,
				ref _importEventArgs, ref _importMode, ref h, this);
			// An existing item is left untouched when the mode is NeverOverwrite or the event args
			// answered No. In every other case the caller either updates the item in _o or creates
			// a new one.
			if (exists && (_importMode == Mode.NeverOverwrite || _importEventArgs.No))
				return false;
			return true;
		}

		private object Find(IReadSet set, string name)
		{
			// A null name returns null. The caller then assigns that null, so an existing item
			// loses its reference whenever the dump has no name for it.
			if (name == null)
				return null;
			return _app.FindObject(set, "Name", name);
		}

		private void ImportRecognizerDump(RecognizerDump d, TypeRepository repository)
		{
			if (!MayImport(repository.Recognizers, d.Name))
				return;
			// If _o holds an existing recognizer, it is updated in place; otherwise a new one is
			// created in the repository.
			FileTypeRecognizer r = _o as FileTypeRecognizer;
			if (r == null)
				r = repository.CreateRecognizer();
			r.Name = d.Name;
			r.Active = d.Active;
			r.RecognizerTypeName = d.RecognizerTypeName;
			r.Direction = d.Direction;
			r.FileMask = d.FileMask;
			r.MatchString = d.MatchString;
			r.CharacterEncoding = d.CharacterEncoding;
		}

		private void ImportAnalyzerDump(AnalyzerDump d, TypeRepository repository)
		{
			if (!MayImport(repository.Analyzers, d.Name))
				return;
			EntityAnalyzer a = _o as EntityAnalyzer;
			if (a == null)
				a = repository.CreateEntityAnalyzer();
			a.Name = d.Name;
			a.AnalyzerTypeName = d.AnalyzerTypeName;
			// A name is only found if the referenced item already exists in this repository. When
			// an analyzer is imported on its own, its recognizer or reader must already be present
			// there, or the reference becomes null.
			a.Recognizer = Find(repository.Recognizers, d.RecognizerName) as FileTypeRecognizer;
			a.CoreObjectReader = Find(repository.ObjectReader, d.ReaderName) as CoreObjectReader;
			a.PartnerIdentification = d.PartnerIdentification;
			a.UseDifferentIdentificationForSystemPartner = d.UseDifferentIdentificationForSystemPartner;
			a.SystemPartnerIdentification = d.SystemPartnerIdentification;
		}

		private void ImportReaderDump(ReaderDump d, TypeRepository repository)
		{
			if (!MayImport(repository.ObjectReader, d.Name))
				return;
			CoreObjectReader r = _o as CoreObjectReader;
			if (r == null)
				r = repository.CreateObjectReader(PluginManager.GetTypeByName(d.ReaderConfigTypeName));
			r.Name = d.Name;
			r.CharacterEncoding = d.CharacterEncoding;
			SdfReaderConfig sdf = r.ReaderConfig as SdfReaderConfig;
			if (sdf != null)
			{
				sdf.Seperator = d.Seperator;
				sdf.RecordTagPosition = d.RecordTagPosition;
				sdf.ExtendedParser = d.ExtendedParser;
				sdf.OpenBrackets = d.OpenBrackets;
				sdf.CloseBrackets = d.ClosedBrackets;
				sdf.EscapeChars = d.EscapeChars;
				sdf.AdditionalSeperators = d.AdditionalSeperators;
			}
			FixedLengthReaderConfig fl = r.ReaderConfig as FixedLengthReaderConfig;
			if (fl != null)
			{
				fl.RecordTagLength = d.RecordTypeLength;
				fl.RecordTagPosition = d.RecordTagPosition;
				fl.SearchPartial = d.SearchPartial;
			}
		}

		private void ImportWriterDump(WriterDump d, TypeRepository repository)
		{
			if (!MayImport(repository.ObjectWriter, d.Name))
				return;
			CoreObjectWriter w = _o as CoreObjectWriter;
			if (w == null)
				w = repository.CreateObjectWriter(PluginManager.GetTypeByName(d.WriterConfigTypeName));
			w.Name = d.Name;
			w.CharacterEncoding = d.CharacterEncoding;
			EdifactWriterConfig edi = w.WriterConfig as EdifactWriterConfig;
			if (edi != null)
			{
				edi.WriteLinebreak = d.WriteLineBreak;
				edi.ContainerizationSuppressUNA = d.ContainerizationSuppressUNA;
			}
			SdfWriterConfig sdf = w.WriterConfig as SdfWriterConfig;
			if (sdf != null)
				sdf.Seperator = d.Seperator;
			XmlWriterConfig xml = w.WriterConfig as XmlWriterConfig;
			if (xml != null)
			{
				xml.ContainerizationRootPath = d.ContainerizationRootPath;
				xml.SupressXmlStandAlone = d.SupressXmlStandAlone;
				xml.XMLBehaviour = (XmlWriterConfig.XMLProperty)d.XmlBehaviour;
			}
		}

		private void ImportEntityTypeDump(EntityTypeDump d, TypeRepository repository)
		{
			if (!MayImport(repository.EntityTypes, d.Name))
				return;
			EntityType t = _o as EntityType;
			if (t == null)
				t = repository.CreateEntityType();
			t.Name = d.Name;
			t.EntityTypeName = d.EntityTypeName;
			// The containerizers are imported just before this in ImportItems, so a name from the
			// same dump is already found here.
			t.DefaultContainerizer = Find(repository.Containerizers, d.DefaultContainerizerName) as EntityContainerizer;
			t.DefaultObjectWriter = Find(repository.ObjectWriter, d.DefaultObjectWriterName) as CoreObjectWriter;
			t.DefaultObjectReader = Find(repository.ObjectReader, d.DefaultObjectReaderName) as CoreObjectReader;
			t.DocumentSubType = d.DocumentSubType;
		}

		private void ImportContainerizerDump(ContainerizerDump d, TypeRepository repository)
		{
			if (!MayImport(repository.Containerizers, d.Name))
				return;
			EntityContainerizer c = _o as EntityContainerizer;
			if (c == null)
				c = repository.CreateContainerizer();
			c.Name = d.Name;
			c.ContainerizerTypeName = d.ContainerizerTypeName;
			c.Scope = d.Scope;
			// The writer is looked up among the writers of this repository. ImportItems imports
			// writers earlier, so writers from the same dump are found here.
			c.CoreObjectWriter = Find(repository.ObjectWriter, d.WriterName) as CoreObjectWriter;
			// The filename and subject settings are applied only when the containerizer already
			// has the generator object. If the generator is null, the dump's values for it are not
			// used.
			if (c.FilenameGenerator != null)
			{
				c.FilenameGenerator.FilenameGeneration = d.FileNameGenerationType;
				c.FilenameGenerator.FilenameMask = d.FileNameMask;
			}
			if (c.SubjectGenerator != null)
			{
				c.SubjectGenerator.SubjectGeneration = d.SubjectGenerationType;
				c.SubjectGenerator.SubjectMask = d.SubjectMask;
			}
		}

		#endregion Import

		#region Private Member

		/// <summary>
		/// Holds the OnObjectExists handlers. It is passed by ref to CheckIfObjectExists from
		/// MayImport.
		/// </summary>
		private DelImport h;
		private Application _app;
		private Node _node;
		private TypeRepository _repository;
		private ArrayList _alRepositories;
		/// <summary>
		/// One ImportArgs object is shared by all items imported through this instance. MayImport
		/// reads its No flag after each lookup.
		/// </summary>
		private ImportArgs _importEventArgs = new ImportArgs();
		//object to check if object already exists
		private object _o;

		#endregion Private Member
	}
}
