/*
 * Returns the current value of a named counter as a string, without advancing it. Invoke takes the
 * counter name and an optional reference key, which defaults to "Default", and keeps the
 * MappingContext in _context. It asks the process session when there is one; otherwise
 * GetLocalCurrentCounterValue reads the stored value inside a read transaction.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of CurrentCounterValue.
	/// </summary>
	public class CurrentCounterValue : IXsltContextFunction
	{
		/// <summary>
		/// Invoke writes this and GetLocalCurrentCounterValue reads it, so Invoke must run first.
		/// </summary>
		MappingContext _context;
		
		#region IXsltContextFunction Members

		public XPathResultType[] ArgTypes
		{
			get { return new XPathResultType[] { XPathResultType.String, XPathResultType.String}; }
		}

		public XPathResultType ReturnType
		{
			get { return XPathResultType.String; }
		}

		public int Minargs
		{
			get { return 1; }
		}

		public int Maxargs
		{
			get { return 2; }
		}

		public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
		{
			string counterName = MappingContext.GetStringOf(args[0]);
			string counterRefKey = "Default";
			
			_context = xsltContext as MappingContext;
			
			if(args.Length > 1)
			{
				counterRefKey = MappingContext.GetStringOf(args[1]);
			}
			
			// An empty or missing name fails before any lookup, on either path.
			if(counterName == null || counterName == string.Empty)
			{
				throw new Exception("No counter name specified");
			}
			
			long counterValue = -1;
			
			if(_context.ProcessEnvironment != null && _context.ProcessEnvironment.Session != null) {
				counterValue = _context.ProcessEnvironment.Session.GetCurrentCounterValue( counterName, counterRefKey );
			} else {
				counterValue = GetLocalCurrentCounterValue( counterName, counterRefKey );
			}
			
			return counterValue.ToString();
		}

		private long GetLocalCurrentCounterValue(string counterName, string counterRefKey)
		{
			long counterValue = -1;
		
			using(Quavito.Eva.Core.ITransaction trx = _context.App.ReadTransaction())
			{	
				ixneVio.Data.CounterDef cDef = _context.App.Node.FindCounterDef ( counterName );
				if(cDef == null)
				{
					throw new Exception("Unable to find Counter Definition: " + counterName);
				}
				
				ixneVio.Data.CounterValue cValue = cDef.FindCounterValue( counterRefKey );
				
				// Unlike the next-value function, a key with no stored value is an error here; it
				// does not fall back to the definition's first value.
				if(cValue == null) {
					throw new Exception("Unable to find Counter Value Definition: " + counterRefKey );
				}
				
				counterValue = cValue.CurrentValue;
			}
		
			return counterValue;
		}
		#endregion
	}
}
