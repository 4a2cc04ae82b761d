/*
 * Imports value providers from an XML dump into a Node or a LookupTableValueProvider selected in
 * the GUI. CanExecute and OnExecute both accept these two kinds of first target. OnExecute matches
 * exact types, wraps the target in an ImportExportValueProvider and passes it, with the chosen
 * file, to CommandTools.LoadValueProvider inside a write transaction under an active change set.
 * Conflicts with existing objects go through ievp_OnObjectExists to the shared CommandTools
 * handler, and failures inside the try show as a message box.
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
  public class LoadValueProviderCommand : CoreCommand
  {
    private static string _name = "Load ValueProvider";

    #region construction
    public LoadValueProviderCommand( IMetaClass valueProviderMetaClass )
      : base( _name, valueProviderMetaClass )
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

      // A null name ends the command before any change set is begun.
      string inputFilename = FileTools.GetReadFileName( "*ValueProvider*.xml", "Select ValueProvider dump Filename" );
      if ( inputFilename == null )
      {
        return;
      }

      // Joins an active change set or starts a new one.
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
            // Uses an exact GetType comparison. Instances of derived types leave obj null and hit
            // the exception below, although CanExecute uses is checks.
            if ( o.GetType() == typeof( LookupTableValueProvider ) )
            {
              obj = o as LookupTableValueProvider;
            }
            else if ( o.GetType() == typeof( Node ) )
            {
              obj = o as Node;
            }
            if ( obj == null )
            {
              throw new Exception( "Could not reference the current Node or current ValueProvider. " );
            }
            // Any exception from this constructor falls into the catch below.
            ImportExportValueProvider ievp = new ImportExportValueProvider( obj );
            ievp.OnObjectExists += new DelImport( ievp_OnObjectExists );
            if ( !CommandTools.LoadValueProvider( inputFilename, ievp ) )
            {
              throw new Exception( "Couldn't import ValuePrviders. " );
            }
            System.Windows.Forms.MessageBox.Show( "Load done", "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information );
            // Stops after the first target.
            break;
          }
          // Only reached when the import succeeded; an empty target list commits an unchanged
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
        // A new Bitmap is built from the embedded resource on every get.
        return new System.Drawing.Bitmap( typeof( LoadValueProviderCommand ), "images.TemplateImportWizard.png" );
      }
    }

    public override bool CanExecute( ICommandContext context )
    {
      if ( !base.CanExecute( context ) )
      {
        return false;
      }
      // An empty target list skips the loop and disables the command.
      foreach ( object o in context.Targets )
      {
        // Enabled only when the first target is a Node or a lookup table value provider.
        if ( !( o is Node ) && !( o is LookupTableValueProvider ) )
          break;
        return true;
      }
      return false;
    }
    #endregion

    /// <summary>
    /// Clears the shared static RememberArgState, then forwards the conflict to the CommandTools
    /// handler.
    /// </summary>
    void ievp_OnObjectExists( object sender, ImportArgs args )
    {
      CommandTools.RememberArgState = false;
      CommandTools.ie_OnObjectExists( sender, args );
    }
    #endregion
    #endregion
  }
}
