namespace Quavito.Services.Commands
{
	using System;
	using System.Collections;

	/// <summary>
	/// Default command context.
	/// </summary>
	/// <seealso cref="ICommandContext"/>
	/// <seealso cref="Command.Execute(ICommandContext)"/>
	public class CommandContext : ICommandContext
	{
		/// <summary>
		/// Root is never null. Targets is null when only the root was given.
		/// </summary>
		private readonly object _root;
		private readonly IEnumerable _targets;

		#region Constructors

		/// <summary>
		/// Constructor setting the command context root and target information.
		/// </summary>
		/// <param name="root">The context root.</param>
		/// <param name="targets">Collection of context targets.</param>
		/// <exception cref="ArgumentNullException">If <c>root</c> or <c>targets</c> are <c>null</c>.</exception>
		public CommandContext(object root, IEnumerable targets) : this(root)
		{
			if (targets == null)
				throw new ArgumentNullException("targets");

			// The enumerable is stored as it is, so later changes to the caller's collection show
			// up in Targets.
			_targets = targets;                     
		}

		/// <summary>
		/// Constructor setting the command context root and single target information.
		/// </summary>
		/// <param name="root">The context root.</param>
		/// <param name="target">The command target.</param>
		/// <exception cref="ArgumentNullException">If <c>root</c> or <c>target</c> are <c>null</c>.</exception>
		public CommandContext(object root, object target) : this(root)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			// A single target is wrapped in a one-element array so that Targets is always
			// enumerable.
			_targets = new object[]{target};                        
		}

		/// <summary>
		/// Constructor setting the command context root.
		/// </summary>
		/// <param name="root">The context root.</param>
		/// <exception cref="ArgumentNullException">If <c>root</c> is <c>null</c>.</exception>
		public CommandContext(object root)
		{
			if (root == null)
				throw new ArgumentNullException("root");

			_root = root;                   
		}

		#endregion
		
		#region ICommandContext Members

		/// <summary>
		/// Context information.
		/// </summary>
		public object Root
		{
			get{ return _root; }                
		}

		/// <summary>
		/// Context information.
		/// </summary>
		public IEnumerable Targets
		{
			get{ return _targets; }                 
		}

		#endregion
	}
}
