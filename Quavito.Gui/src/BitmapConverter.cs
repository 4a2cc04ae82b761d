#region Using Directives

using System.Drawing;

#endregion Using Directives

namespace Quavito.Gui
{
    /// <summary>
    /// A struct of static methods to change Bitmaps for use in the menu items.
    /// </summary>
    public struct BitmapConverter
    {
		
        /// <summary>
        /// Makes non transparant pixels in the image gray.
        /// </summary>
        /// <param name="original">
        /// <see cref="Bitmap"/> that will have all non transparant pixels 
        /// converted to grayscale.
        /// </param>
        /// <returns>A grayscale <see cref="Bitmap"/>.</returns>
		public static Bitmap Grayscale(Bitmap original)
        {
            // Works on a copy, so the caller's bitmap is never changed. Copying with new Bitmap
            // gives a 32 bpp ARGB image.
            Bitmap grayBitmap = new Bitmap (original);      // make a copy of the original
            for (int x = 0; x < grayBitmap.Width; x ++) {
                for (int y = 0 ; y < grayBitmap.Height ; y ++) {
                    Color pixel = grayBitmap.GetPixel (x, y);
                    Color newPixel = pixel;
                    // Fully transparent pixels are written back unchanged so the image keeps its
                    // shape. Any other pixel becomes opaque.
                    if (pixel.A != 0) {
                        int tot = pixel.R + pixel.G + pixel.B;
                        // Takes the plain mean of R, G and B, for example (90, 120, 150) gives
                        // 120. Alpha is not kept, so a half-transparent pixel turns fully opaque.
                        int gray = tot / 3;
                        newPixel = Color.FromArgb (gray, gray, gray);
                    }
                    grayBitmap.SetPixel (x, y, newPixel);
                }
            }
            return grayBitmap;
        }
    }
}
