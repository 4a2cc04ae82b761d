#region Using Directives

using System;
using Quavito.Services.Commands;

#endregion

namespace Quavito.Services.Attributes {

	/// <summary>
	/// Describes a relationship between an object and command.
	/// </summary>
	[AttributeUsage(
		 AttributeTargets.Assembly
		|AttributeTargets.Class
		|AttributeTargets.Interface
		|AttributeTargets.Property
		,
		AllowMultiple=true
	)]
	public sealed class ContextCommandAttribute : Attribute {

		/// <summary>
		/// Several of these may be placed on one target, each linking a command ID to a command
		/// type.
		/// </summary>
		public ContextCommandAttribute(string commandId, Type commandType) {
			if(commandId == null) {
				throw new ArgumentNullException("commandId");
			}
			if(commandType == null) {
				throw new ArgumentNullException("commandType");
			}
			// The type is checked here so a wrong type fails when the attribute is read, not when
			// the command is created.
			if(typeof(ICommand).IsAssignableFrom(commandType) == false) {
				throw new ArgumentException("Provided command type does not implement interface " + typeof(ICommand).FullName + ".");
			}
			_commandType = commandType;
			_commandId = commandId;
		}

		#region Public Members

		public string CommandId {
			get { return _commandId; }
		}

		public Type CommandType {
			get { return _commandType; }
		}

		public string Context {
			get { return _context; }
			set { _context = value; }
		}


		#endregion Public Members

		// Fields
		private readonly string _commandId;	// Stores the command ID value.
		private readonly Type _commandType;	// Stores the command type value.
		private string _context;			// Stores the command context value.
	}
}
