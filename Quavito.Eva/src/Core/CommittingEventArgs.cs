/*
 * Event arguments raised during a commit. They carry the owning Application through the base
 * class, the CommitPhase being run, and whether the transaction only reads.
 */
namespace Quavito.Eva.Core
{
	public class CommittingEventArgs : ApplicationEventArgs
	{
		private readonly bool _isReadTransaction;
        private readonly CommitPhase _commitPhase;

        public CommittingEventArgs(Application application, CommitPhase commitPhase, bool isReadTransaction)
            : base(application)
        {
            this._isReadTransaction = isReadTransaction;
            this._commitPhase = commitPhase;
        }

        public CommitPhase CommitPhase
        {
            get
            {
                return _commitPhase;
            }
        }

        public bool IsReadTransaction
        {
            get
            {
                return this._isReadTransaction;
            }
        }
	}
}
