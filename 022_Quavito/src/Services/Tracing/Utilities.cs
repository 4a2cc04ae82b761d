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

			// Static delegates have a null Target, which would throw here.
			foreach(System.Delegate d in target.GetInvocationList()) 
			{
				delegateType = d.Target.GetType().Namespace + "." + d.Target.GetType().Name;
				delegateHash = d.Target.GetHashCode().ToString();
				// The message is built but not written anywhere.
				string traceMessage = string.Format(" {0}) callee of type '" + delegateType + "' with id '" + delegateHash 
					+ "' calling '" + target.Method.Name + "' method", index);
				index++;
			}
		}
	}
}
