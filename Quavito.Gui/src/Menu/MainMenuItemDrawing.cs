/*
 * Paints owner-drawn menu items: OnDrawMenuItem picks one of three backgrounds from the item's
 * draw state, then draws the item's text centered over the whole bounds. All colors and the font
 * come from static members of ExtendedMenu, so every item painted here shares one look.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quavito.Gui.Menu
{
    public sealed class MainMenuItemDrawing
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated, so it is used only
        /// through its static methods.
        /// </summary>
        private MainMenuItemDrawing()
        { }

        public static void OnDrawMenuItem(DrawItemEventArgs e, MenuItem mi)
        {
            // HotLight is tested before Selected, so an item that has both flags gets the hover
            // style.
            if ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight)
            {
                OnDrawHoverRect(e, mi);
            }
            else if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                OnDrawSelectionRect(e, mi);
            }
            else // else draw a background rectangle
            {
                // The rectangle is one pixel shorter so its outline stays inside the bounds. With
                // a height of 20, the outline's bottom edge lands at Y+19.
                Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height - 1);
                e.Graphics.FillRectangle(new SolidBrush(ExtendedMenu.MainColor), rect);
                e.Graphics.DrawRectangle(new Pen(ExtendedMenu.MainColor), rect);
            }
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            // The text is drawn as given, so any "&" mnemonic marker stays visible.
            e.Graphics.DrawString(mi.Text, ExtendedMenu.MenuFont, new SolidBrush(ExtendedMenu.TextColor), e.Bounds, sf);
        }

        private static void OnDrawHoverRect(DrawItemEventArgs e, MenuItem mi)
        {
            // Inset by one pixel at the top and the bottom: a 20-pixel item gets an 18-pixel box
            // from Y+1, so the black border fits inside the bounds.
            Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height - 2);
            // The 90-degree angle makes the gradient run vertically, from white into
            // CheckBoxColor.
            Brush brush = new LinearGradientBrush(rect, Color.White, ExtendedMenu.CheckBoxColor, 90, false);
            e.Graphics.FillRectangle(brush, rect);
            e.Graphics.DrawRectangle(new Pen(Color.Black), rect);
        }

        private static void OnDrawSelectionRect(DrawItemEventArgs e, MenuItem mi)
        {
            Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height - 2);
            Brush brush = new LinearGradientBrush(rect, ExtendedMenu.MenuBackgroundColor, ExtendedMenu.GradientStartColor, 90, false);
            e.Graphics.FillRectangle(brush, rect);
            e.Graphics.DrawRectangle(new Pen(Color.Black), rect);
        }
    }
}
