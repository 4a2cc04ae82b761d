/*
 * Places a property at a position within a named context, repeatable so one property can appear in
 * several contexts.
 */
using System;

namespace Quavito.Eva.Attributes
{
	[AttributeUsage(AttributeTargets.Property,
		AllowMultiple=true)]
	public sealed class VisibilityContextAttribute : Attribute
	{
		/// <summary>
		/// The chain fills in defaults: no arguments gives context "Default" at position 1, and a
		/// name alone gives position 1.
		/// </summary>
		public VisibilityContextAttribute() : this("Default") {}
		public VisibilityContextAttribute(string contextName) : this(contextName, 1) {}
		/// <summary>
		/// These initializers are always overwritten, because every constructor chain ends in the
		/// three-argument constructor.
		/// </summary>
		private string _contextName = "";
		private int _position = 1;
		public VisibilityContextAttribute(string contextName, int position)
		{
			_contextName = contextName;
			_position = position;
		}
		public string ContextName
		{
			get { return _contextName; }
		}
		public int Position
		{
			get { return _position; }
		}
	}
}
