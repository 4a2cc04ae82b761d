using System;
using System.Diagnostics;

namespace Quavito.Eva.Core.Persistence.Common
{
    /// <summary>
    /// A numerical trace switch used for all of the Goma trace handling.
    /// <para>
    /// This Switch needs the trace.log in which the levels of the different categories
    ///  are defined (DisplayName level)
    ///  e.g:
    ///       Info 0x000000FF
    ///       Exit 0x00000200
    ///       Data 0x00000400
    /// </para>
    /// </summary>
    public sealed class GomaTraceSwitch : System.Diagnostics.Switch
    {
        /// <summary>
        /// Bit mask read from the configured switch value; stays zero when reading fails, so every
        /// CheckLevel call then returns false.
        /// </summary>
        private int level_;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="displayName">see the trace.log; e.g. 'Category'</param>
        /// <param name="description">see the trace.log</param>
        public GomaTraceSwitch(string displayName, string description)
            : base(displayName, description)
        {
            try
            {
                // SwitchSetting parses the configured value once; later changes to the
                // configuration are not seen by this instance.
                level_ = SwitchSetting;
            }
            catch (System.ApplicationException)
            {
            }
        }

        /// <summary>
        /// Test for the level via bit compare and-operation .
        /// </summary>
        public bool CheckLevel(int level)
        {
            // True when any bit is shared, e.g. level 0x0600 against mask 0x0400 gives true.
            return(0 != (level_ & level));
        }
    }
}
