/*
 * Starts the configurator from the executable's folder with plugins loaded, then runs the
 * command-line mode when arguments are given or the wizard window otherwise. Its return value is
 * the process exit code.
 */
namespace ixneVio.Configure
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    using ixneVio.Configure.ConfiguratorWizard;
    using ixneVio.BaseLib;

    internal class Configurator
    {
        [ STAThread ]
        private static int Main(string[] args)
        {
            string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            Environment.CurrentDirectory = path;
            PluginManager.Initialize();
            int rc = 0;
            // Any argument selects command mode. If the CommandMode constructor itself throws,
            // silentmode is still false, so a message box appears. If Run throws, rc stays 0 and
            // that is what gets returned.
            if (args.Length > 0)
            {
                bool silentmode = false;
                try
                {
                    CommandMode cm = new CommandMode(args);
                    silentmode = cm.SilentMode;
                    rc = cm.Run();
                }
                catch (Exception ex)
                {
                    if (silentmode)
                        return 15;
                    MessageBox.Show(ex.Message);
                }
                return rc;
            }
            Application.EnableVisualStyles();
            Application.DoEvents();
            Application.Run(new WizardMain());
            return rc;
        }
    }
}
