/*
 * Lets XSLT call public methods of plugin types as extension functions. GetFunctionReference
 * splits a dotted name into namespace, class and method; FindMethodInfo searches the types
 * PluginManager reports for the IMapFunctionExtender interface for a matching public method that
 * carries MappingFunctionAttribute, and the result is wrapped. The XSLT processor reads argument
 * and return types from the method signature, then calls Invoke. Invoke converts each argument,
 * creates the target instance once, passes it system variables and the logger when it implements
 * the matching interfaces, and calls the method. Log must be set before an ISystemVariableConsumer
 * instance is invoked, because Trace is called on it.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Reflection;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
	/// Wraps a C# Methode to parse parameter values submitted by the XSLT Processor to 
	/// apropriate CLI types and translates the return value to an XPath value.
	/// Also supports String functions/values and XPath node set functions/values 
	/// translating nodes into a string. 
	/// </summary>
	public class MapFunctionExtender : IXsltContextFunction, ILoggingObject
	{
		private MethodInfo _methodInfo;
		private Type _targetType;
		private System.Reflection.ParameterInfo[] _params;
		/// <summary>
		/// Created on the first Invoke and reused for every later call through this wrapper.
		/// </summary>
		private object _instance;
		private ILogContext _lc;

		#region public constructor
		public MapFunctionExtender(MethodInfo mi)
		{
			this._methodInfo = mi;
			// The type the method was obtained from is the type that gets instantiated.
			this._targetType = mi.ReflectedType;
			this._params = mi.GetParameters();
		}
		#endregion

		#region ILoggingObject Member
		public ixneVio.Api.ILogContext Log {
			get {
				return _lc;
			}
			set {
				_lc = value;
			}
		}
		#endregion

		#region IXsltContextFunction Member
		public XPathResultType[] ArgTypes
		{
			get 
			{
				XPathResultType[] types = new XPathResultType[this._params.Length];
				for (int i=0; i< this._params.Length; i++)
				{
					types[i] = TranslateType(_params[i].ParameterType);
				}
				return types;
			}
		}
		public XPathResultType ReturnType
		{
			get
			{
				return TranslateType(this._methodInfo.ReturnType);
			}
		}

		/// <summary>
		/// Minargs equals Maxargs, so every parameter must be supplied: there are no optional or
		/// variable arguments.
		/// </summary>
		public int Minargs
		{
			get { return _params.Length; }
		}

		public int Maxargs
		{
			get { return _params.Length; }
		}

		public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{

			object[] parameters = new object[args.Length];
			for (int i=0; i<args.Length && i < _params.Length; i++)
			{
				object arg  = args[i];
				// A node set bound to a node set parameter is passed on untouched. For any other
				// parameter type it becomes the string value of its first node, or null when it is
				// empty, and is then converted. Two nodes <a>5</a>, <a>7</a> going into an int
				// parameter reach TypeConversion.Convert as "5".
				if(args[i] is XPathNodeIterator)
				{
					if(_params[i].ParameterType != typeof(XPathNodeIterator))
					{
						XPathNodeIterator ni  = arg  as XPathNodeIterator;
						if (ni.MoveNext())
						{
							arg = ni.Current.Value;
						}
						else 
						{
							arg = null;
						}
						arg = ixneVio.BaseLib.TypeConversion.Convert(arg, _params[i].ParameterType);
					}
				}
				else
				{
					arg = ixneVio.BaseLib.TypeConversion.Convert(arg, _params[i].ParameterType);
				}
				parameters[i] = arg;
			}
			object ret = null;
			try
			{
				// The instance must exist before variables and the logger can be handed to it, and
				// both are set before the method runs.
				this.EnshureInstance();
				this.GetSystemVariables(xsltContext);
				this.GetLoggingObject();
				ret = this._methodInfo.Invoke(_instance, parameters);
			}
			catch(Exception rex)
			{
				// Errors with an inner exception, such as ones thrown from the invoked method, are
				// raised again as text; others are raised as they are.
				if(rex.InnerException!= null) throw new System.Exception(rex.InnerException.ToString());
				throw;
			}
			return ret;
		}

		#endregion

		#region EnshureInstance
		private void EnshureInstance()
		{
			if(this._instance == null) 
			{
				this._instance = PluginManager.CreateInstance(this._targetType);
			}
		}
		#endregion

		private void GetSystemVariables(XsltContext xsltContext)
		{
			if(this._instance is ISystemVariableConsumer)
			{
				// The XSLT context is expected to be a MappingContext; without an application no
				// variables are set.
				ixneVio.Data.Application app = (xsltContext as MappingContext).App;
				if(app != null)
				{
					// The variables are read inside a read transaction on the application.
					using(app.ReadTransaction())
					{
						this.Log.Trace(
							"Instance is ISystemVariableConsumer; setting Variables");

						(this._instance as ISystemVariableConsumer).Variables = 
							app.Node.GetSystemVariables();
					}
				}
			}
		}
		private void GetLoggingObject()
		{
			if(this._instance is ILoggingObject)
			{
				(this._instance as ILoggingObject).Log = this._lc;
			}
		}

		#region public static GetFunctionReference
		/// <summary>
		/// Returns null for a null or empty name, a name with fewer than two parts, or a name that
		/// matches no method.
		/// </summary>
		public static MapFunctionExtender GetFunctionReference(string fullFunctionName)
		{
			if(fullFunctionName == null || fullFunctionName == string.Empty) return null;
			string className		= null;
			string nameSpace		= null;
			string functionName		= null;
			if(!ParseFunctionName(fullFunctionName, out nameSpace, out className, out functionName))
			{
				return null;
			}
			MethodInfo mi = FindMethodInfo(nameSpace, className, functionName);
			if(mi == null) return null;
			return new MapFunctionExtender(mi);
		}
		#endregion
		#region public static FindMethodInfo(
		public static System.Reflection.MethodInfo FindMethodInfo(
			string nameSpace, string className, string functionName)
		{
			// Returns the first match in the order the types come back. The class is matched by
			// simple name, and a null namespace matches any namespace.
			Type[] types = PluginManager.GetTypesByInterface("ixneVio.Api.IMapFunctionExtender");
			foreach(Type t in types)
			{
				if(className != t.Name) continue;
				if(nameSpace!= null && nameSpace != t.Namespace) continue;
				// GetMethod looks up by name only; if a type has several public overloads with
				// that name it throws AmbiguousMatchException.
				System.Reflection.MethodInfo mi =  t.GetMethod(functionName);
				if(mi == null || !mi.IsPublic) continue;
				if(ReflectionTools.GetAttribute(mi, 
						typeof(MappingFunctionAttribute), true) == null) continue;
				return mi;
			}
			return null;
		}
		#endregion
		#region public static ParseFunctionName(
		public static bool ParseFunctionName(
			string fullFunctionName, out string nameSpace, out string className, out string functionName)
		{
			className		= null;
			functionName	= null;
			nameSpace		= null;
			if(fullFunctionName == null) 
				throw new ArgumentException("FunctionName may not be null", "fullFunctionName");
			// "a.b.Tools.Sum" gives namespace "a.b", class "Tools" and function "Sum"; "Tools.Sum"
			// gives a null namespace; "Sum" returns false.
			string[] parts = fullFunctionName.Split('.');
			if(parts.Length < 2) 
			{
				return false;
			}
			className		= parts[parts.Length-2];
			functionName	= parts[parts.Length-1];
			nameSpace		= null;
			if(parts.Length > 2) nameSpace = string.Join(".", parts, 0, parts.Length-2);
			return true;
		}
		#endregion
		#region TranslateType
		/// <summary>
		/// Maps CLI types onto XPath types: string, bool and the numeric types map directly, and
		/// node iterators map to NodeSet. A navigator maps to String. Subclasses are matched only
		/// when they derive directly from the iterator or navigator class. Every other type maps to
		/// Any.
		/// </summary>
		private static XPathResultType TranslateType(Type t)
		{
			XPathResultType res = XPathResultType.Any;
			if(t == typeof(string)) res = XPathResultType.String;
			else if(t == typeof(bool)) res = XPathResultType.Boolean;
			else if(t == typeof(int)||t == typeof(long)||t == typeof(float)||t == typeof(double)||t == typeof(decimal)) 
				res = XPathResultType.Number;
			else if(t == typeof(bool)) res = XPathResultType.Boolean;
			else if(t == typeof(XPathNodeIterator) || t.BaseType == typeof(XPathNodeIterator)) 
				res = XPathResultType.NodeSet;
			else if(t == typeof(XPathNavigator)|| t.BaseType == typeof(XPathNavigator)) 
				res = XPathResultType.String;
			return res;
		}
		#endregion
	}
}
