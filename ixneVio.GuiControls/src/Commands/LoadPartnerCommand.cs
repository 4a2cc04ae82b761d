/*
 * Imports trading partner data from an XML dump into a Partner or a Node selected in the GUI.
 * OnExecute accepts the first target only when its exact type is Partner or Node. It wraps that
 * target in an ImportExportPartner and passes it, with the chosen file, to
 * CommandTools.LoadPartner inside a write transaction under an active change set. CanExecute
 * enables the command only when the first target is a Node. Conflicts go through
 * iep_OnObjectExists, and errors inside the try end in an error message box.
 */
using System;
using System.Windows.Forms;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;
using ixneVio.Api;
using ixneVio.Data;
using Quavito.Eva.Gui;
using ixneVio.Data;
using ixneVio.ImportExport;
using ixneVio.GuiApi;


namespace ixneVio.GuiControls.Commands
{
  public class LoadPartnerCommand : CoreCommand
  {
    private static string _name = "Load Partner";

    #region construction
    public LoadPartnerCommand( IMetaClass partnerMetaClass )
      : base( _name, partnerMetaClass )
    {
    }

    #region properties
    public override string Name
    {
      get
      {
        return _name;
      }
    }
    #endregion

    #region method calls
    protected override void OnExecute( ICommandContext context, out ICommandInvocation invocation )
    {
      invocation = null;

      // Returns early on null, leaving change sets and transactions untouched.
      string inputFilename = FileTools.GetReadFileName( "*Partner*.xml", "Select Partner dump Filename" );
      if ( inputFilename == null )
      {
        return;
      }

      // An already active change set is reused; otherwise one is begun.
      if ( !Application.IsChangeSetActive )
      {
        Application.BeginChangeSet();
      }

      try
      {
        using ( ITransaction trans = Application.WriteTransaction() )
        {
          foreach ( object o in context.Targets )
          {
            object obj = null;
            // Compares with GetType equality rather than is. A subclass of Partner or Node leaves
            // obj null and triggers the exception below.
            if ( o.GetType() == typeof( Partner ) )
            {
              obj = o as Partner;
            }
            else if ( o.GetType() == typeof( Node ) )
            {
              obj = o as Node;
            }
            if ( obj == null )
            {
              throw new Exception( "Could not reference the current TradingPartner-Node or current TradingPartner. " );
            }
            ImportExportPartner iep = new ImportExportPartner( obj );
            if ( iep == null )
            {
              throw new Exception( "Could not create the ImportExport-Object. " );
            }
            // Subscribes on the importer created for this run only.
            iep.OnObjectExists += new DelImport( iep_OnObjectExists );
            if ( !CommandTools.LoadPartner( inputFilename, iep ) )
            {
              throw new Exception( "Couldn't import Partners. " );
            }
            System.Windows.Forms.MessageBox.Show( "Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information );
            // Only the first target is imported.
            break;
          }
          // Not reached when an exception is thrown above. An empty target list commits with no
          // message.
          trans.Commit();
        }
      }
      catch ( Exception exc )
      {
        System.Windows.Forms.MessageBox.Show( exc.Message, "ixneVio " + exc.Source, MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }

    #region ICoreCommand implementation

    public override System.Drawing.Image Image
    {
      get
      {
        // Constructs a new Bitmap from the embedded resource on each get.
        return new System.Drawing.Bitmap( typeof( LoadPartnerCommand ), "images.TemplateImportWizard.png" );
      }
    }

    public override bool CanExecute( ICommandContext context )
    {
      if ( !base.CanExecute( context ) )
      {
        return false;
      }
      // Looks only at the first target: a Node enables the command, and anything else or an empty
      // list disables it.
      foreach ( object o in context.Targets )
      {
        if ( !( o is Node ) )
          break;
        return true;
      }
      return false;
    }
    #endregion

    /// <summary>
    /// Resets the shared static RememberArgState to false before each forward to
    /// CommandTools.ie_OnObjectExists.
    /// </summary>
    void iep_OnObjectExists( object sender, ImportArgs args )
    {
      CommandTools.RememberArgState = false;
      CommandTools.ie_OnObjectExists( sender, args );
    }
    #endregion
    #endregion
  }
}
