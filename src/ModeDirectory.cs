/*
 * Lists the brush modes in order, with Colour first and Mask second.
 */
namespace CustomBrushesMini
{
    public static class ModeDirectory
    {
        public static BrushMode[] GetBrushModes()
        {
            return new BrushMode[] { new ColourMode(), new MaskMode() };
        }
    }
}
