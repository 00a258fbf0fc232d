/*
 * Holds one brush image pre-scaled to six sizes plus the original, and hands out a fresh copy of
 * the matching size bucket. All scaling happens once in the constructor through Canvas.GetSize2d.
 * Callers own the Bitmap that GetBrushForSize returns, while the finalizer disposes the cached
 * ones.
 */
using System.Drawing;
using CustomBrushesMini.Controls;

namespace CustomBrushesMini
{
    public class SizeBrush
    {
        public Bitmap Brush20;
        public Bitmap Brush80;
        public Bitmap Brush100;
        public Bitmap Brush200;
        public Bitmap Brush300;
        public Bitmap Brush400;
        public Bitmap BrushOrig;

        public SizeBrush(Image ibrush)
        {
            BrushOrig = new Bitmap(ibrush);
            // Each bucket gets a GetSize2d argument twice its name, from 40 for Brush20 up to 800
            // for Brush400.
            Brush20 = new Bitmap(BrushOrig, Canvas.GetSize2d(BrushOrig.Size, 40));
            Brush80 = new Bitmap(BrushOrig, Canvas.GetSize2d(BrushOrig.Size, 160));
            Brush100 = new Bitmap(BrushOrig, Canvas.GetSize2d(BrushOrig.Size, 200));
            Brush200 = new Bitmap(BrushOrig, Canvas.GetSize2d(BrushOrig.Size, 400));
            Brush300 = new Bitmap(BrushOrig, Canvas.GetSize2d(BrushOrig.Size, 600));
            Brush400 = new Bitmap(BrushOrig, Canvas.GetSize2d(BrushOrig.Size, 800));
        }

        ~SizeBrush()
        {
            // Errors here, such as a field left null by a failed constructor, are swallowed so the
            // finalizer does not throw.
            try
            {
                Brush20.Dispose();
                Brush80.Dispose();
                Brush100.Dispose();
                Brush200.Dispose();
                Brush300.Dispose();
                Brush400.Dispose();
                BrushOrig.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picks the first bucket whose limit is at least the requested size. For example, 150
        /// fails the 20, 80 and 100 checks and returns a Brush200 copy; anything above 400 gets the
        /// original, and zero or negatives get Brush20.
        /// </summary>
        public Bitmap GetBrushForSize(int size)
        {
            if (size <= 20)
            { return new Bitmap(Brush20); }
            if (size <= 80)
            { return new Bitmap(Brush80); }
            if (size <= 100)
            { return new Bitmap(Brush100); }
            if (size <= 200)
            { return new Bitmap(Brush200); }
            if (size <= 300)
            { return new Bitmap(Brush300); }
            if (size <= 400)
            { return new Bitmap(Brush400); }
            return new Bitmap(BrushOrig);
        }
    }
}
