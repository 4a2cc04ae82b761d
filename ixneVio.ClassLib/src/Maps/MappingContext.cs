/*
 * Supplies the XPath context for mapping transformations. It resolves variables and custom
 * functions and shares state with those functions while they run. Variables sit in one name-keyed
 * table, so a value stored with SetVal is what a $name reference reads when evaluated, whether it
 * was stored before or after the reference was resolved. Function names containing a dot go to
 * MapFunctionExtender, and every other name goes through a fixed switch that builds a new function
 * object per resolution. Functions receive this context in Invoke and use it to reach the mapping,
 * the cached partner locations and the issue list. The static converters turn XPath argument
 * values into strings, dates, booleans and integers.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Xml;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using ixneVio.ClassLib.Maps.MappingFunctions;
using ixneVio.BaseLib;
using ixneVio.Api;
using ixneVio.Data;

namespace ixneVio.ClassLib.Maps
{
	public class MappingContext : XsltContext
	{
		private Mapping _mapping;
		private ProcessEnvironment _processEnvironment;
		private ixneVio.Data.Application _app;
		private ixneVio.Data.Document _doc;
		/// <summary>
		/// Read by AddErrorIssue, which uses its second argument as a key here to find the object
		/// attached to the issue; nothing in this class fills it.
		/// </summary>
		private Hashtable _refVariables = new Hashtable();
		/// <summary>
		/// Maps a variable name to its single MapVar instance; created by the parameterless
		/// constructor, which the other constructor chains to.
		/// </summary>
		private Hashtable _variables;
		/// <summary>
		/// At most one location is cached per partner type, and each CacheLocation call replaces
		/// the earlier entry of that type.
		/// </summary>
		private Location _cacheTradingPartnerLocation;
		private Location _cacheSystemPartnerLocation;
	
		public Mapping Mapping {
			get { return _mapping; }
			set { _mapping = value; }
		}

		public ProcessEnvironment ProcessEnvironment {
			get { return _processEnvironment; }
			set { _processEnvironment = value; }
		}

		public ixneVio.Data.Application App {
			get { return _app; }
			set { _app = value; }
		}

		public ixneVio.Data.Document Doc {
			get { return _doc; }
			set { _doc = value; }
		}

		public Hashtable RefVariables {
			get { return _refVariables; }
		}

	
		/// <summary>
		/// Each context gets its own fresh NameTable and variable table, so variables are never
		/// shared between contexts.
		/// </summary>
		public MappingContext():base(new NameTable())
		{
			_variables = new Hashtable();		
		}
		
		public MappingContext(Mapping m): this()
		{
			_mapping = m;
		}
		
		/// <summary>
		/// Creates the variable on first use and overwrites it afterwards. The value is reduced to
		/// a string here and again by the MapVar setter, which leaves a string unchanged.
		/// </summary>
		public void SetVal(string name, object val)
		{
			MapVar mv = _variables[name] as MapVar;
			if (mv == null)
			{
				mv = new MapVar(name);  
				_variables.Add(name,mv);
			}
			mv.Value = GetStringOf(val);
		}

		/// <summary>
		/// Returns null both for an unknown name and for a variable whose stored value is null.
		/// </summary>
		public string GetVal(string name)
		{
			MapVar mv = _variables[name] as MapVar;
			if (mv == null)
				return null;
			return mv.Value;
		}

		/// <summary>
		/// Get-or-create: repeated calls with one name return the same MapVar, so a reference
		/// handed to XPath sees every later SetVal on that name.
		/// </summary>
		public MapVar SaveGetVar(string name)
		{
			MapVar mv = _variables[name] as MapVar;
			if (mv == null)
			{
				mv = new MapVar(name);  
				_variables.Add(name,mv);
			}
			return mv;
		}

		/// <summary>
		/// Caches a Location for later reuse during a Transformation: eg. for Replace-statement with Location-Values
		///	</summary>
		///	<param name="loc"></param>
		public void CacheLocation(Location loc)
		{
			// Only trading-partner and system-partner locations are accepted; any other type
			// throws, and a null loc fails when PartnerType is read.
			if (loc.PartnerType == PartnerType.TradingPartner)
				_cacheTradingPartnerLocation = loc;
			else if (loc.PartnerType == PartnerType.SystemPartner)
				_cacheSystemPartnerLocation = loc;
			else
				throw new Exception("Unknown location type: " + loc.PartnerType);
		}

		///	<summary>
		///	Get a Location from the cache by Location type
		///	</summary>
		///	<param name="type"></param>
		public Location GetCachedLocation(PartnerType type)
		{
			// Returns null for a known type that has not been cached yet.
			if (type == PartnerType.TradingPartner)
				return _cacheTradingPartnerLocation;
			else if (type == PartnerType.SystemPartner)
				return _cacheSystemPartnerLocation;
			else
				throw new Exception("Unknown location type: " + type);
		}

		/// <summary>
		/// A ProcessEnvironment takes precedence and the Mapping is only the fallback; with neither
		/// set, the message is dropped without error.
		/// </summary>
		public void AddTask(TaskMessage tm, string msg, object o)
		{
			if (ProcessEnvironment != null)
			{
				ProcessEnvironment.AddTask(tm, msg, o);
				return;
			}
			if (Mapping != null)
				Mapping.NoteError("TaskMessage: {0} - {1} [{2}]",tm, msg, o);
		}

		public void AddIssue(IssueLevel il, string msg, object resolvObject)
		{
			// Requires a mapping; with none set this call throws a NullReferenceException.
			_mapping.NoteIssue(il, msg, resolvObject);
		}

		public IssueLevel IssueLevel
		{
			get
			{
				return _mapping.Issues.WorstLevel;
			}
		}
		

		#region Implementation of XSltContext
		/// <summary>
		/// The prefix is ignored, so prefixed and unprefixed references to one local name share a
		/// variable, and unknown names are created instead of rejected.
		/// </summary>
		public override IXsltContextVariable ResolveVariable(string prefix, string name)
		{
			return SaveGetVar(name); // got one
		}

		public override int CompareDocument(string baseUri,string nextbaseUri)
		{
			// this is something to do, but we are not
			return 0;
		}

		public override bool PreserveWhitespace(XPathNavigator node)
		{
			// not relevant, since we have no whitespaces, but also not deservingly implemented
			// everything is relevant generally
			return true;
		}

		public override bool Whitespace
		{
			get
			{
				// not relevant, since we have no whitespaces, but also not deservingly implemented
				// everything is relevant generally
				return true;
			}
		}

		/// <summary>
		/// ArgTypes is not consulted; resolution depends only on the name, so each function checks
		/// its own arguments when invoked.
		/// </summary>
		public override IXsltContextFunction ResolveFunction(string prefix, string name, XPathResultType[] ArgTypes)
		{
			if (name == null)
				return null; // they all need a name of one or another sort
			// A dotted name always takes the extender route, and an unknown dotted name throws
			// instead of falling through to the built-in switch.
			if (name.IndexOf('.') != -1)
			{
				IXsltContextFunction ixarg = MapFunctionExtender.GetFunctionReference(name);
				
				if (ixarg == null)
				{
					throw new Exception("No such custom function: " + name);
				}

				// Failures while attaching the mapping's log are swallowed, for example when no
				// mapping is set, so the function is still returned without a log.
				try
				{
					if (ixarg is ILoggingObject)
						(ixarg as ILoggingObject).Log = _mapping.LogContext;
				}
				catch (Exception)
				{
				}
				return ixarg;
			}
			// Several names are aliases for the same implementation, e.g. FormatNumber and
			// CustomNumberFormat, or TPBackendId and TradingPartnerBackendReference.
			switch (name)
			{
				case "PadString":
					return new PadString();
				case "CustomNumberFormat":
					return new CustomNumberFormat();
				case "FormatNumber":
					return new CustomNumberFormat();
				case "ActualDateTime":
					return new ActualDateTime();
				case "CompareDateTime":
					return new CompareDateTime();
				case "ConvertEdifactDate":
					return new ConvertEdifactDate();
				case "FormatDateTime":
					return new FormatDateTime();
				case "NotEmptyDateTime":
					return new NotEmptyDateTime();
				case "NotEmptyNumeric":
					return new NotEmptyNumeric();
				case "TPBackendId": 
					return new LocationBackendReference(PartnerType.TradingPartner); //old -> "TradingPartnerBackendReference"
				case "TradingPartnerBackendReference": 
					return new LocationBackendReference(PartnerType.TradingPartner); 
				case "TradingPartnerLocationBackendReference": 
					return new LocationBackendReference(PartnerType.TradingPartner); 
				case "SystemPartnerLocationBackendReference": 
					return new LocationBackendReference(PartnerType.SystemPartner); 
				// Built the same way as SystemPartnerLocationBackendReference.
				case "OwnLocationBackendReference": 
					return new LocationBackendReference(PartnerType.SystemPartner); 
				case "TradingPartnerGLN": 
					return new LocationGlnFromBackendReference(PartnerType.TradingPartner);
				case "OwnLocationGLN": 
					return new LocationGlnFromBackendReference(PartnerType.SystemPartner);
				// Variants differ only in the options passed: TradingPartnerSpecific scopes the
				// lookup to the trading partner and AutoAdd is left out of the NoAuto names.
				case "LookupTPValue": 
					return new LookupValue(LookupValueOptions.TradingPartnerSpecific | 
						LookupValueOptions.AutoAdd); 
				case "LookupValueDescription": 
					return new LookupValue(LookupValueOptions.GetVPDescription);
				case "LookupTPValueNoAuto": 
					return new LookupValue(LookupValueOptions.TradingPartnerSpecific | 
						LookupValueOptions.None); 
				case "LookupGlobalValue": 
					return new LookupValue(LookupValueOptions.AutoAdd); 
				case "LookupGlobalValueNoAuto": 
					return new LookupValue(LookupValueOptions.None); 

				case "LookupGlobalKeyNoAuto": 
					return new LookupKey(LookupValueOptions.None); 
				case "LookupGlobalKey": 
					return new LookupKey(LookupValueOptions.AutoAdd); 

				case "LookupPartnerLocationAutoAddLookupValue": 
					return new LookupLocationAutoAddLookupValue(PartnerType.TradingPartner); 
				case "LookupPartnerLocationValue": 
					return new LookupLocationValue(PartnerType.TradingPartner); 
				case "LookupPartnerLocationValueDescription": 
					return new LookupLocationValue(PartnerType.TradingPartner, LookupValueOptions.GetVPDescription); 
				case "LookupOwnLocationValue": 
					return new LookupLocationValue(PartnerType.SystemPartner); 
				case "LookupPartnerLocationAddLookupValue": 
					return new LookupLocationAddLookupValue(PartnerType.TradingPartner); 
				case "LookupOwnLocationAddLookupValue": 
					return new LookupLocationAddLookupValue(PartnerType.SystemPartner); 

				case "Translate":
					return new TranslateFunction();
				case "GroupBy": 
					return new GroupBy(); 
				case "GroupByEx": 
					return new GroupByEx(); 
				// Same function as GroupByEx with SortResult switched on before it is returned.
				case "GroupByExSorted": 
					GroupByEx gbest = new GroupByEx();
					gbest.SortResult = true;
					return gbest;
				case "Division":
					return new Division();
				case "MakeNumeric":
					return new MakeNumeric();
				case "SelectDistinct":
					return new SelectDistinct();
				case "AddDatesTimes":
					return new AddDatesTimes();
				// Three spellings are accepted for the same function.
				case "IIf":
				case "Iif":
				case "iif":
					return new IIf();
				case "NextCounterValue":
					return new CounterFunctions();
				case "CurrentCounterValue":
					return new CurrentCounterValue();
				case "GetTradingPartnerName":
					return new TradingPartnerName();
				case "GetSystemPartnerName":
					return new SystemPartnerName();
				case "GetOwnLocationName":
					return new OwnLocationName();
				case "CheckSumM10":
					return new CheckSumM10();
				case "GetArticleDetailsByEAN":
					return new GetArticleDetailsByEAN();
				case "GetLocationDetailsByGLN":
					return new GetLocationDetailsByGLN();
				case "GetFileName":
					return new GetFileName();
				case "GetArticleDetailsByArtNumber":
					return new GetArticleDetailsByArtNumber();
				case "GetWeekNumber":
					return new GetWeekNumber();
				case "Ucase":
					return new Ucase();
				case "Number":
					return new Number();
				case "RemoveLetters":
					return new RemoveLiterals();
				case "RemoveZero":
					return new RemoveZero();
				case "GetTradingPartnerTNr":
					return new TradingPartnerTNr();
				case "GetTradingPartnerGLN":
					return new TradingPartnerTNr(TradingPartnerTNr.ReturnFieldCode.GLN);
				case "GetSystemPartnerTNr":
					return new SystemPartnerTNr();
				case "GetTradingPartnerLocationName":
					return new TradingPartnerLocationName();
				case "CheckNumeric":
					return new CheckNumeric();
				case "Trim":
					return new Trim();
			//generic Variable-Access
				case "GetTradingPartnerLocationVariable":
					return new GetVariable(GetVariable.VarScope.TradingPartnerLocation);
				case "GetTradingPartnerVariable":
					return new GetVariable(GetVariable.VarScope.TradingPartner);
				case "GetSystemPartnerLocationVariable":
					return new GetVariable(GetVariable.VarScope.SystemPartnerLocation);
				case "GetSystemPartnerVariable":
					return new GetVariable(GetVariable.VarScope.SystemPartner);
				case "AddErrorIssue":
					return new AddErrorIssue();
				case "HasError":
					return new HasError();
				case "Replace":
					return new Replace();
				case "Split":
					return new Split();
				case "FixString":
					return new FixString();
				case "XVar":
					return new XVar();
				case "GetTradingPartnerPriceLine":
					return new GetTradingPartnerPriceLine();
				case "GetPriceLineByName":
					return new GetPriceLineByName();
				// Any name not listed, including a case mismatch such as "trim", throws, which
				// aborts the evaluation that asked for the function.
				default:
					throw new Exception("Unable to locate function called " + name);
			}
		}
		#endregion

		#region converts for inner value retrieval
 
		/// <summary>
		/// A string is returned unchanged. A node-set yields the text of its first node, or null
		/// when empty. Anything else goes through Convert.ToString, which turns null into an empty
		/// string and a double such as 2.5 into culture-formatted text.
		/// </summary>
		public static string GetStringOf(object o)
		{
			string s = o as string;
			if (s != null)
				return s;
			if (o is XPathNodeIterator)
			{
				XPathNodeIterator xni = o as XPathNodeIterator;
				// MoveNext advances the caller's iterator, so passing the same iterator again
				// reads its next node.
				if ((xni.MoveNext() == false))
					return null;
				o = xni.Current.Value;
			}
			s = o as string;
			if (s == null)
				s = Convert.ToString(o);
			return s;
		}
		
		/// <summary>
		/// Returns DateTime(0), the earliest DateTime, when the argument yields no string or
		/// StringTools.FromXmlString returns null, so such input sorts before every real date.
		/// </summary>
		public static DateTime GetDateTimeOf(object o)
		{
			DateTime dt = new DateTime(0);
			string s = GetStringOf(o);
			if (s == null)
				return dt;

			object otemp = StringTools.FromXmlString(s, typeof(DateTime));
			if (otemp == null)
				return dt;
			dt = (DateTime)(otemp);

			return dt;
		}

		/// <summary>
		/// A bool is used as is, and strings and the first node of a node-set go through
		/// XmlConvert.ToBoolean, which accepts "true", "false", "1" and "0" and throws on other
		/// text. An empty node-set or any other type gives false, and a null argument throws at
		/// GetType.
		/// </summary>
		public static bool GetBoolOf(object o)
		{
			bool b = false;
			if (o.GetType() == typeof(bool))
				b = (bool)o;
			else if (o is string)
				b =  XmlConvert.ToBoolean(o as string);
			else if (o is XPathNodeIterator)
			{
				XPathNodeIterator xni =o as XPathNodeIterator;
				if ((xni.MoveNext() == false))
					return false;
				b = XmlConvert.ToBoolean(xni.Current.Value);
			}
			return b;
		}
		
		public static int GetIntOf(object o)
		{
			// Text that is not a whole number, such as "1.5", or an empty node-set, which gives
			// null, makes XmlConvert.ToInt32 throw.
			return XmlConvert.ToInt32(GetStringOf(o));
		}
		#endregion
	}
}
