/*
 * Runs a one-step wizard that imports every recognised template file of a chosen folder into
 * WizardNode. Typing a path or browsing to one refills the list view from GetTemplates, which
 * groups the files by the type ImportTemplateService reports, in ImportOrder, and sorts them by
 * ordinal name within each type. Validating the step calls ImportTemplates, which imports each
 * file in its own write transaction. An exception shows its message and cancels the step, and
 * files committed before it stay imported.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using ixneVio.GuiApi.Wizard;
using ixneVio.GuiControls.Commands;
using ixneVio.ImportExport;

namespace ixneVio.GuiControls.Wizards.Import
{
	/// <summary>
	/// Imports the template files of a folder (definitions exported to XML, .emapxml maps and
	/// .ejobxml jobs) into WizardNode, in the order their dependencies need: message boxes,
	/// repositories and channels before the partners, maps and jobs that use them. An object that
	/// exists already is asked about (ImportMessageBox).
	/// </summary>
	public class TemplateImportMain : WizardBase
	{
		/// <summary>
		/// Dependencies come first: a type's files are imported only after the files of every type
		/// listed before it. The strings must equal what ImportTemplateService.GetType returns, and
		/// a file whose type is not listed is never shown or imported.
		/// </summary>
		private static readonly string[] ImportOrder = {
			"ExternalMessageBox", "ExternalTypeRepository", "ExternalChannel", "ExternalValueProvider",
			"ExternalLookupTableType", "ExternalLookupTable", "Map", "ExternalVarDef",
			"ExternalPartner_Template", "ExternalPartner_TradingPartner", "ExternalPartner_SystemPartner",
			"Job", "ExternalEventListerner" };

		private ixneVio.Data.Application _app;
		private Node _wizardNode;
		/// <summary>
		/// One service both classifies the files and imports them.
		/// </summary>
		private ImportTemplateService _its = new ImportTemplateService();
		private WizardInteriorStepBase _stepFiles;
		private TextBox _tbFolder;
		private Button _btnBrowse;
		private ListView _lvFiles;

		public TemplateImportMain(ixneVio.Data.Application app)
		{
			_app = app;
			_stepFiles = new WizardInteriorStepBase();
			_tbFolder = new TextBox();
			_btnBrowse = new Button();
			_lvFiles = new ListView();
			_tbFolder.SetBounds(8, 40, 360, 20);
			_tbFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_tbFolder.TextChanged += new EventHandler(_tbFolder_TextChanged);
			_btnBrowse.SetBounds(376, 38, 80, 23);
			_btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnBrowse.Text = "Browse...";
			_btnBrowse.Click += new EventHandler(_btnBrowse_Click);
			_lvFiles.SetBounds(8, 68, 448, 160);
			_lvFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_lvFiles.View = System.Windows.Forms.View.Details;
			_lvFiles.Columns.Add("File", 280, HorizontalAlignment.Left);
			_lvFiles.Columns.Add("Type", 160, HorizontalAlignment.Left);
			_stepFiles.Controls.AddRange(new Control[] { _tbFolder, _btnBrowse, _lvFiles });
			_stepFiles.StepTitle = "Template import";
			_stepFiles.StepDescription = "Choose the folder that holds the templates.";
			_stepFiles.Description.Text = _stepFiles.StepDescription;
			_stepFiles.NextStep = "FINISHED";
			// The import runs from the step's validation, so a failure keeps the wizard on this
			// step.
			_stepFiles.ValidateStep += new System.ComponentModel.CancelEventHandler(_stepFiles_ValidateStep);
			AddStep("SelectTemplates", _stepFiles);
			this.Text = "Template import";
		}

		public Node WizardNode
		{
			get { return _wizardNode; }
			set { _wizardNode = value; }
		}

		private void _btnBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = _tbFolder.Text;
			if (fbd.ShowDialog(this) == DialogResult.OK)
				_tbFolder.Text = fbd.SelectedPath;
		}

		private void _tbFolder_TextChanged(object sender, EventArgs e)
		{
			_lvFiles.Items.Clear();
			// Runs on every keystroke, so each partial path re-reads the folder; a path that
			// doesn't exist just empties the list.
			foreach (FileInfo fi in GetTemplates())
				_lvFiles.Items.Add(new ListViewItem(new string[] { fi.Name, _its.GetType(fi) }));
		}

		/// <summary>
		/// The template files of the folder in import order; files of other types are left out.
		/// </summary>
		public ArrayList GetTemplates()
		{
			ArrayList files = new ArrayList();
			if (!Directory.Exists(_tbFolder.Text)) return files;
			FileInfo[] all = new DirectoryInfo(_tbFolder.Text).GetFiles();
			// Ordinal comparison fixes the order within a type, e.g. "B.xml" comes before "a.xml"
			// because uppercase letters have lower codes.
			Array.Sort(all, delegate(FileInfo a, FileInfo b) { return string.Compare(a.Name, b.Name, StringComparison.Ordinal); });
			// The outer loop runs over types and the inner one over files, so each file appears
			// once, under its own type; with a Map file a and an ExternalChannel file b, the
			// result is b, a.
			foreach (string type in ImportOrder)
				foreach (FileInfo fi in all)
					if (_its.GetType(fi) == type) files.Add(fi);
			return files;
		}

		public void ImportTemplates()
		{
			// The flag stays on for the whole run and is reset in finally, even when an import
			// throws.
			CommandTools.RememberArgState = true;
			try
			{
				foreach (FileInfo fi in GetTemplates())
				{
					// One transaction per file: Commit runs only after ImportFile returns, so a
					// throwing file leaves the using block without Commit while earlier files are
					// already committed.
					using (Quavito.Eva.Core.ITransaction trans = _app.WriteTransaction())
					{
						ImportFile(_its.GetType(fi), fi.FullName);
						trans.Commit();
					}
				}
			}
			finally
			{
				CommandTools.ResetRemenberArgState();
			}
		}

		private void ImportFile(string type, string path)
		{
			// Every import in this wizard uses the withEvents mode.
			ImportExportRepository.Mode mode = ImportExportRepository.Mode.withEvents;
			switch (type)
			{
				case "ExternalMessageBox": _its.ImportMessageBox(_wizardNode, path, mode); break;
				case "ExternalTypeRepository": _its.ImportTypeRepository(_wizardNode, path, mode); break;
				case "ExternalChannel": _its.ImportChannel(_wizardNode, path, mode); break;
				case "ExternalValueProvider": _its.ImportValueProvider(_wizardNode, path, mode); break;
				case "ExternalLookupTableType": _its.ImportLookupTableType(_wizardNode, path, mode); break;
				case "ExternalLookupTable": _its.ImportLookupTable(_wizardNode, path, mode); break;
				case "Map": _its.ImportMap(_wizardNode, path, mode); break;
				case "ExternalVarDef": _its.ImportVarDef(_wizardNode, path, mode); break;
				case "Job": _its.ImportJob(_wizardNode, path, mode); break;
				case "ExternalEventListerner": _its.ImportEL(_wizardNode, path, mode); break;
				// The three ExternalPartner_ types all come here.
				default: _its.ImportPartner(_wizardNode, path, mode); break;
			}
		}

		private void _stepFiles_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				ImportTemplates();
			}
			catch (Exception ex)
			{
				// The exception text is shown, and cancelling the validation stops the wizard from
				// moving on.
				MessageBox.Show(ex.Message, "Template import");
				e.Cancel = true;
			}
		}
	}
}
