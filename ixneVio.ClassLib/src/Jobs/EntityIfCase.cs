/*
 * XPath-based branch in a workflow: each incoming entity object is tested against the configured
 * expression and passed on to OnTrue or OnFalse. HandleEntitiyObject stores the document and its
 * map object and builds the shared MappingContext on first use. CheckExpression then evaluates the
 * expression over a MapDocNavigator of that object, and GetBoolOf turns the XPath result into a
 * boolean. The context is kept across calls and only its Doc is refreshed.
 */
using System;
using System.ComponentModel;
using System.Xml.XPath;

using ixneVio.Data;
using Quavito.Eva.Core;
using ixneVio.Api;
using ixneVio.ClassLib.Maps;

using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Jobs
{
	[Serializable]
	[LazySerialize]
	public class EntityIfCase:WorkflowBox
	{
		// Config
		private	string				_expression;
		
		// Runtime
		[NonSerialized()]
		private LogContext			_lc;
		/// <summary>
		/// Set by Initialize; the mapping context is then reused for every later call on this
		/// instance.
		/// </summary>
		private bool				_isInitialized;
		private MappingContext		_mappingContext;

		/// <summary>
		/// Hold the current call's input, which CheckExpression and the Fire methods read.
		/// </summary>
		private Document				_document;
		private MapObjectDocument		_docObject;
		
		[Description("Enter XPath query. Every Query, which evaluates to true, 1 or a non-empty NodeSet will be seen as 'True'")]
		public string Expression
		{
			get
			{
				return(_expression);
			}
			set
			{
				_expression = value;
			}
		}

		[Browsable(false)]
		protected LogContext lc
		{
			get
			{
				if (_lc == null) 
				{
					_lc = Job.Environment.CreateLogContext("EntityIfCase","Init");
				}
				return _lc;
			}
		}
		
		[WorkflowMethod(typeof(EntityObjectHandler))]
		public void HandleEntitiyObject(object sender, EntityObjectArgs args)
		{
			if ((Expression == null)||(Expression == string.Empty))
			{
				lc.Warning("Empty expression in EntityIfCase");
				// An empty expression fires neither event, so the object goes no further down
				// either branch.
				return;
			}
			lc.Enter("HandleEntityObject");
			_document = args.Document;
			_docObject = args.DocObject as MapObjectDocument;

			if (!_isInitialized)
			{
				Initialize();
			}
			// Refreshed on every call because the context outlives a single document.
			_mappingContext.Doc = _document;
			bool xpathResult = CheckExpression();
			lc.Trace("Expression {0} is {1}",Expression,xpathResult);
			if (xpathResult)
			{
				FireOnTrue();
			}
			else
			{
				FireOnFalse();
			}
			lc.Leave();
		} //HandleEntitiyObject

		private void Initialize()
		{
			_mappingContext							= new MappingContext();
			_mappingContext.App					    = Job.LocalApp;
			_mappingContext.Doc						= _document;
			_mappingContext.ProcessEnvironment		= Job.Environment;
			_isInitialized = true;
		} // Initialize
		private bool CheckExpression()
		{
			MapDocNavigator mn = new MapDocNavigator(_docObject);
			object evalRes = null;
			// Compiled anew on each call.
			XPathExpression xpe = mn.Compile(Expression);
			xpe.SetContext(_mappingContext);
			// The evaluation runs inside a write transaction that is committed afterwards.
			using(ITransaction t = App.WriteTransaction())
			{
				evalRes = mn.Evaluate(xpe);
				t.Commit();
			}
			return GetBoolOf(evalRes);
		} // CheckExpression

		/// <summary>
		/// True for true, a positive int or double, a non-empty string other than "false" ignoring case, or a
		/// non-empty node set; any other result counts as false.
		/// </summary>
		private bool GetBoolOf(object o)
		{
			bool result = false;
			if (o.GetType() == typeof(bool))
			{
				result = (bool)o;
			}
			else
			{
				if (o is Int32)
				{
					result = (int)o > 0;
				}
				else if (o is double)
				{
					result = (double)o > 0;
				}
				else if (o is string)
				{
					if ((((string)o)!=null)&&(((string)o)!=string.Empty)&&(string.Compare((string)o,"false",true) != 0))
					{
						result = true;
					}
				}
				else if (o is XPathNodeIterator)
				{
					XPathNodeIterator xi = o as XPathNodeIterator;
					// MoveNext advances the iterator, so an empty node set counts as false and any
					// node as true.
					if (xi.MoveNext())
					{
						result = true;
					}
				}
			} // not bool
			return result;
		} // GetBoolOf
		private void FireOnTrue()
		{
			// Without subscribers nothing happens.
			if (OnTrue == null) return;
			EntityObjectArgs args = null;
			// Fresh args carry the same document and map object onward.
			args = new EntityObjectArgs(_document,_docObject);
			ExecutionHelper.Execute(this,this.OnTrue,args);
		} // FireOnTrue
		
		private void FireOnFalse()
		{
			if (OnFalse == null) return;
			EntityObjectArgs args = null;
			args = new EntityObjectArgs(_document,_docObject);
			ExecutionHelper.Execute(this,this.OnFalse,args);
		} // FireOnFalse

		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event EntityObjectHandler OnTrue;
		[WorkflowEvent(WorkflowDockingDef.Multiple)]
		public event EntityObjectHandler OnFalse;

	}
}
