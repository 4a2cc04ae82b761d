/*
 * AppendCommand is a Command whose invocation adds the context's targets to the root list and can
 * remove them again. The tests use it to check Execute, the Executing and Executed events, Undo
 * and Redo, how failures are recorded, and CommandCollection's lookup and replacement by Id.
 */
using System;
using System.Collections;
using Quavito.Services.Commands;
using Xunit;

namespace ixneVio.Tests.Framework
{
	/// <summary>A command that appends its context targets to the root list, undoable.</summary>
	public class AppendCommand : Command
	{
		public AppendCommand(string id) : base(id) {}
		public override string Name { get { return Id; } }
		/// <summary>
		/// When set, OnExecute throws before any invocation is built; Execute still returns an
		/// invocation that records the exception and reports not Successful.
		/// </summary>
		public bool Fail;

		/// <summary>
		/// Execution builds the invocation and calls its Redo, so the first run and later redos
		/// share one path.
		/// </summary>
		protected override void OnExecute(ICommandContext context, out ICommandInvocation invocation)
		{
			if (Fail) throw new InvalidOperationException("fail");
			invocation = new AppendInvocation(this, context);
			invocation.Redo();
		}

		class AppendInvocation : CommandInvocation
		{
			public AppendInvocation(ICommand c, ICommandContext ctx) : base(c, ctx) {}
			public override bool CanUndo { get { return true; } }
			public override bool CanRedo { get { return true; } }
			/// <summary>
			/// Both Undo and Redo require Context.Root to be an IList; each target is removed or
			/// added once per call.
			/// </summary>
			public override void Undo() { foreach (object t in Context.Targets) ((IList)Context.Root).Remove(t); }
			public override void Redo() { foreach (object t in Context.Targets) ((IList)Context.Root).Add(t); }
		}
	}

	public class CommandTests
	{
		[Fact]
		public void ExecuteUndoRedoThroughCollectionAndContext()
		{
			CommandCollection commands = new CommandCollection();
			commands.Add(new AppendCommand("append"));
			ArrayList log = new ArrayList();
			ICommand command = commands["append"];
			command.Executing += delegate(object s, CommandExecutingEventArgs e) { log.Add("executing"); };
			command.Executed += delegate(object s, CommandExecutedEventArgs e) { log.Add(e.Invocation.Successful ? "executed" : "failed"); };

			ArrayList root = new ArrayList();
			// Targets { "a" } with an empty root list: Execute appends "a", Undo empties the list
			// and Redo appends it again.
			ICommandInvocation invocation = command.Execute(new CommandContext(root, new[] { "a" }));
			Assert.Equal(new object[] { "a" }, root.ToArray());
			command.Undo(invocation);
			Assert.Empty(root);
			command.Redo(invocation);
			Assert.Equal(new object[] { "a" }, root.ToArray());
			// Undo and Redo raise neither event, so the log holds only the one execute.
			Assert.Equal(new object[] { "executing", "executed" }, log.ToArray());
		}

		[Fact]
		public void AnExecutingHandlerReadsTheContextAndHaltsTheCommand()
		{
			AppendCommand command = new AppendCommand("append");
			ArrayList root = new ArrayList();
			// CanExecute is false for this root, so Execute returns null and appends nothing.
			command.Executing += delegate(object s, CommandExecutingEventArgs e) { e.CanExecute = e.Context.Root != root; };
			Assert.Null(command.Execute(new CommandContext(root, "a")));
			Assert.Empty(root);
		}

		[Fact]
		public void FailureIsRecordedAndSameIdReplaces()
		{
			CommandCollection commands = new CommandCollection();
			commands.Add(new AppendCommand("x"));
			AppendCommand failing = new AppendCommand("x");
			failing.Fail = true;
			// A second command with Id "x" replaces the first: the collection keeps one item, and
			// it is the failing one.
			commands.Add(failing);
			Assert.Single(commands);
			Assert.Same(failing, commands["x"]);

			ICommandInvocation invocation = failing.Execute(new CommandContext(new ArrayList(), "a"));
			Assert.False(invocation.Successful);
			Assert.IsType<InvalidOperationException>(invocation.Exception);
			// A failed invocation cannot be undone; Undo throws ArgumentException.
			Assert.Throws<ArgumentException>(() => failing.Undo(invocation));
			commands.RemoveAt(0);
			// Looking up a missing Id gives null rather than throwing.
			Assert.Null(commands["x"]);
		}
	}
}
