using System.Windows.Forms;
using System.Drawing;

namespace CustomBrushesMini
{
    /// <summary>
    /// Provides global data to classes local to the assembly.
    /// </summary>
    public static class GlobalData
    {
        /// <summary>
        /// The colour data of the Paint.NET's primary colour.
        /// </summary>
        public static Color PdnPrimaryColour;
    }

    /// <summary>
    /// Provides reading of brush files of a given format.
    /// </summary>
    public interface PBrushFormat
    {
        /// <summary>
        /// The file extensions parsed by this format.
        /// </summary>
        string[] GetExtension();

        /// <summary>
        /// Renders the brush at the given path.
        /// </summary>
        /// <param name="path">The path of the brush to render.</param>
        /// <returns>The rendered brush.</returns>
        Bitmap ReadBrush(string path);
    }
}
