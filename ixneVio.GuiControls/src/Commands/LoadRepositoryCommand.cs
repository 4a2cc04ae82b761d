/*
 * Imports a whole repository from an XML dump below a Node chosen in the GUI. OnExecute first
 * passes the chosen file to CommandTools.InsertRepositoryListTagWithNameAndPublic. Then, inside a
 * write transaction, it wraps the first target Node in an ImportExportRepository and calls
 * CommandTools.LoadRepository with no TypeRepository and the none selector. CanExecute enables the
 * command only when the first target is a Node, and import conflicts go through
 * ier_OnObjectExists.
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
  public class LoadRepositoryCommand : CoreCommand
  {
    private static string _name = "Load Repository";

    #region construction
    public LoadRepositoryCommand( IMetaClass repositoryMetaClass )
      : base( _name, repositoryMetaClass )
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

      // On null, nothing else runs.
      string inputFilename = FileTools.GetReadFileName( "*Repository*.xml", "Select Repository dump Filename" );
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
        // Runs before the transaction opens but inside the try. Its exceptions reach the error
        // message box, and no transaction has been created at that point.
        CommandTools.InsertRepositoryListTagWithNameAndPublic( inputFilename );

        using ( ITransaction trans = Application.WriteTransaction() )
        {
          foreach ( object o in context.Targets )
          {
            // Uses as rather than an exact type test, so subclasses of Node are accepted here.
            Node node = o as Node;
            if ( node == null )
            {
              throw new Exception( "Could not reference the current Channels-Node. " );
            }
            ImportExportRepository ier = new ImportExportRepository( node );
            if ( ier == null )
            {
              throw new Exception( "Could not create the ImportExport-Object. " );
            }
            ier.OnObjectExists += new DelImport( ier_OnObjectExists );
            // The importer here is built from the node, and the call passes null for the
            // repository and RepositotySubObject.none.
            if ( !CommandTools.LoadRepository( inputFilename, ier, null, RepositotySubObject.none ) )
            {
              throw new Exception( "Couldn't import Repository. " );
            }
            System.Windows.Forms.MessageBox.Show( "Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information );
            // Only the first target is loaded.
            break;
          }
          // Not reached if the import throws; with no targets, it commits an unchanged
          // transaction.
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
        // A new Bitmap is built from the embedded resource on each get.
        return new System.Drawing.Bitmap( typeof( LoadRepositoryCommand ), "images.TemplateImportWizard.png" );
      }
    }

    public override bool CanExecute( ICommandContext context )
    {
      if ( !base.CanExecute( context ) )
      {
        return false;
      }
      // Returns on the first target: true for a Node, false for anything else, and false for an
      // empty list.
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
    /// Sets the static RememberArgState to false, then forwards the conflict to
    /// CommandTools.ie_OnObjectExists.
    /// </summary>
    public void ier_OnObjectExists( object sender, ImportArgs args )
    {
      CommandTools.RememberArgState = false;
      CommandTools.ie_OnObjectExists( sender, args );
    }
    #endregion
    #endregion
  }
}
