/*
 * Command that shows given targets in an activated master or detail view for editing. The
 * constructor rejects any other view and copies the view's AutoChangeSet. Executing assigns the
 * targets to the view and then focuses it.
 */
namespace Quavito.Eva.Gui.Commands {

	using System;
	using Core;
	using Core.Commands;
	using Services.Commands;

	public class ViewEditCommand : CoreCommand {

		private readonly View _view;

		public ViewEditCommand( View view ) : base( "viewEdit", view ) {

			if( view == null ) {
				throw new ArgumentNullException( "view" );
			}

			if( !view.IsActivated ) {
				throw new ArgumentException( "ViewEditCommand requires activated view." );
			}

			if( view.ViewRole!=ViewRole.Master && view.ViewRole!=ViewRole.Detail ) {
				throw new ArgumentException( "ViewEditCommand requires master or detail view." );
			}

			_view = view;

			// We need to have the same value set for AutoChangeSet property!
			this.AutoChangeSet = view.AutoChangeSet;
			this.Frequency = FrequencyType.Repeat;
			this.Category = Categories.Edit;
		}

		/// <summary>
		/// It's best to override Name property instead of API's default behavior.
		/// </summary>
		public override string Name {
			get {
				// The display name comes from the resource lookup rather than a fixed string.
				return Application.ResolveSystemResourceString( "@Edit" );
			}
		}

		public override bool CanExecute( ICommandContext context ) {
			return base.CanExecute( context );
		}

		protected override void OnExecute( ICommandContext context, out ICommandInvocation invocation ) {

			// No invocation is produced for this command.
			invocation = null;

			// Each target overwrites the previous one, so with several targets the view ends up
			// showing the last.
			foreach( object t in context.Targets ) {
				_view.DataInstance = t;
			}

			_view.Focus();
		}

		protected override string IdExtension {
			get {
				return _view.Description;
			}
		}
	}
}
