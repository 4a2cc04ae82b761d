/*
 * Holds one mapping definition and runs it. The descriptive settings, the source and target type
 * names and the rule set are saved with the library XmlSerializer. Resolved types, their meta
 * descriptions, documents, navigators, context and logging are NonSerialized and are rebuilt on
 * demand or per run. Types are looked up lazily by name through PluginManager and kept only if
 * they implement IMapObjectRoot. A run starts with InitializeExecute, which sets up the source
 * navigator, a fresh issue list and an empty target document set; target documents are added with
 * CreateNewTargetDocument, the rule set executes against the navigator, and EndExecute drops all
 * run state, while NoteIssue, DoNextStep and Progress carry feedback from the rules.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

using ixneVio.Api;
using ixneVio.Api.Segments;
using ixneVio.BaseLib;


namespace ixneVio.ClassLib.Maps
{
	#region public delegate void DebugNextStepEventHandler(object sender, DebugNextStepEventArgs args)
	/// <summary>
	/// Carries the rule set and the next rule to a stepping debugger; the handler answers through
	/// DoStep, which stays false unless a handler sets it, and DoNextStep returns that answer.
	/// </summary>
	public class DebugNextStepEventArgs : EventArgs
	{
		public  bool			DoStep;
		public  MappingRuleSet	RuleSet;
		public  IRuleExec		NextStep;

		public DebugNextStepEventArgs (MappingRuleSet mrs, IRuleExec ire)
		{	RuleSet   =  mrs;
			NextStep  =  ire;
		}
	}
	#endregion


	#region public class Mapping : IMapping, ILazySerialize

	[Serializable]
	[LazySerialize]
	public class Mapping : IMapping, ILazySerialize
	{
		private	string      _Name;
		private	string      _Description;
		private System.Version _Version;

		/// <summary>
		/// Set by the property setters and SetChanged, and set back to false only by Save.
		/// </summary>
		[NonSerialized] private bool		_isChanged = false;

		private	string		_BaseMappingName;

		private	string      _SourceObjectTypeName;
		[NonSerialized] private Type        _SourceObjectType = null;

		[NonSerialized] private MapObjectMeta  _SourceObjectMeta = null;

		private	string		_TargetObjectTypeName;
		[NonSerialized] private Type		 _TargetObjectType = null;

		[NonSerialized] private MapObjectMeta _TargetObjectMeta = null;	// domain of meta type

		private MappingRuleSet	_RuleSet = null;

		[NonSerialized] private MapObjectDocument	_SourceDoc = null;		// storage XmlDoc
		[NonSerialized] private MapDocNavigator    _SourceNav = null;		// storage XPathNavigator
		[NonSerialized] private MapObjectDocumentSet	_targetDocSet;     // storage of transform over instances

		[NonSerialized] private MapObjectDocument	_TargetDoc;		// storage XmlDoc


		[NonSerialized] private MappingContext	_context = null;		// Logging, Parameters etc
		[NonSerialized] private ixneVio.Api.ILogContext _logContext = null;		// to Log
		[NonSerialized] private DebugNextStepEventHandler
		                     				_OnDebugNextStep = null;

		[UnSaved]
		public  int					Errors = 0;
		[NonSerialized] private int				_Percent = 0;
		[NonSerialized] private int				_ScopeMax = 0;
		[NonSerialized] private int				_ProgressCur = 0;

		public  string      Name
		{
			get
			{
				return _Name;
			}

			// Assigning the current value returns early, so it neither touches the rule set nor
			// marks the mapping changed; a new name is copied to the rule set, which reading
			// RuleSet creates if needed.
			set
			{	if (_Name == value)
					return;
				_Name	 = value;
				RuleSet.Name = value;
				SetChanged();
			}
		}

		public  string      Description
		{
			get
			{
				return _Description;
			}

			set
			{	if (_Description == value)
					return;
				_Description	 = value;
				SetChanged();
			}
		}

		public  Version      Version
		{
			get
			{
				return _Version;
			}

			set
			{	if (_Version == value)
					return;
				_Version	 = value;
				SetChanged();
			}
		}

		public bool IsChanged
		{
			get
			{
				return _isChanged;
			}
		}

		public void Save(System.IO.Stream s)
		{	ixneVio.BaseLib.XmlSerializer	xs  = new ixneVio.BaseLib.XmlSerializer();
			xs.Serialize (s,this);
			// Cleared only after Serialize returns, so a save that throws leaves the mapping
			// marked as changed.
			_isChanged		= false;
		}

		/// <summary>
		/// Fills an empty type name from a type object that is already present, using the type's
		/// Name.
		/// </summary>
		public void OnDeserialized()
		{	if (_SourceObjectTypeName == null ||
				_SourceObjectTypeName == string.Empty)
			{	if (_SourceObjectType	 != null)
					_SourceObjectTypeName = _SourceObjectType.Name;
			}

			if (_TargetObjectTypeName == null ||
				_TargetObjectTypeName == string.Empty)
			{	if (_TargetObjectType	 != null)
					_TargetObjectTypeName = _TargetObjectType.Name;
			}
		}

		public void SetChanged()
		{	_isChanged = true;
		}

		[NonSerialized] private IssueHolder		_issues = new IssueHolder();

		[NonSerialized] private ArrayList     _ExecStack = new ArrayList();

		public Mapping()
		{
		}

		public Mapping(string name)
		{
			// Goes through the Name setter, so a named mapping starts out marked as changed and
			// already owns a rule set.
			Name = name;
		}


		public string BaseMappingName
		{
			get
			{
				return _BaseMappingName;
			}

			set
			{	if (_BaseMappingName == value)
					return;
				_BaseMappingName = value;
				SetChanged();
			}
		}


		public string SourceTypeName
		{
			get
			{
				return _SourceObjectTypeName;
			}

			// Setting the name alone neither marks the mapping changed nor clears an already
			// resolved type or meta, so it only matters while those are still null.
			set
			{	_SourceObjectTypeName	= value;
			}
		}

		[Browsable(false)]
		[UnSaved] public  Type      SourceObjectType
		{
			get
			{	if (_SourceObjectType==null &&
					_SourceObjectTypeName != null &&
					_SourceObjectTypeName != string.Empty)
				{	_SourceObjectType = PluginManager.GetTypeByName(_SourceObjectTypeName);
					if (_SourceObjectType != null)
					{	if (_SourceObjectType.GetInterface("IMapObjectRoot") == null)
							_SourceObjectType = null;
					}
				}
				return _SourceObjectType;
			}

			set
			{	if (_SourceObjectType == value)
					return;
				_SourceObjectType		 = value;
				// The value's FullName is read, so replacing a set type with null fails here; the
				// meta description is rebuilt from the new type.
				_SourceObjectTypeName	 = _SourceObjectType.FullName;
				_SourceObjectMeta		 = new MapObjectMeta(_SourceObjectType);
				SetChanged();
			}
		}

		[UnSaved][Browsable(false)]
		public  MapObjectMeta  SourceObjectMeta
		{
			get
			{	if (_SourceObjectMeta==null &&
					SourceObjectType   != null)
					_SourceObjectMeta   = new MapObjectMeta(SourceObjectType);
				return _SourceObjectMeta;
			}
		}

		public string TargetTypeName
		{
			get
			{
				return _TargetObjectTypeName;
			}

			set
			{	_TargetObjectTypeName	= value;
			}
		}

		[UnSaved][Browsable(false)]
		public    Type      TargetObjectType
		{
			get
			{	if (_TargetObjectType==null &&
					_TargetObjectTypeName != null && _TargetObjectTypeName != string.Empty)
				{	_TargetObjectType = PluginManager.GetTypeByName(_TargetObjectTypeName);
					if (_TargetObjectType != null)
					{	if (_TargetObjectType.GetInterface("IMapObjectRoot") == null)
							_TargetObjectType = null;
					}
				}
				return _TargetObjectType;
			}

			set
			{	if (_TargetObjectType == value)
					return;
				_TargetObjectType		 = value;
				// Same rules as the source side: a non-null value is needed and the cached meta is
				// replaced.
				_TargetObjectTypeName	 = _TargetObjectType.FullName;
				_TargetObjectMeta		 = new MapObjectMeta(_TargetObjectType);
				SetChanged();
			}
		}

		[Browsable(false)]
		[UnSaved]
		public  MapObjectMeta  TargetObjectMeta
		{
			get
			{	if (_TargetObjectMeta==null &&
					TargetObjectType   != null)
					_TargetObjectMeta   = new MapObjectMeta(TargetObjectType);
				return _TargetObjectMeta;
			}
		}

		[Browsable(false)]
		public  MappingRuleSet       RuleSet
		{	get
			{	if (_RuleSet    == null)
					_RuleSet	 = new MappingRuleSet(this);
				return _RuleSet;
			}

		}

		[UnSaved][Browsable(false)]
		public System.Xml.XPath.XPathNavigator	SourceNavigator
		{
			get
			{
				return	_SourceNav;
			}
		}

		public    MapObjectDocumentSet TargetDocumentSet
		{
			get
			{
				return _targetDocSet;
			}
		}


        [Browsable(false)]
		public MapObjectDocument TargetDoc
		{
			get
			{
				return _TargetDoc;
			}
		}

		[UnSaved][Browsable(false)]
		public MappingContext     Context
		{	get
			{	return _context;
			}

			set
			{	_context	= value;
				ClearExpressionCache();
			}
		}

		[Browsable(false)]
		[UnSaved]
		public  ILogContext LogContext
		{	get
			{	if (_logContext == null)
					_logContext = LogMan.CreateLogContext ("Mapping", "AutoContext");
				return _logContext;
			}

			set
			{	_logContext = value;
			}
		}

		#region Mapping Execution Methods
		public void		InitializeExecute(MapObjectDocument srcdoc)
		{	_SourceDoc		= srcdoc;
			_issues			= new IssueHolder();
			MapDocNavigator	nav = new MapDocNavigator(srcdoc);
			_SourceNav		= nav;

			MapObjectDocumentSet	mds	= new MapObjectDocumentSet();
			_targetDocSet		= mds;
			ClearExpressionCache();
			LogContext.Debug ("Initialize Mapping Execute done"); 
		}

		public void    InitializeExecute(MapObjectDocumentSet srcDocs)
		{	_SourceDoc			= srcDocs[0];
			_issues				= new IssueHolder();
			MapDocNavigator	nav	= new MapDocNavigator(srcDocs);
			_SourceNav			= nav;

			MapObjectDocumentSet	mds	= new MapObjectDocumentSet();
			_targetDocSet		= mds;
			ClearExpressionCache();
			LogContext.Debug ("Initialize Mapping Execute done"); 
		}

		#region Creating a Target Document
		public MapObjectElement CreateNewTargetDocument()
		{
			// Needs a prior InitializeExecute, since the new document is added to that run's
			// target set; it becomes the current TargetDoc that ExecuteStepped writes into, with a
			// root element built from the target meta root and no parent.
			MapObjectDocument mod = new MapObjectDocument (TargetObjectMeta);
			_TargetDoc	= mod;
			_targetDocSet.Add (mod);
			MapObjectElement moe = new MapObjectElement (TargetObjectMeta.Root, null);
			mod.AppendElement (moe);

			return moe;
		}
		#endregion

		private void ClearExpressionCache()
		{
			RuleSet.ClearExpressionCache();
		}

		public    void    EndExecute()
		{
			// Drops all run state; the target set is cleared and released, so callers must take
			// the resulting documents first, and an earlier InitializeExecute is expected because
			// Clear is called on the set.
			_SourceDoc			= null;
			_SourceNav			= null;
			_targetDocSet.Clear();
			_targetDocSet = null;
			_TargetDoc			= null;
			_context			= null;
			_logContext			= null;
			Errors				= 0;
		}

		#region Stepping Debug
		public event DebugNextStepEventHandler OnDebugNextStep
		{
			add
			{
				_OnDebugNextStep	+= value;
			}

			remove
			{
				_OnDebugNextStep	-= value;
			}
		}

		public bool      DoNextStep (MappingRuleSet mrs, IRuleExec ire)
		{
			if (_OnDebugNextStep != null)
			{	DebugNextStepEventArgs	e = new DebugNextStepEventArgs(mrs, ire);
		    	_OnDebugNextStep(this, e);
			    return e.DoStep;
			}

			// With no handler attached, stepping waits one second per step and always continues.
			System.Threading.Thread.Sleep (1000);
			return true;
		}
		#endregion


		public	bool	ExecuteStepped ()
		{	if (_TargetDoc == null)
				throw new Exception("Initialization not done");

			RuleSet.ExecuteStepped(_SourceNav, TargetDoc.Root);

			return true;
		}

		public	bool		Execute()
		{	LogContext.StartProgressAction(0, 100);
			RuleSet.Execute(_SourceNav, null);
			LogContext.EndProgressAction();
			if (Issues.NumErrors > 0)
				return false;
			return	true;
		}
		#endregion

		#region Issues
		[UnSaved]
		public IssueHolder    Issues
		{	get
			{	return _issues;
			}
		}


		public void NoteError(string format, params Object[] args)
		{	string	msg	= format;
			// The text goes through string.Format only when arguments are given, so a message with
			// literal braces and no arguments is kept as it is.
			if (args != null && args.Length>0)
				msg	= string.Format(msg,args);

			NoteIssue(IssueLevel.Error, msg, null);
		}

		public void NoteIssue(IssueLevel il, string msg, object resolvObject)
		{	if (_issues.Count>100)
				return;

			Issue	i	= new Issue(il,msg,resolvObject);
			_issues.Add(i);
			LogContext.Log (i.LogLevel, msg);
			if (_issues.Count==101)
				LogContext.Info ("More than 100 issues; skipping further messages");
		}
		#endregion

		public void Progress(MappingRuleSet mrs, ProgressInfo pi)
		{	if (LogContext == null)
				return;
			// Start widens the scope by the rule set's ProgressMax, and Step or any other value
			// except End advances by one. Example: rule sets with ProgressMax 10 and 30 started
			// give a scope of 40, and after 10 steps the progress is (10/40)*100 = 25 percent.
			if (pi == ProgressInfo.Start)
				_ScopeMax	+= mrs.ProgressMax;
			else if (pi == ProgressInfo.Step)
			{	_ProgressCur++;
				_Percent	 = (int)( ((float)_ProgressCur/(float)_ScopeMax) * 100.0);
				LogContext.Progress = _Percent;
			}
			else if (pi != ProgressInfo.End)
			{	_ProgressCur++;
				_Percent	 = (int)( ((float)_ProgressCur/(float)_ScopeMax) * 100.0);
				LogContext.Progress = _Percent;
			}
		}

	}
	#endregion

}
