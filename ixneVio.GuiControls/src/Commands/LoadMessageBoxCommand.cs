/*
 * Imports message box definitions from an XML dump into a node chosen in the GUI. CanExecute
 * enables the command only when the first target is a Node. OnExecute resolves a Node either from
 * a Node target or from a MessageBox target's Node, then wraps it in an ImportExportMessageBox.
 * That importer and the chosen file go to CommandTools.LoadMessageBox inside one write
 * transaction. Conflicts pass through iem_OnObjectExists to the shared CommandTools handler, and
 * failures inside the try appear in a message box.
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
  public class LoadMessageBoxCommand : CoreCommand
  {
    private static string _name = "Load MessageBox";

    #region construction
    public LoadMessageBoxCommand( IMetaClass mbMetaClass )
      : base( _name, mbMetaClass )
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

      // A null file name ends the command before any change set is started.
      string inputFilename = FileTools.GetReadFileName( "*Messagebox*.xml", "Select MessageBox dump Filename" );
      if ( inputFilename == null )
      {
        return;
      }

      // Begins a change set only when none is active.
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
            Node node = null;
            // Uses an exact runtime type comparison, so an instance of a type derived from
            // MessageBox or Node matches neither branch and reaches the null check below.
            if ( o.GetType() == typeof( ixneVio.Data.MessageBox ) )
            {
              node = ( o as ixneVio.Data.MessageBox ).Node;
            }
            else if ( o.GetType() == typeof( Node ) )
            {
              node = ( o as Node );
            }
            if ( node == null )
            {
              throw new Exception( "Could not reference the current Node. " );
            }
            ImportExportMessageBox iemb = new ImportExportMessageBox( node );
            if ( iemb == null )
            {
              throw new Exception( "Could not create the ImportExport-Object. " );
            }
            // The handler belongs to this run's new importer only.
            iemb.OnObjectExists += new DelImport( iem_OnObjectExists );
            if ( !CommandTools.LoadMessageBox( inputFilename, iemb ) )
            {
              throw new Exception( "Couldn't import MessageBoxes. " );
            }
            System.Windows.Forms.MessageBox.Show( "Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information );
            // Stops after the first target.
            break;
          }
          // Skipped when anything above throws. With no targets, it commits without showing a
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
        // A new Bitmap is built from the embedded resource on every get.
        return new System.Drawing.Bitmap( typeof( LoadMessageBoxCommand ), "images.TemplateImportWizard.png" );
      }
    }

    public override bool CanExecute( ICommandContext context )
    {
      if ( !base.CanExecute( context ) )
      {
        return false;
      }
      // Decides on the first target alone: true if it is a Node, false otherwise, and false when
      // there are no targets.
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
    /// Clears the static RememberArgState flag, then forwards the conflict to the shared handler.
    /// </summary>
    void iem_OnObjectExists( object sender, ImportArgs args )
    {
      CommandTools.RememberArgState = false;
      CommandTools.ie_OnObjectExists( sender, args );
    }
    #endregion
    #endregion
  }
}
