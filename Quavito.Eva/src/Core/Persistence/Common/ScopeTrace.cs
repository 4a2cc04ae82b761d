using System;
using System.Diagnostics;
using Quavito.Services;

namespace Quavito.Eva.Core.Persistence.Common
{

    /// <summary>
    /// Wraper for a pair of trace calls to indicate the the scoping of code
    /// </summary>
    /// <remarks>
    ///   Typical usage: at the first lines of a code block (method/if/...)
    ///     '#if (TRACE)
    ///     '  using(ScopeTrace sc = new ScopeTrace(true, NAME_EXECUTED))
    ///     '#endif
    /// </remarks>
    [Obsolete("Use Quavito.Services.Tracing.ScopeTrace")]
    public struct ScopeTrace : System.IDisposable
    {
        /// <summary>
        /// Being a struct, copies of this value carry their own flag, so Exit on a copy does not
        /// stop Dispose on the original.
        /// </summary>
        private string scopeName_;
        private bool doTrace_;
        /// <summary>
        /// Writes enter and exit trace messages on using function with the given scope string.
        /// </summary>
        /// <param name="trace"><see langword="true"/> = The enter and exit functions are used.</param>
        /// <param name="scopeName">scope name string</param>
        public ScopeTrace(bool trace, string scopeName)
        {
            scopeName_ = scopeName;
            doTrace_ = trace;
            // Enter writes before indenting, so the enter line sits at the outer indent level.
            if (doTrace_)
            {
                GomaTrace.WriteEnter(scopeName_);
                Trace.Indent();
            }
        }



        /// <summary>
        /// Explicit call of the exit statement for use without using.
        /// </summary>
        public void Exit()
        {
            // Clearing the flag makes a later Dispose do nothing, so the indent is undone only
            // once.
            if (doTrace_)
            {
                Trace.Unindent();
                GomaTrace.WriteExit(scopeName_);
                doTrace_ = false;
            }
        }



        /// <summary>
        /// Ends the scope at the end of a using block.
        /// </summary>
        public void Dispose()
        {
            // Dispose after Exit does nothing; without Exit it unindents and writes the exit trace
            // for the scope name.
            if (doTrace_)
            {
                Trace.Unindent();
                GomaTrace.WriteExit(scopeName_);
                Trace.Flush();
            }
        }
        /// <summary>
        /// Trace an exception
        /// </summary>
        public static void ReportError(string message, Exception ex)
        {
            GomaTrace.TraceError(message, ex);
        }
    }
}
