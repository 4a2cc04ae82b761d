/*
 * Holds process-wide adapter settings: a shared AdapterConfig filled once from a name-value
 * collection by InitAdatper, an en-US culture for formatting, and trace and performance-category
 * names. Callers should run InitAdatper before reading Configuration, otherwise they see the
 * defaults of -1 timeouts and ReadCommitted isolation.
 */
using System;
using System.Globalization;
using System.Collections.Specialized;


using Quavito.Eva.Core.Persistence;


namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	/// <summary>
	/// Summary description for AdapterMain.
	/// </summary>
	internal class AdapterMain
	{
        #region private_members

        private const string TracePrefix = "Persistence.DbAdapter.Ado.AdapterMain";

		private static AdapterConfig _config = new AdapterConfig();
		private static bool AdapterInitialized_ = false;
		/// <summary>
		/// A fixed culture, so formatted values do not depend on the machine's locale.
		/// </summary>
		private static CultureInfo formatProvider_ = new CultureInfo("en-US");

        internal const string PerformanceCategoryName = "GOMA.DbAdapter.Ado";

        #endregion

        #region static_private_methods

        /// <summary>
        /// Returns defaultValue when the key is absent; otherwise it parses the value with
        /// Convert.ToInt32, so "30" yields 30 and a non-numeric value throws instead of falling
        /// back.
        /// </summary>
        internal static int IntValue(NameValueCollection valueCollection, string key,
            int defaultValue)
        {
            int result = defaultValue;
            if (valueCollection[key] != null)
            {
                result = Convert.ToInt32(valueCollection[key].ToString());
            }

            return result;
        }


        internal static void InitAdatper(NameValueCollection valueCollection)
        {
            // Only the first call reads settings; later calls, even with a different collection,
            // leave the configuration unchanged.
            if (!AdapterInitialized_)
            {
                bool verboseMode = AdapterTraces.Adapter.TraceVerbose;

                using (new Quavito.Services.Tracing.ScopeTrace(verboseMode, TracePrefix + " get config"))
                {
                    _config.SelectCommandTimeoutInSeconds = AdapterMain.IntValue(
                        valueCollection,
                        "Quavito.Persistance.SelectCommandTimeout",
                        -1);
                    _config.CommandTimeoutInSeconds = AdapterMain.IntValue(
                        valueCollection,
                        "Quavito.Persistance.CommandTimeout",
                        -1);

                    // SetTransactionIsolationLevel ignores an unrecognized level name, so the
                    // level stays ReadCommitted or whatever was set before.
                    if (valueCollection["Quavito.Persistance.TransactionIsolationLevel"] != null)
                    {
                        _config.SetTransactionIsolationLevel(
                            valueCollection["Quavito.Persistance.TransactionIsolationLevel"].ToString());
                    }
                }

                AdapterInitialized_ = true;
            }
        } //InitAdatper

        #endregion

        #region static_internal_members

        internal static CultureInfo FormatProvider
		{
			get { return formatProvider_; }
		}

		internal static AdapterConfig Configuration
		{
			get { return _config; }
		}
        #endregion

    }
}
