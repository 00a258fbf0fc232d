// A stand-in for the host's Surface: a block of BGRA pixels with only the members that the
// plug-in calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PaintDotNet
{
    public sealed class Surface : IDisposable
    {
        private readonly int[] pixels;
        private GCHandle handle;

        /// <summary>
        /// A transparent surface. Its pixels stay pinned so that bitmaps can alias them.
        /// </summary>
        public Surface(int width, int height)
        {
            Width = width;
            Height = height;
            pixels = new int[width * height];
            handle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
        }

        public Surface(Size size)
            : this(size.Width, size.Height)
        {
        }

        ~Surface()
        {
            Dispose();
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public Size Size
        {
            get { return new Size(Width, Height); }
        }

        public ColorBgra this[int x, int y]
        {
            get { return ColorBgra.FromUInt32((uint)pixels[y * Width + x]); }
            set { pixels[y * Width + x] = (int)value.Bgra; }
        }

        /// <summary>
        /// Copies the part of the source that fits, from the top left corner.
        /// </summary>
        public void CopySurface(Surface source)
        {
            int width = Math.Min(Width, source.Width);
            for (int y = 0; y < Math.Min(Height, source.Height); y++)
                Array.Copy(source.pixels, y * source.Width, pixels, y * Width, width);
        }

        public static Surface CopyFromBitmap(Bitmap bitmap)
        {
            Surface surface = new Surface(bitmap.Size);
            BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly,
                                              PixelFormat.Format32bppArgb);
            for (int y = 0; y < surface.Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, surface.pixels, y * surface.Width, surface.Width);
            bitmap.UnlockBits(data);
            return surface;
        }

        /// <summary>
        /// A bitmap over the surface's own pixels, valid while the surface is not disposed.
        /// </summary>
        public Bitmap CreateAliasedBitmap()
        {
            return new Bitmap(Width, Height, Width * 4, PixelFormat.Format32bppArgb, handle.AddrOfPinnedObject());
        }

        public void Dispose()
        {
            if (handle.IsAllocated)
                handle.Free();
            GC.SuppressFinalize(this);
        }
    }
}
