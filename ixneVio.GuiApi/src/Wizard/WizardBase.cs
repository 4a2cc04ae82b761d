/*
 * Extends a TSWizards wizard with step registration by class name and with saving and loading of
 * wizard state through a config file. The file path combines a special folder and a file name.
 * LoadProfile and SaveProfile pass that path to FileTools.CheckCreatePath and then to a
 * WizardProfiler that is created on first use. Set ConfigFileName before either call, because the
 * path uses it as is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ixneVio.BaseLib;
using TSWizards;
using ixneVio.Data;

namespace ixneVio.GuiApi.Wizard
{
    public class WizardBase : BaseWizard
    {
        private System.ComponentModel.IContainer components;
        private WizardProfiler _profiler;
        private string _configFileName;
        /// <summary>
        /// Defaults to the per-user roaming application data folder.
        /// </summary>
        private Environment.SpecialFolder _configFolder = Environment.SpecialFolder.ApplicationData;
        public WizardBase()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        private void InitializeComponent()
        {
            this.wizardTop.Name = "wizardTop";
            this.cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cancel.Name = "cancel";
            this.back.Name = "back";
            this.next.Name = "next";
            this.panelStep.BackColor = SystemColors.Control;
            this.panelStep.DockPadding.All = 8;
            this.panelStep.Location = new Point( 0, 66 );
            this.panelStep.Name = "panelStep";
            this.panelStep.Size = new Size( 488, 249 );
            this.AutoScaleBaseSize = new Size( 5, 13 );
            this.ClientSize = new Size( 488, 355 );
            this.Name = "WizardBase";
            this.SizeGripStyle = SizeGripStyle.Show;
        }

        /// <summary>
        /// Hidden from the designer's property grid, and it returns the base collection unchanged.
        /// </summary>
        [Browsable(false)]
        new public WizardStepDictionary Steps
        {
            get { return base.Steps; }
        }

        public string ConfigFileName
        {
            get { return _configFileName; }
            set { _configFileName = value; }
        }

        public Environment.SpecialFolder ConfigFolder
        {
            get { return _configFolder; }
            set { _configFolder = value; }
        }

        public virtual string FullConfigFilePath
        {
            // For example, folder "C:\Data" and file "w.cfg" give "C:\Data/w.cfg".
            get { return Environment.GetFolderPath(ConfigFolder) + 
                      "/" + ConfigFileName; }
        }

        public virtual void AddStep( BaseStep step )
        {
            // Uses the step's runtime class name as its key, so two steps of the same class get
            // the same key.
            AddStep( step.GetType().Name, step );
        }

        public virtual void LoadProfile()
        {
            BaseLib.FileTools.CheckCreatePath( FullConfigFilePath, false );
            Profiler.Load( FullConfigFilePath );
        }

        public virtual void SaveProfile()
        {
            BaseLib.FileTools.CheckCreatePath( FullConfigFilePath, false );
            Profiler.Save( FullConfigFilePath );
        }

        public WizardProfiler Profiler
        {
            get
            {
                // Builds the profiler on first access with this wizard as its owner, so setting
                // the property to null makes the next read build a new one.
                if ( _profiler == null)
                    _profiler = new WizardProfiler( this );
                return _profiler;
            }
            set { _profiler = value; }
        }
    }
}
