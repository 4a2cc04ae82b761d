/*
 * Reuses the delete-all behavior of its base for the given field and changes only the command's
 * displayed name.
 */
using ixneVio.Data;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Commands;

namespace ixneVio.GuiControls.Commands
{
    /// <summary>
    /// Deletes all insructions of a message box.
    /// </summary>
    public class MessageBoxMessageDeletor : MetaFieldDeleteAllCommand
    {
        public MessageBoxMessageDeletor(IMetaField messageField)
            : base(messageField)
        {
        }

        public override string Name
        {
            get
            {
                // Appends " Messages" to whatever name the base returns.
                return base.Name + " Messages";
            }
        }
    }
}
