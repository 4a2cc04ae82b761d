/*
 * Lets the user move a selected location to another partner through the LocationPartnerSelection
 * dialog, inside a write transaction. Only the first target is handled. If that location is its
 * partner's main location, a temporary main location is created and committed first, and a fresh
 * transaction is opened before the dialog runs. Any exception is shown in a message box instead of
 * being passed on.
 */
using Quavito.Eva.Core.Commands;
using System;
using Quavito.Eva.Core;
using ixneVio.Data;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Windows.Forms;

using ixneVio.GuiControls.Controls;


namespace ixneVio.GuiControls.Commands
{
    public class ChangeLocationPartner : CoreCommand
    {
        /// <summary>
        /// The same string is passed to the base constructor and returned by Name.
        /// </summary>
        private static string _name = "Change Location's Partner";
        public ChangeLocationPartner(IMetaClass locationMetaClass) : base(_name, locationMetaClass)
        {
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        protected override void OnExecute(Quavito.Services.Commands.ICommandContext context, out Quavito.Services.Commands.ICommandInvocation invocation)
        {
            invocation = null;
            // Not in a using block because the transaction is replaced below; it is disposed
            // in the finally block.
            ITransaction transaction = null;

            try
            {
                transaction = Application.WriteTransaction();
                Location currentLoc;

                // The break after the dialog means only the first target is processed. An empty
                // selection goes straight to the final commit.
                foreach (object objActive in context.Targets)
                {
                    currentLoc = objActive as Location;
                    if (null == currentLoc)
                        throw new Exception("Can't get an instance of location object in \"ChangeLocationPartner.OnExecute\". ");

                    // A main location is replaced first. A new location named TempLoc on the same
                    // partner becomes the main location, so the selected one can then be moved.
                    if (currentLoc == currentLoc.Partner.MainLocation)  // Main locations cannot be moved
                    {
                        string sMsg = string.Format("Main-Locations could not been moved. A new temporary Location is created and set to Main-Location.");
                       MessageBox.Show(sMsg, "ixneVio.ChangeLocationPartner", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // We have to create a new main-location to be able to continue
                        Location loc = currentLoc.Partner.CreateLocation();
                        loc.Name = "TempLoc";
                        loc.Partner.SetMainLocation(loc);

                        // Commit changes. Otherwise we get an error.
                        transaction.Commit();
                        transaction.Dispose();
                        Application.ClearCaches();
                        transaction = Application.WriteTransaction();
                    }
                    LocationPartnerSelection selDlg = new LocationPartnerSelection();
                    selDlg.PartnerLocation = currentLoc;
                    selDlg.ShowDialog();
                    break;  // Because we allow multiple selection, but the import should be for a single object.
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message +" ChangeLocationPartner.OnExecute ", "ixneVio.ChangeLocationPartner", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after both success and error. After an exception the transaction is
                // disposed without a commit.
                if (transaction != null)
                    transaction.Dispose();
            }
        }


        public override bool CanExecute(Quavito.Services.Commands.ICommandContext context)
        {
            // Adds no checks of its own, so the result always equals the base check.
            if (!base.CanExecute(context))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
