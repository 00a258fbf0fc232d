using System.Drawing;
using PaintDotNet;

namespace CustomBrushesMini
{
    public class MaskMode : BrushMode
    {
        public override string GetName()
        {
            return "Mask";
        }

        public override SizeBrush RenderBrush(Image brush)
        {
            ColorBgra clr = ColorBgra.FromColor(this.PrimaryColour);
            Surface s = Surface.CopyFromBitmap(new Bitmap(brush));
            for (int y = 0; y < s.Height; y++)
            {
                for (int x = 0; x < s.Width; x++)
                {
                    // Only the source alpha is kept, so the brush's own colours are discarded and
                    // the primary colour shows through its transparency.
                    byte alpha = s[x, y].A;
                    ColorBgra clr2 = new ColorBgra();
                    // ColorBgra is a struct, so this assignment copies the colour and the alpha
                    // change touches only this pixel.
                    clr2 = clr;
                    clr2.A = alpha;
                    s[x, y] = clr2;
                }
            }
            // The bitmap is created as an alias of the surface, yet the surface is disposed right
            // after.
            SizeBrush b = new SizeBrush(s.CreateAliasedBitmap());
            s.Dispose();
            return b;
        }

        public override void DrawBrush(Surface scratch, Image brush, Size size,
            Point brushLoc)
        {
            scratch.CopySurface(Surface.CopyFromBitmap(new Bitmap(brush, size)));
        }
    }

    public class ColourMode : BrushMode
    {
        public override string GetName()
        {
            return "Colour";
        }

        public override SizeBrush RenderBrush(Image brush)
        {
            // Colour mode keeps the brush image unchanged, colours included.
            return new SizeBrush(brush);
        }

        public override void DrawBrush(Surface scratch, Image brush,
            Size size, Point brushLoc)
        {
            scratch.CopySurface(Surface.CopyFromBitmap(new Bitmap(brush, size)));
        }
    }
}
