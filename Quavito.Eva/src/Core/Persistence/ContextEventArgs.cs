using System;

namespace Quavito.Eva.Core.Persistence
{
  /// <summary>
  /// This class is pure hard coded inheritation because my tools cannot handle this stuff
  /// </summary>
  public class ContextEventArgs : EventArgs
  {
    public ContextEventArgs()
      : base()
    { }
  }

  /// <summary>
  /// This event argument is called when the transaction of a context are committed.
  /// </summary>
  public class CommittingEventArgs : ContextEventArgs
  {
    /// <summary>
    /// Immutable once built. Handlers can read the phase and transaction kind but cannot change
    /// them.
    /// </summary>
    private readonly CommitPhaseMode _commitPhase;
    private readonly bool _readTransaction;

    /// <summary>
    /// The readOnly argument is stored as the ReadTransaction flag.
    /// </summary>
    internal CommittingEventArgs(CommitPhaseMode commitPhase, bool readOnly)
      : base()
    {
      _commitPhase = commitPhase;
      _readTransaction = readOnly;
    }
    public CommitPhaseMode CommitPhase
    {
      get
      {
        return _commitPhase;
      }
    }

    public bool ReadTransaction
    {
      get
      {
        return _readTransaction;
      }
    }
  }
}
