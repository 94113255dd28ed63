/*
 * Supplies fixed help content: a one-rule CSS string and blank 32 by 32 pictures.
 */
using System.Drawing;

namespace ReaderPlusHelper
{
    /// <summary>
    /// Help resources: the help style sheet and pictures (blank placeholders).
    /// </summary>
    internal static class Helper
    {
        internal static string StyleSheet { get { return "body { font-family: sans-serif; }"; } }
        /// <summary>
        /// Each read creates a new bitmap, so every caller holds its own instance.
        /// </summary>
        internal static Image LeftMouseClick { get { return new Bitmap(32, 32); } }
        internal static Image RightMouseClick { get { return new Bitmap(32, 32); } }
        internal static Image Chart1Help { get { return new Bitmap(32, 32); } }
        internal static Image Chart2Help { get { return new Bitmap(32, 32); } }
        internal static Image Chart3Help { get { return new Bitmap(32, 32); } }
        internal static Image Chart4Help { get { return new Bitmap(32, 32); } }
    }
}
