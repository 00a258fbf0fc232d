/*
 * Loads version 2 GIMP brush files into a Paint.NET document, one pixel at a time. The header
 * fields are read as 4-byte numbers, and then the reader seeks to the header size to find the
 * pixel data. GBRFactory hands the host a single GBR instance.
 */
using System;
using PaintDotNet;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace CustomBrushesMini
{
    public class GBR : FileType
    {
        /// <summary>
        /// Registers the ".gbr" extension for loading only, with no saving.
        /// </summary>
        public GBR()
            : base("Gimp Brush", FileTypeFlags.SupportsLoading,
            new string[] { ".gbr" })
        {
        }

        protected override Document OnLoad(Stream input)
        {
            // This value is the byte offset at which pixel rows start, and it is used as the seek
            // target below.
            int headerSize = StreamTools.ReadNumber(input, 4);
            int version = StreamTools.ReadNumber(input, 4);
            if (version != 2) { throw new Exception("Unknown version."); }

            int width = StreamTools.ReadNumber(input, 4);
            int height = StreamTools.ReadNumber(input, 4);
            
            int bpp = StreamTools.ReadNumber(input, 4);
            // Only 1 (greyscale) and 4 (RGBA) bytes per pixel are supported.
            switch (bpp)
            {
                case 1:
                case 4:
                    // The product is widened to long so that large dimensions cannot overflow. For
                    // example, a 100 by 100 brush at 4 bpp needs 40000 bytes after the header. The
                    // check also means that no ReadByte call below runs past the end and returns
                    // -1.
                    if (width <= 0 || height <= 0 || headerSize < 0 ||
                        (long)width * height * bpp > input.Length - headerSize)
                    {
                        throw new Exception("Invalid brush dimensions.");
                    }
                    Bitmap b = new Bitmap(width, height);
                    // Seeking to the header size skips any header bytes beyond the five fields
                    // already read.
                    input.Position = headerSize;
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            Color clr = Color.Black;
                            switch (bpp)
                            {
                                case 1:
                                    // A greyscale byte becomes the alpha of a black pixel, so 255
                                    // gives opaque black and 0 gives a fully transparent pixel.
                                    int gr = input.ReadByte();
                                    clr = Color.FromArgb(gr, 0, 0, 0);
                                    break;
                                case 4:
                                    // Pixels are stored in R, G, B, A order, and FromArgb takes
                                    // alpha first.
                                    int rd = input.ReadByte();
                                    int gn = input.ReadByte();
                                    int bl = input.ReadByte();
                                    int a = input.ReadByte();
                                    clr = Color.FromArgb(a, rd, gn, bl);
                                    break;
                            }

                            b.SetPixel(x, y, clr);
                        }
                    }
                    // The document copies the pixels, so the bitmap is released once it is made.
                    using (b)
                        return Document.FromImage(b);
                // Any other depth is rejected before a bitmap is allocated.
                default: throw new Exception("Unknown colour depth.");
            }
        }
    }

    /// <summary>
    /// Hands the plug-in's file types to the host.
    /// </summary>
    public class GBRFactory : IFileTypeFactory
    {
        public FileType[] GetFileTypeInstances()
        {
            return new FileType[] { new GBR() };
        }
    }
}
