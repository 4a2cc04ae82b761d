/*
 * Returns the value of a named variable stored on a partner location. The scope given to the
 * constructor selects trading or system partner through PartnerType. With a GLN argument the
 * location is queried by GLN. Without one it comes from the context cache, then from the
 * document's partner or system location, then from the partner's main location. The variable is
 * looked up by name on that location and, for trading partners, also on the main location of the
 * partner's template; any miss returns an empty string.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

using ixneVio.Data;
using ixneVio.Api;

using Quavito.Goma;
using Quavito.Collections;
using Quavito.Eva.Core;

namespace ixneVio.ClassLib.Maps.MappingFunctions
{
	/// <summary>
	/// Description of GetVariable.
	/// </summary>
	public class GetVariable : IXsltContextFunction
	{
		public GetVariable(VarScope vs) { this.Scope = vs; }
		
		public enum VarScope
		{
			/// <summary>
			/// Numbering starts at 1. Both trading scopes map to PartnerType.TradingPartner and
			/// both system scopes map to SystemPartner.
			/// </summary>
			TradingPartner = 1,
			TradingPartnerLocation,
			SystemPartner,
			SystemPartnerLocation,
		};
		
		public VarScope Scope;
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
			string varName = MappingContext.GetStringOf(args[0]);
			MappingContext context = xsltContext as MappingContext;
			Location loc = null;

			if(context == null) { return string.Empty; }
			
			if(args.Length > 1)
			{
				string gln = MappingContext.GetStringOf(args[1]);

				Query q = context.App.CreateQuery( typeof(ixneVio.Data.Location) );
				q.Criterion = q.Field("Node") == context.App.Node;
				// The partner-type filter comes from Scope, so a system-scoped function never
				// finds a trading-partner location by GLN.
				q.Criterion &= q.Field("PartnerType") == PartnerType;
				q.Criterion &= q.Field("GLN") == gln;
				IReadSet locSet = q.Execute();
				
				// When several locations share the GLN, the first in the result set is taken.
				if(locSet.Count > 0)
				{
					loc = locSet[0] as Location;
				}
			}
			else
			{
				loc = context.GetCachedLocation(PartnerType);
				
				if(loc == null && context.Doc != null) {
					if(PartnerType == PartnerType.TradingPartner)
					{
						loc = context.Doc.PartnerLocation;
						if(loc == null && context.Doc.TradingPartner != null)
							loc = context.Doc.TradingPartner.MainLocation;
					}
					else
					{
						loc = context.Doc.SystemLocation;
						if(loc == null && context.Doc.SystemPartner != null)
							loc = context.Doc.SystemPartner.MainLocation;
					}
				}
			}
	
			if(loc == null)
			{
				return string.Empty;
			}
			VariableInstance vi = context.App.FindObject( loc.VariableInstances, "VariableName", varName ) as VariableInstance;
			if(vi != null)
			{
				return vi.Value;
			}
			// Only trading partners fall back to the template, and a variable on the location
			// itself takes precedence over the template's value.
			if(PartnerType == PartnerType.TradingPartner && loc.Partner.Template != null && loc.Partner.Template.MainLocation != null )
			{
				vi = context.App.FindObject( loc.Partner.Template.MainLocation.VariableInstances, "VariableName", varName ) as VariableInstance;
				if(vi != null)
				{
					return vi.Value;
				}
			}
			return string.Empty;
			
		}
		
		public ixneVio.Api.PartnerType PartnerType
		{
			get { 
				if( this.Scope == VarScope.TradingPartner || this.Scope == VarScope.TradingPartnerLocation)
					return ixneVio.Api.PartnerType.TradingPartner;
				else
					return ixneVio.Api.PartnerType.SystemPartner;
			}
		}
		#endregion
	}
}
