/*
 * Imports entity type definitions from an XML dump into the TypeRepository selected in the GUI.
 * OnExecute gets a file name, ensures an active change set, and inside a single write transaction
 * hands an ImportExportRepository for the first target to CommandTools.LoadRepository with the
 * entitytype selector. When the importer reports an existing object, ier_OnObjectExists clears a
 * shared static flag and delegates to CommandTools. Errors inside the try are reported in a
 * message box.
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
  public class LoadEntityTypeCommand : CoreCommand
  {
    private static string _name = "Load EntityType";

    #region construction
    public LoadEntityTypeCommand( IMetaClass EntityTypeMetaClass )
      : base( _name, EntityTypeMetaClass )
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

      // Returning on null leaves change sets and transactions untouched.
      string inputFilename = FileTools.GetReadFileName( "EntityTypeDump.xml", "Select EntityType dump Filename" );
      if ( inputFilename == null )
      {
        return;
      }

      // A change set is started only if none is active already.
      if ( !Application.IsChangeSetActive )
      {
        Application.BeginChangeSet();
      }
      try
      {
        using ( ITransaction trans = Application.WriteTransaction() )
        {
          // Processes only the first target, because of the break below. With no targets, the
          // transaction is committed empty and no message appears.
          foreach ( object o in context.Targets )
          {
            TypeRepository repository = o as TypeRepository;
            if ( repository == null )
            {
              throw new Exception( "Could not reference the current TypeRepository. " );
            }
            ImportExportRepository ier = new ImportExportRepository( repository );
            if ( ier == null )
            {
              throw new Exception( "Could not create the ImportExport-Object. " );
            }
            // The handler is attached to the freshly created importer of this run only.
            ier.OnObjectExists += new DelImport( ier_OnObjectExists );
            if ( !CommandTools.LoadRepository( inputFilename, ier, repository, RepositotySubObject.entitytype ) )
            {
              throw new Exception( "Couldn't import EntityType. " );
            }
            System.Windows.Forms.MessageBox.Show( "Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information );
            break;
          }
          // Not reached when the loop throws; control passes to the catch with the transaction
          // uncommitted.
          trans.Commit();
        }
      }
      catch ( Exception exc )
      {
        System.Windows.Forms.MessageBox.Show( exc.Message, "ixneVio " + exc.Source, MessageBoxButtons.OK, MessageBoxIcon.Error );
      }

    }

    #region ICoreCommand implementation

    public override bool CanExecute( ICommandContext context )
    {
      if ( !base.CanExecute( context ) )
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Sets CommandTools.RememberArgState to false before each forward to the shared conflict
    /// handler.
    /// </summary>
    public void ier_OnObjectExists( object sender, ImportArgs args )
    {
      CommandTools.RememberArgState = false;
      CommandTools.ie_OnObjectExists( sender, args );
    }
    #endregion
    #endregion
    #endregion
  }
}
