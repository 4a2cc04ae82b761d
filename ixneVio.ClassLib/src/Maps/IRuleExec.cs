using System.Xml.XPath;

namespace ixneVio.ClassLib.Maps
{
	/// <summary>
    /// Baustein zur Ausführung eines Mapping-Rule (ixneVio.Data.MappingRule).
	/// </summary>
	public interface IRuleExec
	{
		/// <summary>
		/// Name of the rule shown to the user.
		/// </summary>
		string Name { get; }

        /// <summary>
        /// Erstellung fest zugeordneter vorhandener Objekte aus einer XPath-Navigatorposition
        /// </summary>
        /// <param name="nav"></param>
        /// <param name="e"></param>
        void Execute(XPathNavigator nav, MapObjectElement e);

        /// <summary>
        /// Drops compiled expressions, e.g. after the rule text changes.
        /// </summary>
        void ClearExpressionCache();

		/// <summary>
		/// Free slot for caller data, plus the rule set that owns this rule.
		/// </summary>
		object Tag { get; set; }
		MappingRuleSet Parent { get; set; }

		/// <summary>
		/// A disabled rule is skipped.
		/// </summary>
		bool IsDisabled { get; set;}
	}
}
