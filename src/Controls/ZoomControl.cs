using System.Windows.Forms;

namespace CustomBrushesMini.Controls
{
    /// <summary>
    /// The canvas's vertical zoom slider; 10 is 1:1.
    /// </summary>
    public class ZoomControl : TrackBar
    {
        public ZoomControl()
        {
            Orientation = Orientation.Vertical;
            TickStyle = TickStyle.None;
        }
    }
}
