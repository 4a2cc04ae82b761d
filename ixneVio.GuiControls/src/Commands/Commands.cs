/*
 * Menu commands that export configuration objects (value providers, variable definitions, jobs,
 * maps and a whole node's contents) to files, and that import jobs and maps back into a node. Each
 * command derives from CoreCommand and overrides Name, Image, CanExecute and OnExecute. Exports
 * run inside a read transaction: they collect the selected targets, ask for a file or folder, then
 * write through CommandTools or the BaseLib serializers. Imports open a write transaction,
 * deserialize the chosen files, detect name clashes through ImportExportHelpers and load the
 * results through CommandTools. Every OnExecute catches its own exceptions and shows them in a
 * message box, so nothing reaches the caller.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using Quavito.Services.Commands;
using Quavito.Eva.Gui;

using ixneVio.GuiApi;
using ixneVio.Data;
using ixneVio.GuiControls.Wizards.Import;
using ixneVio.ClassLib;
using ixneVio.ClassLib.Maps;

using ixneVio.ImportExport;

using Application = ixneVio.Data.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ixneVio.GuiControls.Commands
{
	/// <summary>
	/// Writes the selected LookupTableValueProvider objects to an XML dump through
	/// CommandTools.ExportValueProvider.
	/// </summary>
	public class DumpValueProviderCommand : CoreCommand
	{
        /// <summary>
        /// Static, so every instance shares the one menu caption that is passed to the base
        /// constructor and returned by Name.
        /// </summary>
        private static string _name = "Dump ValueProvider";
		public DumpValueProviderCommand( IMetaClass valueProviderMetaClass )
			: base( _name, valueProviderMetaClass )
		{
		}
		
		public override string Name
		{
			get
			{
                return _name;
			}
		}
        public override Image Image
        {
            get
            {
                // A new Bitmap is loaded from the embedded resource, resolved against this type's
                // namespace, on every read of the property.
                return new Bitmap(typeof(DumpValueProviderCommand), "images.ExportSystemNode.png");
            }
        }

        /// <summary>
        /// Asks for a file name once per target, so when several providers are selected the name
        /// chosen last is used for the whole list. Cancelling any prompt returns straight out of
        /// the using block, so nothing is exported.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
            string writeFileName = null;

            try
            {
                // The read transaction spans both the walk over the targets and the export, so the
                // data cannot change between them.
                using (Application.ReadTransaction())
                {
                    ArrayList exportList = new ArrayList();
                    
                    // A null Root stops the command with an error before any dialog opens.
                    Application app = (context.Root as Application);
                    if (app == null)
                        throw new Exception("Could not get the Application-Object. ");
                    foreach (object obj in context.Targets)
                    {
                        // The check compares exact types, so a subclass of
                        // LookupTableValueProvider counts as an unknown target and aborts the
                        // whole command.
                        if (obj.GetType() == typeof(LookupTableValueProvider))
                        {
                            exportList.Add(obj as LookupTableValueProvider);
                            // The suggested name carries the provider's name; for a provider named
                            // "Rates" the dialog proposes "ValueProviderDump_Rates.xml".
                            writeFileName = FileTools.GetWriteFileName("ValueProviderDump_" + (obj as LookupTableValueProvider).Name + ".xml", "Select ValueProvider dump Filename");
                            if (writeFileName == null)
                                return;
                        }
                        else
                            throw new Exception("Could not define the Instance-Type. ");
                    }
                    // ExportValueProvider reports failure with false rather than an exception, so
                    // the result is turned into an exception that reaches the shared error box.
                    if (!CommandTools.ExportValueProvider(exportList, writeFileName, Application as Application))
                        throw new Exception("Could not create the ValueProvider DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // The caption adds ex.Source, so the user can see which assembly raised the error.
                MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public override bool CanExecute(ICommandContext context)
		{
			// No extra conditions are added, so this command is enabled whenever the base class
			// enables it.
			if ( ! base.CanExecute(context) )
				return false;
            
            return true;
		}
	}

    /// <summary>
    /// Collects the variable definitions of every selected Node into one XML dump.
    /// </summary>
    public class DumpVarDefsCommand : CoreCommand
    {
        private static string _name = "Dump all VariableDefs";
        public DumpVarDefsCommand(IMetaClass vdMetaClass)
            : base(_name, vdMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(DumpMessageBoxCommand), "images.ExportSystemNode.png");
            }
        }

        /// <summary>
        /// Unlike the single-item commands, this one asks for the file before the transaction
        /// starts, and only once. Cancelling there returns before any data is read.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
            string writeFileName = FileTools.GetWriteFileName("VarDefDump.xml", "Select VarDef Dump Filename");
            if (writeFileName == null)
                return;

            try
            {
                using (Application.ReadTransaction())
                {
                    ArrayList exportList = new ArrayList();

                    Application app = (context.Root as Application);
                    if (app == null)
                        throw new Exception("Could not get the Application-Object. ");
                    foreach (object obj in context.Targets)
                    {
                        // Only exact Node instances are accepted. The definitions of all such
                        // nodes are appended in target order, so with two nodes holding 3 and 2
                        // definitions the file receives 5 entries.
                        if (obj.GetType() == typeof(Node))
                        {
                            foreach (VariableDefinition item in (obj as Node).VariableDefinitions)
                            {
                                exportList.Add(item);
                            }
                        }
                        else
                            throw new Exception("Could not define the Instance-Type. ");
                    }
                    if (!CommandTools.ExportVarDef(exportList, writeFileName, Application as Application))
                        throw new Exception("Could not create the MessageBox DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Returns true only when the first target is a Node: the loop breaks after one item. An
        /// empty selection returns false.
        /// </summary>
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            foreach (object target in context.Targets)
            {
                if (target is Node)
                    return true;
                break;
            }
            return false;
        }
    }


    /// <summary>
    /// Dumps the selected VariableDefinition objects and follows the same per-target prompt pattern
    /// as DumpValueProviderCommand.
    /// </summary>
    public class DumpVarDefCommand : CoreCommand
    {
        private static string _name = "Dump VariableDef";

        public DumpVarDefCommand(IMetaClass vdMetaClass)
            : base(_name, vdMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(DumpMessageBoxCommand), "images.ExportSystemNode.png");
            }
        }

        /// <summary>
        /// The file name is asked inside the loop, so the last prompt decides the file for every
        /// definition collected. A cancel at any prompt exports nothing.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
            string writeFileName=null;

            try
            {
                using (Application.ReadTransaction())
                {


                    ArrayList exportList = new ArrayList();

                    Application app = (context.Root as Application);
                    if (app == null)
                        throw new Exception("Could not get the Application-Object. ");
                    foreach (object obj in context.Targets)
                    {
                        // An exact type match is required, and any other target aborts with an
                        // error before anything is written.
                        if (obj.GetType() == typeof(VariableDefinition))
                        {
                            exportList.Add(obj as VariableDefinition);
                            // The proposed name embeds the definition's name, for example
                            // "VarDefDump_Speed.xml" for a definition named "Speed".
                            writeFileName = FileTools.GetWriteFileName("VarDefDump_" + (obj as VariableDefinition).Name + ".xml", "Select VarDef dump Filename");
                            if (writeFileName == null)
                                return;
                        }
                        else
                            throw new Exception("Could not define the Instance-Type. ");
                    }
                    if (!CommandTools.ExportVarDef(exportList, writeFileName, Application as Application))
                        throw new Exception("Could not create the MessageBox DumpFile. ");

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ixneVio " + ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
    }


    /// <summary>
    /// Dump a Job to an *.ejob file
    /// </summary>
    public class ExportJobCommand : CoreCommand
    {
        /// <summary>
        /// Shares its caption with ExportJobFromGridCommand, so both appear as "Export Job".
        /// </summary>
        private static string _name = "Export Job";
        public ExportJobCommand(IMetaClass jobMetaClass)
            : base(_name, jobMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(ExportJobCommand), "images.ExportSystemNode.png");
            }
        }

        /// <summary>
        /// Writes each selected JobDef's Job to its own file and picks the serializer from the file
        /// type the user chose in the save dialog.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            string writeFileName = null;
            try
            {
                using (Application.ReadTransaction())
                {
                    foreach (object obj in context.Targets)
                    {
                        // A target that is not a JobDef ends the command with an error. Jobs
                        // already written for earlier targets stay on disk.
                        JobDef jd = obj as JobDef;
                        if (jd == null)
                            throw new Exception("Could not get JobDef. ");

                        // The initial 0 is always replaced, because GetWriteFileName returns
                        // filterIndex as an out parameter.
                        int filterIndex = 0;
                        // The dialog proposes the job name plus ".ejobXml" and returns the 1-based
                        // index of the file type the user chose.
                        writeFileName = FileTools.GetWriteFileName(jd.Name + ".ejobXml", "Select JobDef dump Filename", false, "eJob", out filterIndex);
                        if (writeFileName == null)
                            return;

                        // Index 2 selects LazySerializer and index 1 selects XmlSerializer; any
                        // other index throws. The import command reads with the same pairing, so a
                        // file written here under index 1 opens there under filter 1.
                        if (filterIndex == 2)
                            ixneVio.BaseLib.LazySerializer.Serialize(writeFileName, jd.Job);
                        else if (filterIndex == 1)
                            ixneVio.BaseLib.XmlSerializer.Serialize(writeFileName, jd.Job);
                        else
                            throw new Exception("Unable to save filterIndex " + filterIndex.ToString());
                    }

                    // Reached only when every target was written; an early return on cancel skips
                    // this message.
                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // The error box here shows only the message, without the caption and icon that the
                // dump commands use.
                MessageBox.Show(ex.Message);
            }
        }
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Dump a Job to an *.ejob file
    /// </summary>
    public class ExportJobFromGridCommand : CoreCommand
    {
        /// <summary>
        /// Export command for grid selections: one folder prompt, then every selected job goes into
        /// that folder.
        /// </summary>
        private static string _name = "Export Job";
        public ExportJobFromGridCommand(IMetaClass jobMetaClass)
            : base(_name, jobMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(ExportJobCommand), "images.ExportSystemNode.png");
            }
        }

        /// <summary>
        /// The folder dialog runs before the transaction, so a cancel returns without touching the
        /// data.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            string path = null;
            
            invocation = null;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                path = folderBrowserDialog.SelectedPath;
            }
            else
            {
                return;
            }
            // After an OK result SelectedPath has already been copied, so this is a last guard
            // before anything is written.
            if (path == null)
                return;

            try
            {
                using (Application.ReadTransaction())
                {
                    foreach (object obj in context.Targets)
                    {
                        // Each target is treated as a JobDef. The file name is the job name plus
                        // ".eJobXml", so a job "Nightly" in folder "D:\out" becomes
                        // "D:\out/Nightly.eJobXml".
                        JobDef jd = obj as JobDef;
                        string jobFileName = jd.Name + ".eJobXml";

                        // Always uses XmlSerializer, which matches filter 1 of the import dialog.
                        ixneVio.BaseLib.XmlSerializer.Serialize(path + "/" + jobFileName, jd.Job);

                    }

                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Dump a Map to an *.emap file
    /// </summary>
    public class ExportMapCommand : CoreCommand
    {
        /// <summary>
        /// Map counterpart of ExportJobCommand, writing each MapDef's Mapping to its own file.
        /// </summary>
        private static string _name = "Export Map";
        public ExportMapCommand(IMetaClass mapMetaClass)
            : base(_name, mapMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(ExportMapCommand), "images.ExportSystemNode.png");
            }
        }

        /// <summary>
        /// Export a map to an eMap-Xml/-File
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;

            string writeFileName = null;
            try
            {
                using (Application.ReadTransaction()) 
                { 
                    foreach (object obj in context.Targets)
                    {
                        MapDef md = obj as MapDef;
                        if (md == null)
                            throw new Exception("Could not get MapDef. ");
                        
                        // The value 2 is only a starting value; the out parameter of
                        // GetWriteFileName always replaces it.
                        int filterIndex = 2;
                        writeFileName = FileTools.GetWriteFileName(md.Name + ".emapXml", "Select dump filename for the mapping", false, "eMap",out filterIndex);
                        if (writeFileName == null)
                            return;

                        // The same index-to-serializer pairing as the job export: 2 is
                        // LazySerializer and 1 is XmlSerializer, and any other index throws.
                        if (filterIndex == 2)
                            ixneVio.BaseLib.LazySerializer.Serialize(writeFileName, md.Mapping);
                        else if (filterIndex == 1)
                            ixneVio.BaseLib.XmlSerializer.Serialize(writeFileName, md.Mapping);
                        else
                            throw new Exception("Unable to save filterIndex " + filterIndex.ToString());
                    }
                    
                    // The message appears once, after all targets have been written.
                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Dump a Map to an *.emap file
    /// </summary>
    public class ExportMapFromGridCommand : CoreCommand
    {
        /// <summary>
        /// Map counterpart of ExportJobFromGridCommand: every selected map is written as XML into
        /// one chosen folder.
        /// </summary>
        private static string _name = "Export Map";
        public ExportMapFromGridCommand(IMetaClass mapMetaClass)
            : base(_name, mapMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(ExportMapCommand), "images.ExportSystemNode.png");
            }
        }

        /// <summary>
        /// Export a map to an eMap-Xml/-File
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            // The folder is picked once, up front, and a cancel or an empty result ends the
            // command before the read transaction.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            string path = null;

            invocation = null;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                path = folderBrowserDialog.SelectedPath;
            }
            else
            {
                return;
            }
            if (path == null)
                return;
            
            try
            {
                using (Application.ReadTransaction()) 
                { 
                    foreach (object obj in context.Targets)
                    {
                        MapDef md = obj as MapDef;
                        // The file name is the map name plus ".eMapXml", and the path is built
                        // with "/" after the chosen folder.
                        string mapFileName = md.Name + ".eMapXml";
                        
                        ixneVio.BaseLib.XmlSerializer.Serialize(path + "/" + mapFileName, md.Mapping);
                    }
                    
                    MessageBox.Show("Dump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Dumps one node's message boxes, variable definitions, partners, event listeners, lookup
    /// table types, value providers, channels and type repositories into fixed-name XML files in
    /// one folder, then writes each of its jobs and maps to its own file.
    /// </summary>
    public class ExportSystemDumpsCommand : CoreCommand
    {
        private static string _name = "Dump complete node";
        public ExportSystemDumpsCommand(IMetaClass dumpsMetaClass) : base(_name, dumpsMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name; 
            }
        }

        /// <summary>
        /// Only the first target is handled: the loop ends with break after one pass, or breaks at
        /// once when that target is not an exact Node. The success message is shown in both cases.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation) 
        {
            invocation = null;

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Select Folder to Sampledata";
            DialogResult confirm = folderBrowserDialog.ShowDialog();
            // SelectedPath is read before the result is checked, so a cancel still reads it; the
            // return below then stops the command.
            string folderPath = folderBrowserDialog.SelectedPath.ToString();
            
            if (folderPath == null || confirm != DialogResult.OK)
                return;

            // A change set is started only when none is active, so running the command during an
            // active change set joins it.
            if (!Application.IsChangeSetActive)
                Application.BeginChangeSet();
            try
            {
                using (Application.ReadTransaction())
                {
                    // One list is reused for every category and cleared before each, so no
                    // category's items leak into the next file.
                    ArrayList exportList = new ArrayList();

                    foreach (object target in context.Targets)
                    { 
                        if (target.GetType() != typeof(Node))
                            break;

                        Node targetNode = target as Node;
                        // Only exact Node instances get past the type check above, so this guard
                        // covers a failed cast.
                        if (targetNode == null)
                            throw new Exception("Could not reference the current Node. ");

                        exportList.Clear();
                        foreach (ixneVio.Data.MessageBox mb in targetNode.MessageBoxes)
                        {
                            exportList.Add(mb);
                        }
                        // An empty category writes no file, because the count check runs before
                        // the export call. A false result from any export stops the dump at that
                        // category.
                        if (exportList.Count > 0 && !CommandTools.ExportMessageBox(exportList, folderPath + "\\MessageBoxes.xml", Application as Application))
                            throw new Exception("Could not create the MessageBox DumpFile. ");

                        exportList.Clear();
                        foreach (VariableDefinition vd in targetNode.VariableDefinitions)
                        {
                            exportList.Add(vd);
                        }
                        // Writes to the fixed name VarDefs.xml; a file of that name in the folder
                        // is handed to the exporter, which decides what happens to it.
                        if (exportList.Count > 0 && !CommandTools.ExportVarDef(exportList, folderPath + "\\VarDefs.xml", Application as Application))
                            throw new Exception("Could not create the VarDef DumpFile. ");

                        exportList.Clear();
                        // AllPartners is used here, while the other categories come from the
                        // node's own collections.
                        foreach (Partner partner in targetNode.AllPartners)
                        {
                            exportList.Add(partner);
                        }
                        if (exportList.Count > 0 && !CommandTools.ExportPartner(exportList, folderPath + "\\Partners.xml", Application as Application))
                            throw new Exception("Could not create the Partner DumpFile. ");

                        exportList.Clear();
                        foreach (CoreEventListener el in targetNode.EventListeners)
                        {
                            exportList.Add(el);
                        }
                        if (exportList.Count > 0 && !CommandTools.ExportEventListener(exportList, folderPath + "\\EventListeners.xml", Application as Application))
                            throw new Exception("Could not create the EventListener DumpFile. ");

                        exportList.Clear();
                        foreach (LookupTableType ltt in targetNode.LookupTableTypes)
                        {
                            exportList.Add(ltt);
                        }
                        if (exportList.Count > 0 && !CommandTools.ExportLookupTable(exportList, folderPath + "\\LookupTableTypes.xml", Application as Application))
                            throw new Exception("Could not create the LookupTableType DumpFile. ");

                        exportList.Clear();
                        foreach (LookupTableValueProvider vp in targetNode.ValueProviders)
                        {
                            exportList.Add(vp);
                        }
                        if (exportList.Count > 0 && !CommandTools.ExportValueProvider(exportList, folderPath + "\\ValueProviders.xml", Application as Application))
                            throw new Exception("Could not create the ValueProvider DumpFile. ");

                        exportList.Clear();
                        foreach (CoreChannel channel in targetNode.Channels)
                        {
                            exportList.Add(channel);
                        }
                        if (exportList.Count > 0 && !CommandTools.ExportChannel(exportList, folderPath + "\\Channels.xml", Application as Application))
                            throw new Exception("Could not create the Channel DumpFile. ");

                        exportList.Clear();
                        foreach (TypeRepository tr in targetNode.Repositories)
                        {
                            exportList.Add(tr);
                        }
                        // The type repositories go to a fixed file name in the same folder, and a
                        // false result aborts the remaining steps.
                        if (exportList.Count > 0 && !CommandTools.ExportTypeRepository(exportList, folderPath + "\\TypeReository.xml", Application as Application))
                            throw new Exception("Could not create the TypeReository DumpFile. ");

                        // Jobs and maps are written with XmlSerializer and named after the object,
                        // for example "Main.ejobXml". Two jobs with the same name write to the
                        // same path.
                        foreach (JobDef jd in targetNode.Jobs)
                        {
                            string jobFileName = jd.Name + ".ejobXml";
                            ixneVio.BaseLib.XmlSerializer.Serialize(folderPath + "/" + jobFileName, jd.Job);
                        }

                        foreach (MapDef md in targetNode.Mappings)
                        {
                            string mapFileName = md.Name + ".emapXml";
                            ixneVio.BaseLib.XmlSerializer.Serialize(folderPath + "/" + mapFileName, md.Mapping);
                        }
                        // Ends the target loop after the first node, so further selected targets
                        // are ignored.
                        break;
                    }

                    MessageBox.Show("SystemDump created", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(ExportSystemDumpsCommand), "images.ExportSystemNode.png");
            }
        }
        /// <summary>
        /// Enabled only when the first target is a Node; the break stops the check after one
        /// element, and an empty selection yields false.
        /// </summary>
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            foreach(object target in context.Targets)
            { 
                if(target is Node)
                    return true;
                break;
            }
            return false;
        }
    }

    /// <summary>
    /// Reads job files and loads them into the selected node inside one write transaction, asking
    /// through the shared conflict handler when a job name already exists there.
    /// </summary>
    public class ImportJobCommand : CoreCommand
    {
        /// <summary>
        /// Set to im_OnObjectExists for the length of one import and passed by ref to
        /// CheckIfObjectExists, which can raise it when a name clash is found.
        /// </summary>
        public event ImportExport.DelImport OnObjectExists;
        private static string _name = "Import Job";

        /// <summary>
        /// The instance fields carry state between CheckIfObjectExists and LoadJobDef through ref
        /// parameters, so the import mode and arguments chosen for one file can carry over to the
        /// next.
        /// </summary>
        private JobDef _jd;
        private Application _app;
        private ImportExport.ImportArgs _importEventArgs;
        private Node _n;

        /// <summary>
        /// Starts as OverwriteMode and is reset on every execution, so a mode chosen during a
        /// previous import is not reused.
        /// </summary>
        private ImportExport.ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.OverwriteMode;

        public ImportJobCommand(IMetaClass jobMetaClass)
            : base(_name, jobMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Only the first target is processed, because the loop breaks after its files are handled.
        /// The transaction is committed only when the loop finishes normally.
        /// </summary>
        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
            _importMode = ImportExportRepository.Mode.OverwriteMode;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "eJobXml";
            // Filter 1 is the XML format and filter 2 the lazy format; FilterIndex below uses this
            // order to pick the deserializer.
            ofd.Filter = "ixneVio Jobs New Format (*.eJobXml)|*.eJobXml|ixneVio Jobs (*.eJob)|*.ejob";
            ofd.InitialDirectory = ".";
            // Several files can be picked at once, and each of them is imported into the same
            // node.
            ofd.Multiselect = true;
            ofd.RestoreDirectory = true;
            ofd.Title = "Select Jobs to import";

            try
            {
                _app = Application as Application;

                if (_app == null)
                    throw new Exception("Could not reference the Application Object. ");

                // A cancel at the file dialog, or any exception, leaves the using block without
                // Commit, so none of the files in this run are committed.
                using (ITransaction transaction = Application.WriteTransaction())
                {
                    foreach (object target in context.Targets)
                    {
                        if (ofd.ShowDialog() != DialogResult.OK)
                            return;

                        // Handler wiring happens after the dialog, so a cancel leaves the event as
                        // it was.
                        OnObjectExists = new ImportExport.DelImport(im_OnObjectExists);

                        foreach (string fileName in ofd.FileNames)
                        {
                            Job objFromFile = null;

                            if (ofd.FilterIndex == 1)
                                objFromFile = (Job)ixneVio.BaseLib.XmlSerializer.Deserialize(fileName);
                            else if (ofd.FilterIndex == 2)
                                objFromFile = (Job)ixneVio.BaseLib.LazySerializer.Deserialize(fileName);
                            else
                                throw new Exception("Unable to load FilterIndex " + ofd.FilterIndex.ToString());

                            bool importExists = false;
                            _n = target as Node;

                            if (_n == null)
                                throw new Exception("Could not reference the current Node. ");

                            object objFromSys = null;
                            // Searches the node's Jobs by "Name" for the imported job's name, and
                            // fills objFromSys, _importEventArgs and _importMode through ref
                            // parameters. Its result tells LoadJobDef whether a job of that name
                            // already exists.
                            importExists = ImportExport.ImportExportHelpers.CheckIfObjectExists(_n.Jobs, "Name", objFromFile.Name, _app, ref objFromSys, ref _importEventArgs, ref _importMode, ref OnObjectExists, this);

                            // LoadJobDef receives the import mode and existence flag and reports
                            // failure with false, which is turned into an exception that ends the
                            // import.
                            if (!CommandTools.LoadJobDef(_importEventArgs, _importMode, ref _jd, ref objFromFile, _n, importExists, _app))
                                throw new Exception("Couldn't import Reader. ");
                        }
                        // Clears the handler after the files are processed, so it is not left
                        // attached until the next run.
                        OnObjectExists = null;
                        break;
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(ImportJobCommand), "images.TemplateImportWizard.png");
            }
        }

        /// <summary>
        /// Turns off CommandTools.RememberArgState before delegating to the shared conflict
        /// handler, so this handler does not keep a remembered answer from an earlier prompt.
        /// </summary>
        private void im_OnObjectExists(object sender, ImportExport.ImportArgs args)
        {
            CommandTools.RememberArgState = false;
            CommandTools.ie_OnObjectExists(sender, args);
        }
    }

    /// <summary>
    /// Map counterpart of ImportJobCommand, loading Mapping files into the first selected node
    /// within one write transaction.
    /// </summary>
    public class ImportMapCommand : CoreCommand
    {
        public event ImportExport.DelImport OnObjectExists;
        private static string _name = "Import Map";

        private MapDef _md;
        private Application _app;
        private ImportExport.ImportArgs _importEventArgs;
        private Node _n;

        /// <summary>
        /// Reset to OverwriteMode at the start of every execution, like the job import.
        /// </summary>
        private ImportExport.ImportExportRepository.Mode _importMode = ImportExportRepository.Mode.OverwriteMode;

        public ImportMapCommand(IMetaClass mapMetaClass)
            : base(_name, mapMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
        {
            invocation = null;
            _importMode = ImportExportRepository.Mode.OverwriteMode;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "eMapXml";
            // Filter 1 is the XML map format and filter 2 the lazy format, matching the export's
            // index pairing.
            ofd.Filter = "ixneVio MapXml files (*.eMapXml)|*.eMapXml|ixneVio Maps (*.eMap)|*.eMap";
            ofd.InitialDirectory = ".";
            ofd.Multiselect = true;
            ofd.RestoreDirectory = true;
            ofd.Title = "Select Maps to import";

            try
            {
                _app = Application as Application;

                if (_app == null)
                    throw new Exception("Could not reference the Application Object. ");

                // Commit is reached only after all chosen files load without error; a cancel or
                // exception skips it.
                using (ITransaction transaction = Application.WriteTransaction())
                {
                    foreach (object target in context.Targets)
                    {
                        if (ofd.ShowDialog() != DialogResult.OK)
                            return;

                        OnObjectExists = new ixneVio.ImportExport.DelImport(im_OnObjectExists); 

                        foreach (string fileName in ofd.FileNames)
                        {
                           Mapping objFromFile = null;

                           if (ofd.FilterIndex == 1)
                               objFromFile = ixneVio.BaseLib.XmlSerializer.Deserialize(fileName) as Mapping;
                           else if (ofd.FilterIndex == 2)
                               objFromFile = ixneVio.BaseLib.LazySerializer.Deserialize(fileName) as Mapping;
                           else
                               throw new Exception("Unable to load FilterIndex " + ofd.FilterIndex.ToString());

                           bool importExists = false;
                           _n = target as Node;

                           if (_n == null)
                               throw new Exception("Could not reference the current Node. ");

                           object objFromSys = null;
                           // Looks for a mapping with the same name in the node's Mappings and
                           // fills the import arguments and mode through ref parameters for
                           // LoadMapDef.
                           importExists = ImportExport.ImportExportHelpers.CheckIfObjectExists(_n.Mappings, "Name", objFromFile.Name, _app, ref objFromSys, ref _importEventArgs, ref _importMode, ref OnObjectExists, this);

                           // LoadMapDef reports failure with false, which becomes an exception
                           // that ends the import before Commit.
                           if (!CommandTools.LoadMapDef(_importEventArgs, _importMode, ref _md, ref objFromFile, _n, importExists, _app))
                               throw new Exception("Couldn't import MapDef. ");
                        }
                        // Detaches the handler after one target, and the break that follows stops
                        // processing at the first target.
                        OnObjectExists = null;
                        break;
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        public override bool CanExecute(ICommandContext context)
        {
            if (!base.CanExecute(context))
                return false;

            return true;
        }
        public override Image Image
        {
            get
            {
                return new Bitmap(typeof(ImportMapCommand), "images.TemplateImportWizard.png");
            }
        }

        /// <summary>
        /// Clears CommandTools.RememberArgState before passing the clash to the shared handler used
        /// by both import commands.
        /// </summary>
        private void im_OnObjectExists(object sender, ImportExport.ImportArgs args)
        {
            CommandTools.RememberArgState = false;
            CommandTools.ie_OnObjectExists(sender, args);
        }
    }
}
