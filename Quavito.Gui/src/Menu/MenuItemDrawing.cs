/*
 * Paints owner-drawn drop-down menu items in layers. First comes either a selection box or the
 * plain background with a gradient picture strip at the left edge. Then come an optional check
 * box, the label or a separator line, the shortcut text on the right, and finally a
 * CommandMenuItem's image on top of the check box area. Each step reads its colors and font from
 * static members of ExtendedMenu and draws straight onto the event's Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Quavito.Gui.Menu
{
    public sealed class MenuItemDrawing
    {
        private MenuItemDrawing()
        {}

        public static void OnDrawMenuItem(DrawItemEventArgs e, MenuItem mi)
        {
            // For a selected item the picture strip is not drawn, and a disabled selected item
            // gets no background at all from this method.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                OnDrawSelectionRect(e, mi);
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(ExtendedMenu.MenuBackgroundColor), e.Bounds);
                OnDrawPictureArea(e, mi);
            }

            if ((e.State & DrawItemState.Checked) == DrawItemState.Checked)
            {
                OnDrawCheckBox(e, mi);
            }
            // The image is drawn last, so it covers the check box area. OnDrawCheckBox omits the
            // tick mark when an image exists.
            OnDrawMenuText(e, mi);
            OnDrawItemPicture(e, mi);
        }

        private static void OnDrawMenuText(DrawItemEventArgs e, MenuItem mi)
        {
            Brush brush = new SolidBrush(ExtendedMenu.TextColor);
            // A "-" text marks a separator. It returns early, so no label or shortcut is drawn for
            // it.
            if (mi.Text == "-")  // if it is a seperator
            {
                e.Graphics.DrawLine(new Pen(ExtendedMenu.GradientEndColor), e.Bounds.X + ExtendedMenu.PicAreaSize + 3, e.Bounds.Y + 2, e.Bounds.Width, e.Bounds.Y + 2);
                return;
            }

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            // The label starts at a fixed x of 26, just past the picture strip, and is centered
            // vertically in the item height.
            RectangleF rect = new Rectangle(26, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
            // Strips mnemonic markers, so "&File" is drawn as "File".
            string menutext = mi.Text.Replace("&", "");
            if (mi.Enabled)
            {
                brush = new SolidBrush(ExtendedMenu.TextColor);
            }
            else
            {
                brush = new SolidBrush(ExtendedMenu.TextDisabledColor);
            }
            e.Graphics.DrawString(menutext, ExtendedMenu.MenuFont, brush, rect, sf);
            OnDrawShortCutText(e, mi);
        }

        private static void OnDrawShortCutText(DrawItemEventArgs e, MenuItem mi)
        {
            if (mi.Shortcut != Shortcut.None && mi.ShowShortcut)
            {
                // The shortcut is shown as its enum name, such as "CtrlS", and is measured to
                // right-align it.
                SizeF size = e.Graphics.MeasureString(mi.Shortcut.ToString(), ExtendedMenu.MenuFont);
                // The text box ends 19 pixels before the right edge. With a measured width of 40
                // and Bounds.Width of 200, x is 136 and the width is 45, ending at 181.
                Rectangle rectangle = new Rectangle(e.Bounds.Width - (Convert.ToInt32(size.Width)) - 24, e.Bounds.Y, (Convert.ToInt32(size.Width)) + 5, e.Bounds.Height);
                StringFormat sf = new StringFormat();
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.LineAlignment = StringAlignment.Center;

                if (mi.Enabled)
                {
                    e.Graphics.DrawString(mi.Shortcut.ToString(), ExtendedMenu.MenuFont,
                        new SolidBrush(ExtendedMenu.TextColor),
                        rectangle, sf);
                }
                else
                {
                    e.Graphics.DrawString(mi.Shortcut.ToString(), ExtendedMenu.MenuFont,
                        new SolidBrush(ExtendedMenu.TextDisabledColor),
                        rectangle, sf);

                }
            }
        }

        private static void OnDrawPictureArea(DrawItemEventArgs e, MenuItem mi)
        {
            Rectangle recta = new Rectangle((e.Bounds.X) - 1, e.Bounds.Y, ExtendedMenu.PicAreaSize, e.Bounds.Height);
            // A four-stop blend: the dark end color over the first 5%, fading to the start color
            // by 60%, then solid start color to the end.
            using (LinearGradientBrush brush = new LinearGradientBrush(recta, ExtendedMenu.GradientEndColor, ExtendedMenu.GradientStartColor, 180F))
            {
                ColorBlend blend = new ColorBlend();
                blend.Positions = new float[] { 0f, 0.05f, 0.6f, 1.0f };
                blend.Colors = new Color[] { ExtendedMenu.GradientDarkEndColor , ExtendedMenu.GradientEndColor ,ExtendedMenu.GradientStartColor, ExtendedMenu.GradientStartColor};
                brush.InterpolationColors = blend;
                e.Graphics.FillRectangle(brush, recta);
            }
        }

        private static void OnDrawItemPicture(DrawItemEventArgs e, MenuItem mi)
        {
            CommandMenuItem cmi = mi as CommandMenuItem;
            Image image = (cmi != null) ? cmi.Image : null;
            if (image != null) // if the image is not null
            {
                // The image is capped at 16x16 pixels, and smaller images keep their own size.
                int width = (image.Width > 16) ? 16 : image.Width;
                int height = (image.Height > 16) ? 16 : image.Height;
                int x = e.Bounds.X + 2;
                // This centers the image vertically: a 16-pixel image in a 22-pixel item gets y =
                // Y+3.
                int y = e.Bounds.Y + (e.Bounds.Height - height) / 2;
                Rectangle rect = new Rectangle(x, y, width, height);

                if (mi.Enabled)
                {
                    // This overload scales the whole image into the capped box.
                    e.Graphics.DrawImage(image, x, y, width, height);
                }
                else
                {
                    ColorMatrix matrix = new ColorMatrix();
                    matrix.Matrix00 = 1F;
                    matrix.Matrix11 = 1F;
                    matrix.Matrix22 = 1F;
                    // RGB pass through unchanged while alpha is scaled by 1.3, and the result is
                    // clamped to the valid range.
                    matrix.Matrix33 = 1.3F;
                    matrix.Matrix44 = 1F;

                    ImageAttributes attributes = new ImageAttributes();
                    attributes.SetColorMatrix(matrix);
                    // Here the source rectangle is the top-left width×height pixels of the image.
                    e.Graphics.DrawImage(image, rect, 0, 0, width, height, GraphicsUnit.Pixel, attributes);
                }
            }
        }

        private static void OnDrawSelectionRect(DrawItemEventArgs e, MenuItem mi)
        {
            if (mi.Enabled)
            {
                // The border uses Width-1 and Height-1 so its right and bottom edges fall inside
                // the bounds.
                e.Graphics.FillRectangle(new SolidBrush(ExtendedMenu.SelectionColor), e.Bounds);
                e.Graphics.DrawRectangle(new Pen(ExtendedMenu.SelectionBorderColor),
                    e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
            }
        }

        private static void OnDrawCheckBox(DrawItemEventArgs e, MenuItem mi)
        {
            int boxSize = 19;
            // Antialiasing is set on the shared Graphics and stays on for the text and image drawn
            // after the check box.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The 19-pixel box is centered vertically: in a 23-pixel item it starts at Y+2.
            Rectangle rectangle = new Rectangle(e.Bounds.X + 1, e.Bounds.Y + (e.Bounds.Height - boxSize) / 2, boxSize, boxSize);
            Pen pen = new Pen(Color.Black, 1.7f);
            // A darker fill is used when the checked item is also selected.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.FillRectangle(new SolidBrush(ExtendedMenu.DarkCheckBoxColor), rectangle);
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(ExtendedMenu.CheckBoxColor), rectangle);
            }
            e.Graphics.DrawRectangle(new Pen(ExtendedMenu.SelectionBorderColor), rectangle);

            CommandMenuItem cmi = mi as CommandMenuItem;
            Image image = (cmi != null) ? cmi.Image : null;
            if (image == null)
            {
                // The tick's two strokes use fixed offsets from the item's top-left corner,
                // (X+7,Y+10) to (X+10,Y+14) to (X+15,Y+9), and not from the box position.
                e.Graphics.DrawLine(pen, e.Bounds.X + 7, e.Bounds.Y + 10, e.Bounds.X + 10, e.Bounds.Y + 14);
                e.Graphics.DrawLine(pen, e.Bounds.X + 10, e.Bounds.Y + 14, e.Bounds.X + 15, e.Bounds.Y + 9);
            }
        }
    }
}
