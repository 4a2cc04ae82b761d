using System.Xml;
using System.Diagnostics;
using Quavito.Services.Tracing;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence
{
	/// <summary>	
	/// Persistence options read from the configuration.
	/// </summary>		
	public class GomaConfiguration
	{
		private const string TracePrefix="Goma.GomaConfiguration";
		private bool _reloadObjectsBeforeDelete=false;
		/// <summary>
		/// Defaults used when the document, the goma node or an attribute is absent.
		/// </summary>
		private int _contextTransactionLockTimeoutInMilliseconds=5000;
		/// <summary>
		/// Construct by configuration data from .config file
		/// </summary>
		public GomaConfiguration(XmlDocument xmlConfig)
		{
			using (ScopeTrace trace=new ScopeTrace(GomaTrace.TraceSwitch.TraceVerbose, TracePrefix+".GomaConfiguration"))
			{
				// A null document keeps the defaults instead of failing.
				if (xmlConfig!=null)
				{
					XmlNode nodeGomaConfig=null;
					XmlNode nodeGomaOptions=null;
					nodeGomaConfig=xmlConfig.SelectSingleNode("configuration/goma");
					if (nodeGomaConfig!=null)
					{
						// The options node may be null here; the attribute readers are handed the
						// current value as the default to fall back on.
						nodeGomaOptions=nodeGomaConfig.SelectSingleNode("options");
						this._reloadObjectsBeforeDelete=XmlFunctions.GetBoolAttribute(nodeGomaOptions,"reloadObjectsBeforeDelete",this._reloadObjectsBeforeDelete);
						this._contextTransactionLockTimeoutInMilliseconds=XmlFunctions.GetInt32Attribute(nodeGomaOptions,"contextTransactionLockTimeoutInMilliseconds",this._contextTransactionLockTimeoutInMilliseconds);				
					}
				}
			}
		}
		/// <summary>
		///  The data are reloaded before an delete operation on a meta class
		/// </summary>
		public bool ReloadObjectsBeforeDelete{get{return(this._reloadObjectsBeforeDelete);}}
		/// <summary>
		/// The lock timeout for context transactions 
		/// </summary>
		public int ContextTransactionLockTimeoutInMilliseconds{get{return(this._contextTransactionLockTimeoutInMilliseconds);}}

	}
}
