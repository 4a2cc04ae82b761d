/*
 * Turns every item of a Windows Forms menu tree into an owner-drawn item whose size is computed
 * here and whose painting is handed to MenuItemDrawing. Attach walks the menu recursively,
 * subscribing MeasureItem and DrawItem on each item and setting OwnerDraw. It also subscribes the
 * menu's Disposed event, so disposal runs Detach, which walks the same tree removing those
 * handlers and turning OwnerDraw off. The static font and colors are shared by every instance and
 * are read from system settings once, when the type is first initialized.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

namespace Quavito.Gui.Menu 
{

    /// <summary>
    /// Draws menus in an extended style.
    /// </summary>
    [ToolboxBitmap (typeof (ExtendedMenu), "Resources.bmp_extendedmenu.bmp")]
    public class ExtendedMenu : Component
    {
        #region Static Fields

        /// <summary>
        /// The width of the picture area in pixels.
        /// </summary>
        public const int PicAreaSize = 24;

        /// <summary>
        /// The minimum height of a menu item in pixels.
        /// </summary>
        public const int MinMenuHeight = 22;
		
        public static Font MenuFont
        {
            get
            {
                return menuFont;
            }
        }
		
        public static Color CheckBoxColor
        {
            get
            {
                return _CheckBoxColor;
            }
        }
		
        public static Color DarkCheckBoxColor
        {
            get
            {
                return _DarkCheckBoxColor;
            }
        }
		
        public static Color SelectionColor
        {
            get
            {
                return _SelectionColor;
            }
        }
		
        public static Color TextColor
        {
            get
            {
                return _TextColor;
            }
        }
		
        public static Color TextDisabledColor
        {
            get
            {
                return _TextDisabledColor;
            }
        }
		
        public static Color MenuBackgroundColor
        {
            get
            {
                return _MenuBackgroundColor;
            }
        }
		
        public static Color MainColor
        {
            get
            {
                return _MainColor;
            }
        }
		
        public static Color SelectionBorderColor
        {
            get
            {
                return _SelectionBorderColor;
            }
        }
		
        /// <summary>
        /// The color of the gradient starting point.
        /// </summary>
        public static Color GradientStartColor
        {
            get
            {
                return _GradientStartColor;
            }
        }
		
        /// <summary>
        /// The color of the dark part of the gradient.
        /// </summary>
        public static Color GradientDarkEndColor
        {
            get
            {
                return _GradientDarkEndColor;
            }
        }
		
        /// <summary>
        /// The color of the gradient's primary end point.
        /// </summary>
        public static Color GradientEndColor
        {
            get
            {
                return _GradientEndColor;
            }
        }

        /// <summary>
        /// The secondary lighter color.
        /// </summary>
        public static Color MenuLightColor2
        {
            get
            {
                return _MenuLightColor2;
            }
        }
		
        /// <summary>
        /// These initializers run once per process, so later changes to the system colors or menu
        /// font do not reach the values the properties return.
        /// </summary>
        private static Font menuFont = System.Windows.Forms.SystemInformation.MenuFont;
        private static Color _CheckBoxColor = Color.FromArgb (255, 210, 142);
        private static Color _DarkCheckBoxColor = Color.FromArgb (254, 142, 75);
        private static Color _SelectionColor = Color.FromArgb (255, 238, 194);
        private static Color _TextColor = SystemColors.MenuText;
        private static Color _TextDisabledColor = SystemColors.GrayText;
        private static Color _MenuBackgroundColor = SystemColors.Window;
        private static Color _MainColor = SystemColors.Control;
        private static Color _SelectionBorderColor = SystemColors.HotTrack;
        /// <summary>
        /// The gradient colors and the secondary light color are derived from system colors through
        /// ControlPaint.Light instead of being taken directly.
        /// </summary>
        private static Color _GradientStartColor = ControlPaint.Light (SystemColors.InactiveCaptionText, 0.5f);			
        private static Color _GradientDarkEndColor = SystemColors.InactiveCaption;
        private static Color _GradientEndColor = ControlPaint.Light (SystemColors.InactiveCaption, 0.5f);
        private static Color _MenuLightColor2 = ControlPaint.Light (SystemColors.Highlight, 0.05f);
		
        #endregion Static Fields

        #region Instance Fields

        /// <summary>
        /// Holds designer-created components; it is disposed along with this instance when Dispose
        /// is called with disposing true.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion Instance Fields
		
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="container">
        /// A <see cref="IContainer"/> that the <see cref="ExtendedMenu"/> 
        /// instance will be placed inside.
        /// </param>
        public ExtendedMenu (IContainer container) : base ()
        {
            InitializeComponent ();			
            // Adding this instance to the container lets the container dispose it together with
            // its other components.
            container.Add (this);
        }
		
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        public ExtendedMenu () : base ()
        {
            InitializeComponent ();			
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose ();
                }
            }
            base.Dispose (disposing);
        }
		
        #endregion Constructors and Destructors
		
        #region Component Designer Code
		
        private void InitializeComponent ()
        {
            components = new System.ComponentModel.Container ();
        }
		
        #endregion Component Designer Code

        #region Public Methods

        /// <summary>
        /// Hooks only the items present at the time of the call, so items added to the menu later
        /// are not measured or drawn here; a null menu throws ArgumentNullException.
        /// </summary>
        public void Attach (System.Windows.Forms.Menu menu)
        {
            if (menu == null) {
                throw new ArgumentNullException ("menu");
            }
            InitMenuItem (menu);
            // When the menu is disposed, OnMenuDisposed detaches it so its items no longer
            // reference this instance's handlers.
            menu.Disposed += new EventHandler (OnMenuDisposed);
        }

        public void Detach (System.Windows.Forms.Menu menu)
        {
            if (menu == null) {
                throw new ArgumentNullException ("menu");
            }
            UninitMenuItem (menu);
        }

        #endregion Public Methods
		
        #region Private Methods
		
        /// <summary>
        /// Recurses depth-first because each MenuItem is itself a Menu whose subitems need the same
        /// handlers.
        /// </summary>
        private void InitMenuItem (System.Windows.Forms.Menu mi)
        {
            foreach (MenuItem item in mi.MenuItems) {
                item.MeasureItem += new MeasureItemEventHandler (OnMeasureItem);
                item.DrawItem += new DrawItemEventHandler (OnDrawItem);
                // Windows Forms raises MeasureItem and DrawItem only for items whose OwnerDraw is
                // true, so without this the handlers above would never run.
                item.OwnerDraw = true;
                InitMenuItem (item);
            }
        }
		
        private void UninitMenuItem (System.Windows.Forms.Menu mi)
        {
            foreach (MenuItem item in mi.MenuItems) {
                // Removal succeeds because delegates built from the same instance method on the
                // same target compare equal, so this new delegate matches the one added in
                // InitMenuItem.
                item.MeasureItem -= new MeasureItemEventHandler (OnMeasureItem);
                item.DrawItem -= new DrawItemEventHandler (OnDrawItem);
                item.OwnerDraw = false;
                UninitMenuItem (item);
            }
        }
		
        private void OnMeasureItem (object sender, MeasureItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
			
            // A text of "-" marks a separator, which gets a fixed 7-pixel height; its width is
            // left unset here.
            if (item.Text == "-") {
                e.ItemHeight = 7;
                return;
            }
			
            SizeF size = e.Graphics.MeasureString (item.Text, menuFont);
            int wShortcut = 0;
			
            if (item.Shortcut != Shortcut.None) {
                // The shortcut's width is measured from the Shortcut value's enum name string.
                SizeF sizeShortcut = e.Graphics.MeasureString (item.Shortcut.ToString (), menuFont);
                wShortcut = Convert.ToInt32 (sizeShortcut.Width);
            }
			
            // Adds 7 pixels of padding to the text height, then raises anything up to 22 to
            // MinMenuHeight: a 13-pixel text gives 20 and becomes 22, while an 18-pixel text gives
            // 25 and stays 25.
            int height = Convert.ToInt32 (size.Height) + 7;
			
            if (height < MinMenuHeight+1) {
                height = MinMenuHeight;
            }
			
            e.ItemHeight = height;
            // Width is text plus shortcut plus 48 pixels. For example, 80-pixel text with a
            // 40-pixel shortcut gives 168. Convert.ToInt32 rounds each float width to the nearest
            // integer.
            e.ItemWidth = Convert.ToInt32 (size.Width) + wShortcut + 48;
        }
		
        private void OnDrawItem (object sender, DrawItemEventArgs e)
        {
            // The cast is valid because InitMenuItem subscribes this handler only on MenuItem
            // instances.
            MenuItemDrawing.OnDrawMenuItem (e, (MenuItem)sender);
        }
		
        private void OnMenuMeasureItem (object sender, MeasureItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            SizeF size = e.Graphics.MeasureString (item.Text, menuFont);
            e.ItemWidth = Convert.ToInt32 (size.Width);
        }
		
        private void OnMenuDrawItem (object sender, DrawItemEventArgs e)
        {
            MainMenuItemDrawing.OnDrawMenuItem (e, (MenuItem)sender);
        }
		
        /// <summary>
        /// The sender is cast with as, so a sender that is not a Menu reaches Detach as null and
        /// raises ArgumentNullException.
        /// </summary>
        private void OnMenuDisposed (object sender, System.EventArgs e)
        {
            System.Windows.Forms.Menu menu = sender as System.Windows.Forms.Menu;
            this.Detach (menu);
        }
		
        #endregion Private Methods
    }
}
