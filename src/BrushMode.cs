using System.Drawing;
using PaintDotNet;

namespace CustomBrushesMini
{
    /// <summary>
    /// A way of turning a brush image into the stamps that the canvas paints.
    /// </summary>
    public abstract class BrushMode
    {
        public Color PrimaryColour;

        public abstract string GetName();

        /// <summary>
        /// Prepares the brush image at the sizes that painting picks from.
        /// </summary>
        public abstract SizeBrush RenderBrush(Image brush);

        /// <summary>
        /// Puts one stamp of the prepared brush, at the given size, into the scratch surface.
        /// </summary>
        public abstract void DrawBrush(Surface scratch, Image brush, Size size, Point brushLoc);
    }
}
