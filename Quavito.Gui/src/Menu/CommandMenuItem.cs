#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Services.Commands;

#endregion Using Directives

namespace Quavito.Gui.Menu
{
    /// <summary>
    /// A <see cref="MenuItem"/> that shows an <see cref="ICommand"/> and executes it in its
    /// <see cref="ICommandContext"/> when clicked.
    /// </summary>
    public class CommandMenuItem : MenuItem
    {
        private readonly ICommand _command;
        private readonly ICommandContext _context;

        public CommandMenuItem (ICommand command, ICommandContext context) : base (command.Name)
        {
            _command = command;
            _context = context;
            this.Enabled = command.CanExecute (context);
        }

        /// <summary>
        /// Gets the image of the command, drawn by <see cref="MenuItemDrawing"/>.
        /// </summary>
        public Image Image
        {
            get
            {
                return _command.Image;
            }
        }

        protected override void OnClick (EventArgs e)
        {
            base.OnClick (e);
            _command.Execute (_context);
        }
    }
}
