/*
 * Returns the next value of a named counter to an XSLT map as a string. Invoke reads the counter
 * name and an optional reference key and keeps the calling MappingContext in _context. It then
 * asks the session of the process environment when there is one, and otherwise calls
 * GetLocalCounterValue. That local path works inside a write transaction that it rolls back, so
 * its result is not stored.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of CounterFunctions.
	/// </summary>
	public class CounterFunctions : IXsltContextFunction
	{
		/// <summary>
		/// Invoke sets this before GetLocalCounterValue reads it, so the helper depends on that
		/// call order.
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
			// This key is used when the map passes only the counter name.
			string counterRefKey = "Default";
			
			_context = xsltContext as MappingContext;
			
			if(args.Length > 1)
			{
				counterRefKey = MappingContext.GetStringOf(args[1]);
			}
			
			if(counterName == null || counterName == string.Empty)
			{
				throw new Exception("No counter name specified");
			}
			bool maxReached = false;
			
			long counterValue = -1;
			
			if(_context.ProcessEnvironment != null && _context.ProcessEnvironment.Session != null) {
				counterValue = _context.ProcessEnvironment.Session.GetNextCounterValue( counterName, counterRefKey, out maxReached );
			} else {
				counterValue = GetLocalCounterValue( counterName, counterRefKey );
			}
			
			return counterValue.ToString();
		}

		private long GetLocalCounterValue(string counterName, string counterRefKey)
		{
			long counterValue = -1;
		
			using(Quavito.Eva.Core.ITransaction trx = _context.App.WriteTransaction())
			{	
				ixneVio.Data.CounterDef cDef = _context.App.Node.FindCounterDef ( counterName );
				if(cDef == null)
				{
					throw new Exception("Unable to find Counter Definition: " + counterName);
				}
				
				ixneVio.Data.CounterValue cValue = cDef.FindCounterValue( counterRefKey );
				
				if(cValue == null) {
					// A key that has no stored value yet starts at the definition's FirstValue.
					counterValue = cDef.FirstValue;
				} else {
					counterValue = cValue.CalculateNextValue();
				}
				
				// Rolling back discards whatever CalculateNextValue changed within this
				// transaction.
				trx.Rollback();
			}
		
			return counterValue;
		}
		#endregion
	}
}
