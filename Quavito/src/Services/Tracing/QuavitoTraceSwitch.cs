/*
 * Lets a switch left at Off take its level from the nearest ancestor switch that is not Off, found
 * by trimming its dotted display name, and writes messages tagged with its category and the
 * calling assembly's name.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Quavito.Services.Tracing
{
	/// <summary>
	/// Extends the TraceSwitch-Class with capabilities for category based
	/// logging and first level inheritance.
	/// </summary>
	public class QuavitoTraceSwitch : System.Diagnostics.TraceSwitch
	{
		private readonly string _category;

		
		public QuavitoTraceSwitch(string displayName, string description, string category)
				: base(displayName, description)
		{
			if (Level == TraceLevel.Off)
				CheckDisplayPath(displayName);

			_category = category;
		}
		
		public void WriteLine(string message)
		{
			Assembly assembly = Assembly.GetCallingAssembly();
			QuavitoTrace.WriteLine(message, _category, assembly.FullName);
		}
		
		public string Category
		{
			get { return _category; }
		}
		
		private void CheckDisplayPath(string displayName)
		{
			int i = displayName.IndexOf('.');

			if (i > 0)
			{
				// Moves i to the last dot; for "A.B.C" the parent is "A.B", and if that switch is
				// Off the recursion tries "A" and then stops, since there is no dot left.
				while (displayName.IndexOf('.', i + 1) > 0 )
				{
					i = displayName.IndexOf('.', i + 1);
				}

				string parentDisplayName = displayName.Substring(0,i);					
				TraceSwitch parentSwitch = new TraceSwitch(parentDisplayName,"");

				if (parentSwitch.Level > TraceLevel.Off)
				{
					this.Level = parentSwitch.Level;
				}
				else
				{
					CheckDisplayPath(parentDisplayName);
				}
			}
		}
	}
}
