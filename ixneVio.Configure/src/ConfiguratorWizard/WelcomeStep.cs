using System.ComponentModel;
using ixneVio.GuiApi.Wizard;

namespace ixneVio.Configure.ConfiguratorWizard
{
	/// <summary>
	/// First page of the configurator. ConfigFileExists tells the later steps whether a saved wizard
	/// profile was found and loaded, so they show its values instead of their defaults.
	/// </summary>
	public class WelcomeStep : WizardBaseExteriorStep
	{
		private bool _configFileExists = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public WelcomeStep()
		{
			InitializeComponent();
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Size = new System.Drawing.Size(472, 120);
			this.Description.Text = "This wizard creates or upgrades the ixneVio database, creates the system node and its " +
				"administrator, imports templates and writes the connection into the configuration files. Click Next to continue.";
			// 
			// WelcomeStep
			// 
			this.Name = "WelcomeStep";
			this.NextStep = "SelectDBTypeStep";
			this.StepDescription = "Database and configuration setup";
			this.StepTitle = "Welcome to the ixneVio Configurator";
		}
		#endregion

		/// <summary>
		/// True when the wizard profile was found and loaded.
		/// </summary>
		public bool ConfigFileExists
		{
			get { return _configFileExists; }
			set { _configFileExists = value; }
		}
	}
}
