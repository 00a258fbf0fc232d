/*
 * Holds the data for one brush draw event: pointer position, pressed buttons, drag state, colour,
 * size and free-form settings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CustomBrushesMini.Controls
{
    /// <summary>
    /// A brush draw event's arguments.
    /// </summary>
    public sealed class BrushDrawArgs
    {
        public PointF Mouse;
        public MouseButtons MouseButtons;
        public bool IsDrag;
        public Color Colour;
        public int BrushSize;
        public object[] Settings;
    }
}
