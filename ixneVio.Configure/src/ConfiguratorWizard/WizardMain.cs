using System.ComponentModel;
using System.IO;
using ixneVio.GuiApi.Wizard;

namespace ixneVio.Configure.ConfiguratorWizard
{
	/// <summary>
	/// The configurator wizard: its steps, keyed by class name, and the wizard profile that keeps the
	/// answers of the last run.
	/// </summary>
	public class WizardMain : WizardBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public WizardMain()
		{
			InitializeComponent();
			AddStep(new WelcomeStep());
			AddStep(new SelectDBTypeStep());
			AddStep(new SetConnectionMSSQL());
			AddStep(new SetConnectionSQLite());
			AddStep(new SetMetadataStep());
			AddStep(new SetUserPw());
			AddStep(new ImportSampleData());
			AddStep(new StartTemplateWizard());
			AddStep(new WriteConfigurationFile());
			AddStep(new FinishStep());
			// The profile is read after all steps are added, because the profiler collects the
			// marked properties of the steps present when it is created.
			ConfigFileName = "ixneVio/ixneVio.Configure.xml";
			(GetStep("WelcomeStep") as WelcomeStep).ConfigFileExists = File.Exists(FullConfigFilePath);
			LoadProfile();
			GetStep("FinishStep").ValidateStep += new CancelEventHandler(FinishStep_ValidateStep);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.ClientSize = new System.Drawing.Size(488, 355);
			this.Name = "WizardMain";
			this.Text = "ixneVio Configurator";
		}
		#endregion

		private void FinishStep_ValidateStep(object sender, CancelEventArgs e)
		{
			SaveProfile();
		}
	}
}
