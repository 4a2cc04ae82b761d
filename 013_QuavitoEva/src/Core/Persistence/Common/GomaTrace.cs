using System;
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
    public static void TraceError(string message, Exception ex)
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
      if (Persistence.GomaTrace.TraceHashCode.TraceVerbose)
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
