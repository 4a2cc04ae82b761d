using System;

namespace Quavito.Services.Tracing
{
	/// <summary>
	/// Utilitities for the static tracing API.
	/// </summary>
	public sealed class Utilities
	{
		public static void WriteCallees(System.Delegate target)
		{
			int index = 0;
			string delegateType;
			string delegateHash;

			// Static delegates have a null Target, so the method's declaring type is used instead.
			foreach(System.Delegate d in target.GetInvocationList()) 
			{
				Type calleeType = d.Target != null ? d.Target.GetType() : d.Method.DeclaringType;
				delegateType = (calleeType != null) ? calleeType.Namespace + "." + calleeType.Name : string.Empty;
				delegateHash = d.Target != null ? d.Target.GetHashCode().ToString() : string.Empty;
				// The message is built but not written anywhere.
				string traceMessage = string.Format(" {0}) callee of type '" + delegateType + "' with id '" + delegateHash 
					+ "' calling '" + target.Method.Name + "' method", index);
				index++;
			}
		}
	}
}
