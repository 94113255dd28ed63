/*
 * Reads the program's bitmaps by name from the assembly's embedded resources each time a property
 * is read, with no caching.
 */
using System.Drawing;
using System.Resources;

namespace ReaderPlus.Properties
{
    /// <summary>
    /// The program's images, from Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource's manifest name. Each getter asks this
        /// manager again and casts the result to Bitmap.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("ReaderPlus.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap add_16 { get { return (Bitmap)resourceManager.GetObject("add_16"); } }
        internal static Bitmap edit_16 { get { return (Bitmap)resourceManager.GetObject("edit_16"); } }
        internal static Bitmap delete_16 { get { return (Bitmap)resourceManager.GetObject("delete_16"); } }
    }
}
