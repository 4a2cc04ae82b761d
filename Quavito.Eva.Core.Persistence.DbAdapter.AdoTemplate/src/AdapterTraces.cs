/*
 * Exposes four trace switches for the ADO adapter, each created on first access of its property
 * and then reused from a static field. The switch names separate database access, general adapter,
 * connection and transaction tracing so each can be configured on its own; the general adapter
 * switch is what AdapterMain checks for verbose output.
 */
using Quavito.Services.Tracing;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	#region AdapterTraces
    public sealed class AdapterTraces
    {
        #region static_members
        private static QuavitoTraceSwitch _transaction;
        private static QuavitoTraceSwitch _connection;
        private static QuavitoTraceSwitch _adapter;
        private static QuavitoTraceSwitch _dbAccess;

        public static QuavitoTraceSwitch DbAccess
        {
          get
          {
            // No switch object exists until a caller reads the property, and after that the same
            // instance is returned on every call.
            if (_dbAccess == null)
            {
              _dbAccess = new QuavitoTraceSwitch(
                "Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate.DbAccess",
                "Misc Adapter",
                "Ado Adapter");
            }
            return _dbAccess;
          }
        }

        public static QuavitoTraceSwitch Adapter
        {
            get
            {
                if (_adapter == null)
                {
                    // Its name is the bare namespace with no suffix, and its two text arguments
                    // match those of DbAccess, so only the name tells the two apart.
                    _adapter = new QuavitoTraceSwitch(
                      "Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate",
                      "Misc Adapter",
                      "Ado Adapter");
                }
                return _adapter;
            }
        }

        /// <summary>
        /// QuavitoTraceSwitch
        /// </summary>
        public static QuavitoTraceSwitch Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = new QuavitoTraceSwitch(
                        "Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate.Connection",
                        "Connection actions",
                        "Connection actions");
                }
                return _connection;
            }
        }

        public static QuavitoTraceSwitch Transaction
        {
            get
            {
                if (_transaction == null)
                {
                    _transaction = new QuavitoTraceSwitch(
                        "Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate.Transaction",
                        "Transaction actions",
                        "Transaction");
                }
                return _transaction;
            }
        }

        #endregion
	}
	#endregion
}
