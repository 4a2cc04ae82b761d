/*
 * Computes the screen point where a child control should appear, starting just below a parent
 * control. It then shifts that point left or up when test points built from the child's size fall
 * outside SystemInformation.VirtualScreen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Gui 
{

    public class RegionValidator
    {

        public Point GetValidPoint (Control parent, Control child)
        {
            return GetValidPoint (parent, child, true);
        }

        public Point GetValidPoint (Control parent, Control child, bool childBelow)
        {
            if (parent == null) {
                throw new ArgumentNullException ("parent");
            }
            if (child == null) {
                throw new ArgumentNullException ("child");
            }
            Point p = new Point (1, 1);
			
            // A parent with no parent of its own has its client point (1, Height) converted
            // directly, with no screen-edge checks.
            if (parent.Parent == null) {
                p = parent.PointToScreen (new Point (1, parent.Height));

            } else {
                // Left, Bottom and Location are in the grandparent's client coordinates, which is
                // why the grandparent converts them to screen space.
                p = parent.Parent.PointToScreen (new Point (parent.Left, parent.Bottom + 2));

                Point test = parent.Parent.PointToScreen (new Point (parent.Location.X + child.Width, 1));
				
                if (!SystemInformation.VirtualScreen.Contains (test)) {
                    if (parent.Width < child.Width) {
                        // For a 50-wide parent and a 120-wide child, X moves left by 70, which
                        // aligns the right edges; a wider parent moves X left by the child's full
                        // width.
                        p.X = p.X + parent.Width - child.Width;
                    } else {
                        p.X = p.X - child.Width;
                    }
                }
				
                bool adjusted = false;
                test = parent.Parent.PointToScreen (new Point (parent.Location.X + parent.Width, 1));
                if (SystemInformation.VirtualScreen.Contains (test) == false) {
                    adjusted = true;
                    if (parent.Width < child.Width) {
                        p.X -= parent.Width + 1;
                    }
                }
				
                if (childBelow) {
                    test = parent.Parent.PointToScreen (new Point (1, parent.Location.Y + child.Height + 10));
                    if (SystemInformation.VirtualScreen.Contains (test) == false) {
                        if (test.X > 0) {
                            // When the child would pass the screen bottom, the point moves up by
                            // the child height plus the parent height plus 3.
                            p.Y -= child.Height + parent.Height + 3;
                        }
                        if (adjusted) {
                            p.Y += 2 * parent.Height + 1;
                        }
                    }
                }
            }
			
            return p;
        }

    }
}
