/*
 * Provides two brush modes. Mask recolours every brush pixel with the primary colour and keeps
 * only the brush's alpha. Colour uses the brush image as it is. In both modes, DrawBrush scales
 * the brush image to the requested size and copies it onto the scratch surface.
 */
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
            Surface s;
            // The Image is first copied into a Bitmap because CopyFromBitmap takes a Bitmap.
            using (Bitmap copy = new Bitmap(brush))
                s = Surface.CopyFromBitmap(copy);
            for (int y = 0; y < s.Height; y++)
            {
                for (int x = 0; x < s.Width; x++)
                {
                    // The colour channels are discarded and only the alpha is kept. For example, a
                    // pixel at alpha 128 with a red primary colour becomes red at alpha 128.
                    byte alpha = s[x, y].A;
                    ColorBgra clr2 = clr;
                    clr2.A = alpha;
                    s[x, y] = clr2;
                }
            }
            // SizeBrush copies the aliased bitmap in its constructor, so the alias and the surface
            // can be released right after.
            SizeBrush b;
            using (Bitmap alias = s.CreateAliasedBitmap())
                b = new SizeBrush(alias);
            s.Dispose();
            return b;
        }

        public override void DrawBrush(Surface scratch, Image brush, Size size,
            Point brushLoc)
        {
            // Constructing the Bitmap with a size scales the brush to that size before it is
            // copied onto the scratch surface.
            using (Bitmap sized = new Bitmap(brush, size))
            using (Surface stamp = Surface.CopyFromBitmap(sized))
                scratch.CopySurface(stamp);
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
            // The brush is wrapped with its own colours, and no recolouring is applied.
            return new SizeBrush(brush);
        }

        public override void DrawBrush(Surface scratch, Image brush,
            Size size, Point brushLoc)
        {
            using (Bitmap sized = new Bitmap(brush, size))
            using (Surface stamp = Surface.CopyFromBitmap(sized))
                scratch.CopySurface(stamp);
        }
    }
}
