/*
 * Reads lookup values from a semicolon-separated CSV file and books them into the node behind the
 * lookup table selected in the GUI. OnExecute picks the file and parses it with
 * GetMapObjectDocument into a MapObjectDocument. It then ensures a change set and, inside a write
 * transaction, passes the document's root instance to LookupValueItemServices along with the log
 * context from Log. Success and failure both end in a message box, and the wait cursor is reset in
 * a finally block.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quavito.Services.Commands;
using Quavito.Eva.Core;
using System.IO;
using Quavito.Eva.Core.Commands;
using ixneVio.Api;
using ixneVio.Data;
using Quavito.Eva.Gui;
using ixneVio.Data;
using ixneVio.ClassLib.Maps;
using ixneVio.ClassLib;
using ixneVio.BaseLib;
using FileTools = ixneVio.GuiApi.FileTools;
using ixneVio.GuiApi;

namespace ixneVio.GuiControls.Commands
{
  public class LoadBackendLookupValuesCommand : CoreCommand, ILoggingObject
  {
    /// <summary>
    /// Created on the first read of Log unless a context was assigned through the setter first.
    /// </summary>
    private ILogContext _lc;
    /// <summary>
    /// Holds the target of the last run; it is written and read only inside OnExecute.
    /// </summary>
    private LookupTable _lt;

    #region construction
    public LoadBackendLookupValuesCommand( IMetaClass lookupTableMetaClass )
      : base( "Load LookupValues from CSV file", lookupTableMetaClass )
    {
    }

    #region properties
    public override string Name
    {
      get
      {
        return "Load LookupValues from CSV file";
      }
    }
    #endregion

    #region method calls
    protected override void OnExecute( ICommandContext context, out ICommandInvocation invocation )
    {
      invocation = null;

      string csvFile = FileTools.GetReadFileName( "*.csv", "Select CSV-File" );
      if ( csvFile == null )
      {
        return;
      }

      // Parsing runs before the change set and transaction and outside the try. A read error or a
      // null document therefore propagates to the caller instead of showing a message box.
      MapObjectDocument mod = GetMapObjectDocument( csvFile );
      if ( mod == null )
      {
        throw new Exception( "Could not reference current MapObjectDocument. " );
      }

      if ( !Application.IsChangeSetActive )
      {
        Application.BeginChangeSet();
      }

      using ( ITransaction trans = Application.WriteTransaction() )
      {
        // Carries the text shown in the message box; nothing reads it after the try.
        string result = string.Empty;

        try
        {
          foreach ( object o in context.Targets )
          {
            _lt = o as LookupTable;
            if ( _lt == null )
            {
              throw new Exception( "Could not reference current LookupTable-Object. " );
            }

            // Set for the target being booked and reset in the finally block, whether booking
            // succeeds or throws.
            Cursor.Current = Cursors.WaitCursor;

            Node node = _lt.LookupTableType.Node;
            if ( node == null )
            {
              throw new Exception( "Could not reference current Node. " );
            }
            // Log creates its context on first use, so booking output goes to that command-wide
            // context.
            LookupValueItemServices services = new LookupValueItemServices( node, Log );
            // If the root instance is not a LookupValueDocument, the as-cast passes null to the
            // service.
            services.BookLookupValueItemDocument( mod.Root.Instance as LookupValueDocument );

            // Only the first LookupTable target is booked.
            break;
          }

          result = "Load done. ";
          System.Windows.Forms.MessageBox.Show( result, "ixneVio", MessageBoxButtons.OK, MessageBoxIcon.Information );
        }
        catch ( Exception exc )
        {
          result = exc.Message;
          System.Windows.Forms.MessageBox.Show( result, "ixneVio " + exc.Source, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }
        finally
        {
          Cursor.Current = Cursors.Default;
        }
        // Commit sits after the try, catch and finally, so it is called even when an error was
        // reported in the message box.
        trans.Commit();
      }
    }

    /// <summary>
    /// Opens the file with File.OpenRead, decodes it with the system default encoding, splits
    /// fields on semicolons and takes the record tag from position 0. It returns the first record
    /// read as a LookupValueDocument, or null when that record is not a MapObjectDocument.
    /// </summary>
    private MapObjectDocument GetMapObjectDocument( string csvFile )
    {
      SDFObjectReaderEx reader = new SDFObjectReaderEx();
      reader.Initialize( File.OpenRead( csvFile ), System.Text.Encoding.Default );
      reader.SeperatorType = SdfSeperator.Semicolon;
      reader.RecordTagPosition = 0;
      return reader.ReadNextObject( typeof( LookupValueDocument ) ) as MapObjectDocument;
    }

    #region ICommand implementation
    public override bool CanExecute( ICommandContext context )
    {
      if ( !base.CanExecute( context ) )
      {
        return false;
      }

      return true;
    }
    #endregion
    #endregion
    #endregion

    #region interface implementation
    #region ILoggingObject Members
    /// <summary>
    /// Creates a log context lazily on the first get. Assigning null makes the next get create a
    /// new one.
    /// </summary>
    public ILogContext Log
    {
      get
      {
        if ( _lc == null )
        {
          _lc = LogMan.CreateLogContext( "Load LookupValues from CSV file", "" );
        }
        return _lc;
      }
      set
      {
        _lc = value;
      }
    }
    #endregion
    #endregion
  }
}
