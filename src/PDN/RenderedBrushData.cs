using System.Collections.Generic;
using System.Drawing;
using CustomBrushesMini.Helpers;

namespace CustomBrushesMini.PDN
{
    /// <summary>
    /// The chosen brush rendered through every brush mode, by mode name.
    /// </summary>
    public class RenderedBrushData
    {
        public BrushSettings BrushInfo;

        /// <summary>
        /// The brush image chosen in the dialog; null until one is chosen.
        /// </summary>
        public Image Brush;

        public Dictionary<string, SizeBrush> RenderedBrushes = new Dictionary<string, SizeBrush>();
        public Dictionary<string, BrushMode> BrushModes = new Dictionary<string, BrushMode>();

        /// <summary>
        /// Renders the brush through each mode in the brush colour. With no brush chosen every
        /// mode's entry is null.
        /// </summary>
        public void RenderMask()
        {
            foreach (BrushMode mode in ModeDirectory.GetBrushModes())
            {
                mode.PrimaryColour = BrushInfo.BrushColour;
                BrushModes[mode.GetName()] = mode;
                RenderedBrushes[mode.GetName()] = Brush == null ? null : mode.RenderBrush(Brush);
            }
        }
    }
}
