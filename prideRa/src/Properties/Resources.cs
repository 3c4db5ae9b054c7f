/*
 * Supplies the images for buttons and pictures through static properties. Each property builds a
 * new blank 32 by 32 image every time it is read: bitmaps come from blankBitmap and icons from
 * blankIcon.
 */
namespace prideRa.Properties
{
    using System.Drawing;

    /// <summary>
    /// The images of the buttons and pictures. The project holds no source for them, so each is a
    /// blank placeholder of its kind (a 32 by 32 transparent bitmap, or a blank 32 by 32 icon).
    /// </summary>
    internal class Resources
    {

        private static Bitmap blankBitmap()
        {
            // The two-argument Bitmap constructor uses 32-bit ARGB pixels, which start at zero, so
            // the image is fully transparent.
            return new Bitmap(32, 32);
        }

        private static Icon blankIcon()
        {
            // The icon is made from an HICON taken from a temporary bitmap. That bitmap is
            // disposed when the using block ends, after the icon has been created from its handle.
            using (Bitmap b = new Bitmap(32, 32))
            {
                return Icon.FromHandle(b.GetHicon());
            }
        }

        /// <summary>
        /// Every read returns a new object, so reading the same property twice gives two distinct
        /// images. Each image belongs to the caller, who is responsible for disposing it.
        /// </summary>
        internal static Bitmap acad_6 { get { return blankBitmap(); } }
        internal static Bitmap Apply { get { return blankBitmap(); } }
        internal static Bitmap Cancel { get { return blankBitmap(); } }
        internal static Icon dr045 { get { return blankIcon(); } }
        internal static Icon dr045g { get { return blankIcon(); } }
        internal static Icon dr090 { get { return blankIcon(); } }
        internal static Icon dr090g { get { return blankIcon(); } }
        internal static Icon dr170 { get { return blankIcon(); } }
        internal static Icon dr170g { get { return blankIcon(); } }
        internal static Bitmap fileOpen { get { return blankBitmap(); } }
        internal static Bitmap getDistance { get { return blankBitmap(); } }
        internal static Bitmap move { get { return blankBitmap(); } }
        internal static Bitmap OptionCopy32 { get { return blankBitmap(); } }
        internal static Bitmap pickPoint { get { return blankBitmap(); } }
        internal static Bitmap reOption { get { return blankBitmap(); } }
        internal static Bitmap selectEntities { get { return blankBitmap(); } }
        internal static Bitmap SetTagBySelection32wTrans { get { return blankBitmap(); } }
        internal static Bitmap shell32_4 { get { return blankBitmap(); } }
        internal static Bitmap Star { get { return blankBitmap(); } }
    }
}
