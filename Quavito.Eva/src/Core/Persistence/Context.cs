using System;
using System.Collections;
using System.Diagnostics;
using System.Text;

using Quavito.Eva.Core.Persistence.Caching;
using Quavito.Eva.Core.Persistence.Common;
using Quavito.Goma.Attributes;
using Quavito.Services;
using Quavito.Services.Exceptions;

namespace Quavito.Eva.Core.Persistence
{
  /// <summary>
  /// A context is to group related types together.
  /// It is also a transactionally context.
  /// </summary>
  public class Context : IDisposable
  {
    private MetaClassEventHandler MetaClassAddedEvent;
    private ChangeSetChangedEventHandler ChangeSetChangedEvent;
    private AdapterAccessEventHandler AccessAdapterEvent;
    private ContextEventHandler CommittedEvent;
    private ContextEventHandler RollingBackEvent;
    private ContextEventHandler RolledBackEvent;
    private CommittingEventHandler CommittingEvent;
    private InstanceCachedEventHandler InstanceCachedEvent;

    #region private fields
    private string _name;
    private Session _session;
    private Caching.CacheManager _cacheManagement = null;
    private ChangedDataManager _changedDataManager = null;
    private bool _stopRefreshPersistentData = false;
    private OptimisationLevels _optimisation = OptimisationLevels.None;
    private readonly Hashtable _unidirectionalReferences = new Hashtable();
    private MetaClasses _classes = null;
    private readonly Tables _tables = new Tables();
    private bool _cacheAllQueries = false;
    private readonly MetaRelationships _relationships = new MetaRelationships();

    private ContextState _state = ContextState.Idle;
    private TransactionMissingHandler _transactionMissingCallback = null;
    private TransactionCouldBeClosedHandler _transactionCouldBeClosedCallback = null;
    private readonly Hashtable _metaClassesWithCacheIndex = new Hashtable();
    #endregion

    /// <summary>
    /// Builds the class list and cache manager before the change manager, so everything that later
    /// talks to the context finds them set up. The context cache is the first cache added to every
    /// new context.
    /// </summary>
    internal Context(Session session, String name)
    {
      _name = name;
      _session = session;
      _classes = new MetaClasses(this);
      _cacheManagement = new Caching.CacheManager(this);
      _cacheManagement.Add(new ContextCache());
      _changedDataManager = new ChangedDataManager(this);
    }

    /// <summary>
    /// Keeps a list per meta class name. Adding the same reference twice stores it twice, because
    /// the list does not check for duplicates.
    /// </summary>
    internal void AddUnidirectionalReference(MetaClass metaClass, object metaReferenceOrRelation)
    {
      ArrayList references = null;
      if (!_unidirectionalReferences.ContainsKey(metaClass.Name))
      {
        references = new ArrayList();
        _unidirectionalReferences.Add(metaClass.Name, references);
      }
      else
      {
        references = _unidirectionalReferences[metaClass.Name] as ArrayList;
      }
      references.Add(metaReferenceOrRelation);
    }

    /// <summary>
    /// Relationships are shared by name. The first call creates and attaches one, and later calls
    /// with the same reference name get that first instance back, whatever type they pass.
    /// </summary>
    internal MetaRelationship createRelationship(Type type, ReferenceAttribute reference)
    {
      MetaRelationship metaRelationship = Relationships[reference.Name];
      if (null == metaRelationship)
      {
        metaRelationship = new MetaRelationship(this, type, reference);
        Relationships.Attach(metaRelationship);
      }

      return metaRelationship;
    }

    /// <summary>
    /// Works the same way as the reference overload, with relations and references sharing one name
    /// space in Relationships.
    /// </summary>
    internal MetaRelationship createRelationship(Type type, RelationAttribute relation)
    {
      MetaRelationship metaRelationship = Relationships[relation.Name];
      if (null == metaRelationship)
      {
        metaRelationship = new MetaRelationship(this, type, relation);
        Relationships.Attach(metaRelationship);
      }

      return metaRelationship;
    }

    public ContextState State
    {
      get { return _state; }
    }

    public OptimisationLevels Optimisation
    {
      get { return _optimisation; }
      set { _optimisation = value; }
    }

    /// <summary>
    /// The returned result is meant for a using block, as in Execute and ValidateCached, so
    /// whatever the check opened gets closed again.
    /// </summary>
    internal TransactionMissingEventResult TxCheck(TXType access)
    {
      return _changedDataManager.TxCheck(access);
    }

    /// <summary>
    /// RollingBack and InstanceCached handlers, and the two transaction callbacks, are left in
    /// place by this method.
    /// </summary>
    public void RemoveAllEvents()
    {
      ChangeSetChangedEvent = null;
      MetaClassAddedEvent = null;
      AccessAdapterEvent = null;
      CommittedEvent = null;
      CommittingEvent = null;
      RolledBackEvent = null;
    }
    public Caching.IUserCache CreateUserCache()
    {
      return new UserCache(this);
    }

    internal MetaRelationships Relationships
    {
      get { return _relationships; }
    }

    /// <summary>
    /// Records the meta class so ClearCacheIndices can find every class that has an index. Keying
    /// the table by the class itself means a second call for the same type adds no entry.
    /// </summary>
    public void CreateCacheIndex(Type type, params String[] fields)
    {
      MetaClass metaClass = Classes[type];
      metaClass.CreateCacheIndex(fields);
      _metaClassesWithCacheIndex[metaClass] = metaClass;
    }

    /// <summary>
    /// Clear the Indices of all Context Caches
    /// </summary>
    public void ClearCacheIndices()
    {
      // Clears the index of every class registered through CreateCacheIndex, then forgets them
      // all, so a later ClearCacheIndices does nothing until an index is created again.
      foreach (MetaClass metaClass in _metaClassesWithCacheIndex.Values)
      {
        metaClass.ClearCacheIndices();
      }
      _metaClassesWithCacheIndex.Clear();
    }

    /// <summary>
    /// Create a cache that is only valides as long as transactions last.
    /// </summary>
    /// <param name="metaClass"></param>
    /// <returns></returns>
    public IUserCache CreateUserCache(MetaClass metaClass)
    {
      return new UserCache(this, metaClass);
    }

    internal void RaiseMetaClassAdded(object sender, MetaClass metaClass, bool embeddedMetaClass)
    {
      if (null != MetaClassAddedEvent)
      {
        MetaClassEventArgs eventArgs = new MetaClassEventArgs(metaClass, embeddedMetaClass);
        MetaClassAddedEvent(sender, eventArgs);
      }
    }
    internal bool AccessAdapterRegistered
    {
      get { return (null != AccessAdapterEvent); }
    }

    internal bool HasChangeSetChanged
    {
      get { return !(null == ChangeSetChangedEvent); }
    }

    internal void RaiseChangeSetChanged(object sender, ChangeSet changeSet)
    {
      if (null != ChangeSetChangedEvent)
      {
        ChangeSetChangedEvent(sender, new ChangeSetEventArgs(changeSet));
      }
    }

    internal void RaiseAccessAdapter(object sender, AdapterAccessEventArgs eventArgs)
    {
      if (null != AccessAdapterEvent)
      {
        AccessAdapterEvent(sender, eventArgs);
      }
    }

    /// <summary>
    /// A null sender is swapped for this context so handlers always get a sender. The data is
    /// expected to be non-null, since its Instance is read here.
    /// </summary>
    internal void RaiseInstanceCached(object sender, Data data)
    {
      if (null != InstanceCachedEvent)
      {
        object senderObject = sender;
        if (null == senderObject)
        {
          senderObject = this;
        }
        InstanceCachedEvent(senderObject, new InstanceCachedEventArgs(data.Instance));
      }
    }

    /// <summary>
    /// A result is returned whether or not a callback is set. The args given to the callback are
    /// not passed back to the caller.
    /// </summary>
    internal TransactionMissingEventResult RaiseTransactionMissing(bool readTransaction)
    {
      TransactionMissingEventArgs args = null;
      if (null != TransactionMissingCallback)
      {
        args = new TransactionMissingEventArgs(this, readTransaction);
        TransactionMissingCallback(this, args);
      }
      return new TransactionMissingEventResult(this);
    }

    /// <summary>
    /// Returns null when no callback is registered, so callers have to check for null before using
    /// the result.
    /// </summary>
    internal TransactionCouldBeClosedEventArgs RaiseTransactionCouldBeClosed(System.Exception ex)
    {
      TransactionCouldBeClosedEventArgs args = null;
      if (null != TransactionCouldBeClosedCallback)
      {
        args =
          new TransactionCouldBeClosedEventArgs(_changedDataManager.CurrentTransaction, ex);
        TransactionCouldBeClosedCallback(this, args);
      }
      return args;
    }

    /// <summary>
    /// Event that is fired when a meta class has been added to the context.
    /// </summary>
    public event MetaClassEventHandler MetaClassAdded
    {
      add { MetaClassAddedEvent += value; }
      remove { MetaClassAddedEvent -= value; }
    }

    /// <summary>
    /// Event that is fired when a change to the current change set has been done.
    /// </summary>
    public event ChangeSetChangedEventHandler ChangeSetChanged
    {
      add { ChangeSetChangedEvent += value; }
      remove { ChangeSetChangedEvent -= value; }
    }
    /// <summary>
    /// Event that is called when the application does any access to the directory
    /// server. This callback is called before the access is performed. If an exception
    /// occurs while calling the callback handler the result of the access is not defined.
    /// </summary>
    public event AdapterAccessEventHandler AccessAdapter
    {
      add { AccessAdapterEvent += value; }
      remove { AccessAdapterEvent -= value; }
    }

    /// <summary>
    /// Event that is called after the data has been commited.
    /// </summary>
    public event ContextEventHandler Committed
    {
      add { CommittedEvent += value; }
      remove { CommittedEvent -= value; }
    }
    /// <summary>
    /// Event that is called before the uncommitted data will be rolled back. 
    /// </summary>
    public event ContextEventHandler RollingBack
    {
      add { RollingBackEvent += value; }
      remove { RollingBackEvent -= value; }
    }

    /// <summary>
    /// Event that is called after the uncommited data has been rolled back.
    /// </summary>
    public event ContextEventHandler RolledBack
    {
      add { RolledBackEvent += value; }
      remove { RolledBackEvent -= value; }
    }
    /// <summary>
    /// Event that is called before the data will be commited.
    /// Very useful if you need to do consistency checks on the entire
    /// committing dataset in one step.
    /// </summary>
    public event CommittingEventHandler Committing
    {
      add { CommittingEvent += value; }
      remove { CommittingEvent -= value; }
    }

    /// <summary>
    /// Use this event callback to manage the opened transactions/database connections.
    /// Suppose you want to control the amount of open transaction for a connection. If
    /// the maximum of open transactions is reached you could free transaction with the
    /// eventhandler.
    /// </summary>
    public TransactionMissingHandler TransactionMissingCallback
    {
      get { return _transactionMissingCallback; }
      set { _transactionMissingCallback = value; }
    }

    /// <summary>
    /// In the moment this event is raised no transaction is active/open for the
    /// current thread. To provide an easy way to handle multihreading cases this
    /// event is raised to give an event handler the chance to close transactions
    /// of other thrads.
    /// </summary>
    public TransactionCouldBeClosedHandler TransactionCouldBeClosedCallback
    {
      get { return _transactionCouldBeClosedCallback; }
      set { _transactionCouldBeClosedCallback = value; }
    }

    /// <summary>
    /// This event is fired when an object is cached by Eva/Goma. This is usefull 
    /// for implementing custom instance managers.
    /// </summary>
    public event InstanceCachedEventHandler InstanceCached
    {
      add { InstanceCachedEvent += value; }
      remove { InstanceCachedEvent -= value; }
    }

    /// <summary>
    /// Creates a transaction object for transactions that will update data.  
    /// It creates also a new changeset or integrates the transaction into
    /// an already created changeset.
    /// If you finish a transaction successfully you will decide with the Commit method
    /// what should happened with the changes you need to go: if you won't commit 
    /// at the end of the transaction all changes will be rolled back and will be 
    /// discarded. If you want to make your changes visible to others marks this
    /// transaction commitable before Dispose is called.
    /// </summary>
    /// <returns>The new transaction.</returns>
    public Transaction WriteTransaction()
    {
      return WriteTransaction(TXMode.Deferred);
    }
    /// <summary>
    /// Creates a transaction that could be used to update data.  
    /// </summary>
    /// <param name="openMode">How long should the access to the database keep committed.</param>
    /// <returns>The transaction that has been created.</returns>
    public Transaction WriteTransaction(TXMode openMode)
    {
      return _changedDataManager.CreateTransaction(openMode, TXType.Write);
    }

    /// <summary>
    /// Creates a transaction that could be used to search for objects. In most cases
    /// data cannot and should not be modified in a transaction of type read.
    /// </summary>
    /// <returns>The transaction that has been created.</returns>
    public Transaction ReadTransaction()
    {
      return ReadTransaction(TXMode.Deferred);
    }
    /// <summary>
    /// Creates a transaction that could be used to search for objects. In most cases
    /// data cannot and should not be modified in a transaction of type read. 
    /// </summary>
    /// <returns>The transaction that has been created.</returns>
    public Transaction ReadTransaction(TXMode openMode)
    {
      return _changedDataManager.CreateTransaction(openMode, TXType.Read);
    }

    /// <summary>
    /// This transaction is used to do something like a copy paste of an existing
    /// structure. A transaction of type UpgradeRead will not upgrade the transaction 
    /// to a writeabled one so it don't really need a writelock
    /// but it has to raise an excepetion when the caller tries to write data without
    /// opening it writeable.
    /// </summary>
    /// <returns>The transaction that has been created.</returns>
    public Transaction ReadUpgradeableTransaction()
    {
      return _changedDataManager.CreateTransaction(TXMode.Deferred, TXType.UpgradeRead);
    }
    /// <summary>
    /// This transaction is used to do something like a copy paste of an existing
    /// structure. A transaction of type UpgradeRead will not upgrade the transaction 
    /// to a writeable one so it don't really need a writelock
    /// but it has to raise an excepetion when the caller tries to write data without
    /// opening it writeable.
    /// </summary>
    /// <returns>The transaction that has been created.</returns>
    public Transaction ReadUpgradeableTransaction(TXMode openMode)
    {
      return _changedDataManager.CreateTransaction(openMode, TXType.UpgradeRead);
    }

    /// <summary>
    /// Creates a new changeset and a forces the context to change its state
    /// to TX_WRITE.
    /// </summary>
    public ChangeSet BeginChangeSet()
    {
      if (GomaTrace.TraceSwitch.TraceInfo) Trace.WriteLine("GMA: Transaction.ReadTransaction");
      return _changedDataManager.CreateChangeSet();
    }

    /// <summary>
    /// The active change set. If no change set has been explicitly created this
    /// property keeps to be empty.
    /// </summary>
    public ChangeSet ActiveChangeSet
    {
      get { return _changedDataManager.ChangeSet; }
    }

    /// <summary>
    /// Execute statements directly without any transformations.
    /// </summary>
    /// <param name="command"></param>
    /// <param name="suppressException"></param>
    public void Execute(string command, bool suppressException)
    {

      // Makes sure a write transaction is in place for the command. Disposing the result at the
      // end of the block closes whatever the check opened.
      using (TransactionMissingEventResult ctx = TxCheck(TXType.Write))
      {
        try
        {
          // fire event, that an access to the adapter will be done
          if (AccessAdapterRegistered)
          {
            AdapterAccessEventArgs accessArgs =
              new AdapterAccessEventArgs(AdapterAccessType.ExecuteCommand, "Execute");
            RaiseAccessAdapter(this, accessArgs);
          }
          if (GomaTrace.AdapterAccessUpdateSwitch.TraceVerbose)
          {
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.Append("Execute command: ");
            messageBuilder.Append(command);
            messageBuilder.Append(", suppressException = ");
            messageBuilder.Append(suppressException.ToString());
            GomaTrace.WriteLine(this, messageBuilder.ToString(), GomaTrace.AdapterAccessTag);
          }
          Session.Connection.Execute(command, suppressException);
        }
        catch (Quavito.Services.Exceptions.Exception ex)
        {
          // Tries to close the transaction with the failure. Any error from closing is swallowed
          // on purpose, so the rethrow below always reports the original exception.
          try
          {
            if (null != ctx)
            {
              ctx.CloseWithException(ex);
            }
          }
          catch
          {
            // ok, we have did our best to close it now the original exception has to
            // be forwarded....
          }
          // A bare throw keeps the original stack trace. Only framework exceptions are caught
          // here, so other exception types skip the close attempt.
          throw;
        }
      }
    }

    /// <summary>
    /// The Session where the Context has been created.
    /// </summary>
    public Session Session
    {
      get { return _session; }
    }

    /// <summary>
    /// List of currently active ModelClasses.
    /// </summary>
    public MetaClasses Classes
    {
      get { return _classes; }
    }

    /// <summary>
    /// List of fix tables.
    /// </summary>
    public Tables Tables
    {
      get { return _tables; }
    }

    /// <summary>
    /// The connectionname this information is bound to.
    /// </summary>
    public String Name
    {
      get { return _name; }
    }

    /// <summary>
    /// <para>This property indicates whether the framework does a refresh
    /// of the persitent data that hve been loaded in this eva context.</para>
    /// 
    /// <para>If you set this property to true, the framework will do no automatic 
    /// refresh of persistent data that are already loaded. If you retrieve the same
    /// persistent information within a gap of time nothing will be reloaded from the 
    /// database.</para>
    /// </summary>
    public bool StopRefreshPersistentData
    {
      get { return _stopRefreshPersistentData; }
      set { _stopRefreshPersistentData = value; }
    }

    internal bool CacheAllQueries
    {
      get { return _cacheAllQueries; }
      set { _cacheAllQueries = value; }
    }

    internal CacheManager CacheManager
    {
      get { return _cacheManagement; }
    }

    /// <summary>
    /// Returns the same instance as CacheManager under a second name.
    /// </summary>
    internal CacheManager CacheManagement
    {
      get { return _cacheManagement; }
    }

    public void ClearCaches()
    {
      _cacheManagement.Clear();
      // After the caches are emptied, each class also drops its object mapping entries so no stale
      // mapping points at an evicted object.
      foreach (MetaClass metaClass in Classes)
      {
        metaClass.ClearObjectMappingEntries();
      }
    }
    /// <summary>
    /// Swaps in a new, empty class list. The caches, tables and relationships built for the old
    /// classes stay as they were.
    /// </summary>
    public void ClearMetaClasses()
    {
      _classes = new MetaClasses(this);
    }

    /// <summary>
    /// Clean up the connection object and free all ressources. The ressource manager
    /// of the environment has to free the connection in the next step so you
    /// do not have to call this method.
    /// </summary>
    public void Dispose()
    {
      // Rolls back only the current transaction, unlike Reset, which loops until none is left.
      if (null != Transaction)
      {
        Transaction.Rollback();
      }
      // The session is closed only when this is its last context. The context is not detached from
      // the session here.
      if (1 == _session.Contexts.Count)
      {
        _session.Close();
      }
    }

    public Transaction Transaction
    {
      get
      {
        return _changedDataManager.CurrentTransaction;
      }
    }

    internal ChangedDataManager ChangedDataManager
    {
      get
      {
        return _changedDataManager;
      }
    }

    /// <summary>
    /// Weil ein Fehler irgend eine Art Abort vorher schiefgegangen sein kann
    /// sollten mit dieser Methode alle Transaktionen und alle Änderungssätze
    /// die dem Context zugeordnet sind, rückgängig gemacht werden. Auf diese
    /// Art und Weise soll es möglich sein eine Context wieder ordnugnsgemäß
    /// zu benutzen wenn das vorher wegen eines Fehlers nicht möglich war.
    /// </summary>
    public void Reset()
    {
      // Rolls back in a loop until there is no current transaction, which covers nested
      // transactions. This relies on each Rollback changing the current transaction, or the loop
      // would never end.
      while (null != _changedDataManager.CurrentTransaction)
      {
        _changedDataManager.CurrentTransaction.Rollback();
      }
      // The change set is rolled back after every transaction is gone, and the caches are cleared
      // last so nothing that was rolled back stays cached.
      if (null != _changedDataManager.ChangeSet)
      {
        _changedDataManager.ChangeSet.Rollback();
      }
      ClearCaches();
    }

    /// <summary>
    /// Returns null, not an empty list, for a class that has no unidirectional references.
    /// </summary>
    internal ArrayList UnidirectionalReferences(MetaClass metaClass)
    {
      ArrayList retval = null;
      if (_unidirectionalReferences.ContainsKey(metaClass.Name))
      {
        retval = _unidirectionalReferences[metaClass.Name] as ArrayList;
      }
      return retval;
    }

    internal void SetState(ContextState state)
    {
      _state = state;
    }

    internal void RaiseCommitted()
    {
      if (null != CommittedEvent)
      {
        ContextEventArgs args = new ContextEventArgs();
        CommittedEvent(this, args);
      }
    }

    internal void RaiseRollingBack()
    {
      if (null != RollingBackEvent)
      {
        ContextEventArgs args = new ContextEventArgs();
        RollingBackEvent(this, args);
      }
    }

    internal void RaiseRolledBack()
    {
      if (null != RolledBackEvent)
      {
        ContextEventArgs args = new ContextEventArgs();
        RolledBackEvent(this, args);
      }
    }

    internal void RaiseCommitting(CommitPhaseMode phase, Transaction transaction)
    {
      if (null != CommittingEvent)
      {
        // Read and UpgradeRead transactions both count as read for handlers. Every other type,
        // including Write, counts as a write.
        bool readTransaction = false;
        switch (transaction.TransactionType)
        {
          case TXType.Read:
          case TXType.UpgradeRead:
            readTransaction = true;
            break;
          default:
            readTransaction = false;
            break;
        }
        CommittingEventArgs args =
          new CommittingEventArgs(phase, readTransaction);
        CommittingEvent(this, args);
      }
    }
  }
}
