using System;
using System.Collections;
using System.Text;
using System.Diagnostics;
using System.Globalization;

using Quavito.Eva.Core.Persistence;
using Quavito.Services;
using Quavito.Services.Tracing;
namespace Quavito.Eva.Core.Persistence.Common
{
  /// <summary>
  /// Class for the central trace handling of the Goma.
  /// </summary>
  public sealed class GomaTrace
  {
    /// <summary>
    /// Only static members are exposed, so no instance is ever needed.
    /// </summary>
    private GomaTrace()
    {
    }

    #region Switches and tags

    private static readonly Hashtable _switches = Hashtable.Synchronized(new Hashtable());

    /// <summary>
    /// The switch "Quavito.Eva.Core.Persistence.<name>", created on first use; a switch without a
    /// configured level takes the level of its nearest configured parent name.
    /// </summary>
    private static QuavitoTraceSwitch GetSwitch(string name, string description)
    {
      QuavitoTraceSwitch traceSwitch = (QuavitoTraceSwitch)_switches[name];
      if (traceSwitch == null)
      {
        traceSwitch = new QuavitoTraceSwitch("Quavito.Eva.Core.Persistence." + name, description, name);
        _switches[name] = traceSwitch;
      }
      return traceSwitch;
    }

    public static QuavitoTraceSwitch TraceSwitch { get { return GetSwitch("Trace", "Persistence"); } }
    public static QuavitoTraceSwitch StartupSwitch { get { return GetSwitch("Startup", "Start of the persistence layer"); } }
    public static QuavitoTraceSwitch TraceHashCode { get { return GetSwitch("Trace.HashCode", "Hash codes of data and queries"); } }
    public static QuavitoTraceSwitch CallbackCall { get { return GetSwitch("Trace.Callback", "Callback calls"); } }
    public static QuavitoTraceSwitch CommitDataSwitch { get { return GetSwitch("Commit.Data", "Data of a commit"); } }
    public static QuavitoTraceSwitch TransactionChangeSetSwitch { get { return GetSwitch("Transaction.ChangeSet", "Change sets of transactions"); } }
    public static QuavitoTraceSwitch ChangeLogSwitch { get { return GetSwitch("ChangeLog", "Change log"); } }
    public static QuavitoTraceSwitch ChangeLogDeletorSwitch { get { return GetSwitch("ChangeLog.Deletor", "Deletion in the change log"); } }
    public static QuavitoTraceSwitch ChangeLogEvaluatorSwitch { get { return GetSwitch("ChangeLog.Evaluator", "Evaluation of the change log"); } }
    public static QuavitoTraceSwitch CachingSwitch { get { return GetSwitch("Caching", "Caching"); } }
    public static QuavitoTraceSwitch CachingUserCacheSwitch { get { return GetSwitch("Caching.UserCache", "User caches"); } }
    public static QuavitoTraceSwitch CachingTimedCacheSwitch { get { return GetSwitch("Caching.TimedCache", "Timed caches"); } }
    public static QuavitoTraceSwitch CachingReloadInstanceSwitch { get { return GetSwitch("Caching.ReloadInstance", "Reload of cached instances"); } }
    public static QuavitoTraceSwitch CacheAccessQuerySwitch { get { return GetSwitch("CacheAccess.Query", "Queries answered from the cache"); } }
    public static QuavitoTraceSwitch AdapterAccessReadSwitch { get { return GetSwitch("AdapterAccess.Read", "Reads through the adapter"); } }
    public static QuavitoTraceSwitch AdapterAccessInsertSwitch { get { return GetSwitch("AdapterAccess.Insert", "Inserts through the adapter"); } }
    public static QuavitoTraceSwitch AdapterAccessUpdateSwitch { get { return GetSwitch("AdapterAccess.Update", "Updates through the adapter"); } }
    public static QuavitoTraceSwitch AdapterAccessDeleteSwitch { get { return GetSwitch("AdapterAccess.Delete", "Deletes through the adapter"); } }

    public const string AdapterAccessTag = "AdapterAccess";
    public const string ChangeLogDeletorTag = "Deletor";

    /// <summary>
    /// Every this many created objects a commit writes a progress line; 0 writes none.
    /// </summary>
    public static int TraceCreatedObjectNumber { get; set; }

    /// <summary>
    /// The oid of the data, with its hash code when TraceHashCode is verbose.
    /// </summary>
    public static string TraceIdValue(Data data)
    {
      string id = data.OidValue != null ? data.OidValue.ToString() : "";
      if (TraceHashCode.TraceVerbose)
        id = id + " (" + data.GetHashCode().ToString(CultureInfo.CurrentCulture) + ")";
      return id;
    }

    /// <summary>
    /// Class name and id of the data.
    /// </summary>
    public static string TraceObject(Data data)
    {
      return data.MetaClass.Name + " " + TraceIdValue(data);
    }

    #endregion

    /// <summary>
    /// Write data after calling Data.Update() or Data.Insert() with the query object.
    /// If the query is null an insert is traced.
    /// </summary>
    public static void TraceRowUpdateInsert(Data data, Criterions.QueryElement queryElement, string tag)
    {
      MetaClass mc = data.MetaClass;
      StringBuilder msg = new StringBuilder();

      if (queryElement == null)
      {
        msg.Append("Insert data;");
      }
      else
      {
        msg.Append("Update data;");
        msg.Append("with query; ");
        queryElement.TraceInfo(msg);
      }
      msg.Append(" Modified Fields; ");

      foreach (MetaField field in mc.Fields)
      {
        if (data.IsModified(field) && field.Column != null)
        {
          msg.Append(field.Name);
          msg.Append("='");
          object rawData = data.GetRawData(field);
          if (rawData == null)
          {
            msg.Append("null");
          }
          else
          {
            msg.Append(rawData.ToString());
            // For reference fields the full type name of the referenced class follows the raw
            // value inside the quotes.
            if (field.MetaReference != null)
            {
              msg.Append(", ");
              msg.Append(field.MetaReference.ReferencedClass.Type.FullName);
            }
          }
          msg.Append("'");
        }
      }
      // WriteData prefixes the class name and oid, so the message starts right after that header.
      WriteData(data, msg.ToString(), tag);
    }
 
    /// <summary>
    /// Trace an exception
    /// </summary>
    public static void TraceError(string message, System.Exception ex)
    {
      // Only exceptions of this exact family get the inner exception message traced; any other
      // exception shows its own message only.
      Quavito.Services.Exceptions.Exception gomaEx = ex as Quavito.Services.Exceptions.Exception;
 
      FinalWriteLine(message, "Error");
 
      if (gomaEx == null)
      {
        QuavitoTrace.WriteLine("  Ex.Message: " + ex.Message, "Error");
      }
      else
      {
        QuavitoTrace.WriteLine("  Quavito.Services.Exceptions.Exception.Message: " + gomaEx.Message, "Error");
        QuavitoTrace.WriteLine("  InnerException: " + (gomaEx.InnerException != null ? gomaEx.InnerException.Message : "null"), "Error");
      }
 
      // Type and stack trace lines are written without the Error category, unlike the lines around
      // them.
      QuavitoTrace.WriteLine("  Type: " + ex.GetType().ToString());
 
      QuavitoTrace.WriteLine("-------- Begin Stack Trace ------------------", "Error");
      QuavitoTrace.WriteLine(ex.StackTrace);
      QuavitoTrace.WriteLine("-------- End Stack Trace ------------------", "Error");
      // Flushing here makes the error output reach the listeners even if the process ends right
      // after.
      Trace.Flush();
    }
 
    /// <summary>
    /// Trace the data with a short header.
    /// </summary>
    public static void WriteData(Data data, string message, string category)
    {
      string name = "Type: " + data.MetaClass.Name;
      // The hash code is added only when the verbose flag of the switch is set.
      if (GomaTrace.TraceHashCode.TraceVerbose)
        name = name + "; Data HashCode/Oid: " + data.GetHashCode().ToString(CultureInfo.CurrentCulture);


      // An empty oid still writes "; ;" so every header has the same number of separators.
      if (data.OidValue != null)
        name = name + "; " + data.OidValue.ToString() + ";";
      else
        name = name + "; ;";

      FinalWriteLine(name + message, category);
    }
 
 
    /// <summary>
    /// Nutzung der Category für GomaTrace.TraceSwitch (siehe TraceLevel)
    /// </summary>
    public static void WriteLine(Context context, string message, string category)
    {
      if (context == null)
      {
        // Without a context the message still starts with "; " so the columns line up with context
        // output.
        FinalWriteLine("; " + message, category);
      }
      else
      {
        FinalWriteLine("Context: " + context.Name + " (" + context.GetHashCode() + ") ; " + message, category);
      }
    }
 
    /// <summary>
    /// Nutzung der Category für GomaTrace.TraceSwitch (siehe TraceLevel)
    /// </summary>
    public static void WriteLine(Context context, string message)
    {
      // An empty category is passed on as it stands.
      WriteLine(context, message, "");
    }
 
    /// <summary>
    /// Nutzung der Category für GomaTrace.TraceSwitch (siehe TraceLevel)
    /// </summary>
    public static void WriteLine(string message)
    {
      FinalWriteLine(message, "Info");
    }
    
    /// <summary>
    /// Final output function.
    /// </summary>
    private static void FinalWriteLine(string message, string category)
    {
      // Every output of this class passes through here, so a change of sink only needs this line.
      QuavitoTrace.WriteLine(message, category);
    }
 
    /// <summary>
    /// Nutzung der Category für GomaTrace.TraceSwitch (siehe TraceLevel)
    /// </summary>
    public static void WriteLine(string message, string category)
    {
      WriteLine(null, message, category);
    }
 
    /// <summary>
    /// Write a error message and flush the trace.
    /// </summary>
    public static void WriteError(string message)
    {
      // Only ApplicationException is swallowed; other exceptions from tracing still propagate.
      try
      {
        FinalWriteLine(message, "Error");
        Trace.Flush();
      }
      catch (ApplicationException)
      {
      }
    }
 
    /// <summary>
    /// Write a exit message and flush the trace.
    /// </summary>
    public static void WriteExit(string message)
    {
      try
      {
        FinalWriteLine(message, "Exit");
        Trace.Flush();
      }
      catch (ApplicationException)
      {
      }
    }
 
    /// <summary>
    /// Write a enter message and flush the trace.
    /// </summary>
    public static void WriteEnter(string message)
    {
      try
      {
        FinalWriteLine(message, "Enter");
        Trace.Flush();
      }
      catch (ApplicationException)
      {
      }
    }
 
    /// <summary>
    /// Unlike TraceRowUpdateInsert, this lists modified fields without a column too and reads
    /// values through the indexer, not the raw data.
    /// </summary>
    internal static void TraceInsert(Data data, string category)
    {
      StringBuilder msg = new StringBuilder();
      msg.Append(" Modified Fields:");
      foreach (MetaField field in data.MetaClass.Fields)
      {
        if (data.IsModified(field))
        {
          msg.Append(field.Name);
          msg.Append("='");
          msg.Append(data[field] == null ? "null" : data[field].ToString());
          msg.Append("' ");
        }
      }
      WriteData(data, msg.ToString(), category);
    }
  }
}
