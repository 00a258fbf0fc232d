/*
 * Data holder for one brush's type label, size, speed and colour. The parameterless constructor
 * defaults to a "Colour" brush of size 80, speed 50, in black.
 */
using System.Drawing;
using PaintDotNet;
using PaintDotNet.AppModel;

namespace CustomBrushesMini.Helpers
{
    public class BrushSettings
    {
        public int BrushSize;
        public int BrushSpeed;
	    public string BrushType;
	    public Color BrushColour;

        public BrushSettings()
        {
            BrushType = "Colour";
            BrushSize = 80;
            BrushSpeed = 50;
            BrushColour = Color.Black;
        }

	    /// <summary>
	    /// Stores the arguments as given, with no range checks.
	    /// </summary>
	    public BrushSettings(string brushType, int brushSize, int brushSpeed, Color brushColour)
        {
	        BrushType = brushType;
            BrushSize = brushSize;
            BrushSpeed = brushSpeed;
            BrushColour = brushColour;
        }
    }
}
