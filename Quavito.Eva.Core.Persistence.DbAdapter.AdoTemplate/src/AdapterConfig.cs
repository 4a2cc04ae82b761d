using System;
using System.Data;


namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
    /// <summary>
    /// Defines a class that offers configurability for persistence adapter.
    /// </summary>
	public sealed class AdapterConfig 
	{
		/// <summary>
		/// Number of seconds before a command cancels select command execution.
		/// </summary>
		public int SelectCommandTimeoutInSeconds
		{
			// A value of -1 means the setting was not configured.
			get { return selectCommandTimeoutInSeconds_; }
			set { selectCommandTimeoutInSeconds_ = value; }
		}

		/// <summary>
		/// Number of seconds before a command cancels command execution.
		/// </summary>
		public int CommandTimeoutInSeconds
		{
            get { return commandTimeoutInSeconds_; }
            set { commandTimeoutInSeconds_ = value; }
		}


        /// <summary>
        /// Defines the transaction isolation level for
        /// a transaction.
        /// </summary>
        public IsolationLevel TransactionIsolationLevel
        {
            get
            {
                return _transactionIsolationLevel;
            }
        }


        /// <summary>
        /// Sets the value of <member>TransactionIsolationLevel</member>
        /// property.
        /// </summary> 
        internal void SetTransactionIsolationLevel(string configValue)
        {
            // Matching ignores case and surrounding whitespace. An unrecognised value leaves the
            // current level unchanged, and a null value throws.
            string isolationLevelString = configValue.Trim().ToLower();

            switch (isolationLevelString)
            {
                case "chaos":
                    _transactionIsolationLevel = IsolationLevel.Chaos;
                    break;
                case "readcommitted":
                    _transactionIsolationLevel = IsolationLevel.ReadCommitted;
                    break;
                case "readuncommitted":
                    _transactionIsolationLevel = IsolationLevel.ReadUncommitted;
                    break;
                case "repeatableread":
                    _transactionIsolationLevel = IsolationLevel.RepeatableRead;
                    break;
                case "serializable":
                    _transactionIsolationLevel = IsolationLevel.Serializable;
                    break;
            } //switch
        } //SetTransactionIsolationLevel


		#region private_members ------------------------------------------------
		
		private int selectCommandTimeoutInSeconds_ = -1;
		private int commandTimeoutInSeconds_ = -1;

        /// <summary>
        /// ReadCommitted applies when the configuration names no level.
        /// </summary>
        private IsolationLevel _transactionIsolationLevel =
            IsolationLevel.ReadCommitted;
		#endregion
		
	}
}
