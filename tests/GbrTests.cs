/*
 * Checks the brush file type that FindFileType returns for .gbr. Open builds a small file in
 * memory and loads it. The tests check how one-byte and four-byte pixels become colours, and which
 * message each bad header produces.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

public class GbrTests
{
    /// <summary>
    /// A version 2 brush file: the five header numbers, then the magic, spacing and name that the
    /// header size covers, then the pixels.
    /// </summary>
    private static Bitmap Open(int version, int width, int height, int depth, params byte[] pixels)
    {
        byte[] rest = { (byte)'G', (byte)'I', (byte)'M', (byte)'P', 0, 0, 0, 25, (byte)'x', 0 };
        // Reversing BitConverter's little-endian bytes writes each of the five numbers as four
        // big-endian bytes, the order StreamTools.ReadNumber reads. The header size is 20 + 10 =
        // 30.
        byte[] header = new[] { 20 + rest.Length, version, width, height, depth }
            .SelectMany(n => BitConverter.GetBytes(n).Reverse()).Concat(rest).ToArray();
        using (MemoryStream input = new MemoryStream(header.Concat(pixels).ToArray()))
            return Host.FindFileType(".gbr").Load(input).Image;
    }

    [Fact]
    public void OneBytePixelsOpenAsBlackWithTheGreyAsAlpha()
    {
        Bitmap image = Open(2, 2, 1, 1, 0, 200);
        Assert.Equal(Color.FromArgb(0, 0, 0, 0), image.GetPixel(0, 0));
        // A grey byte of 200 becomes black with alpha 200; a byte of 0 becomes fully transparent.
        Assert.Equal(Color.FromArgb(200, 0, 0, 0), image.GetPixel(1, 0));
    }

    [Fact]
    public void FourBytePixelsKeepRedGreenBlueAndAlpha()
    {
        // The bytes 10, 20, 30 and 40 are read as red, green, blue and alpha.
        Assert.Equal(Color.FromArgb(40, 10, 20, 30), Open(2, 1, 1, 4, 10, 20, 30, 40).GetPixel(0, 0));
    }

    [Theory]
    [InlineData(1, 1, 1, 1, "Unknown version.")]
    [InlineData(2, 0, 1, 1, "Invalid brush dimensions.")]
    [InlineData(2, 2, 1, 1, "Invalid brush dimensions.")]
    [InlineData(2, 1, 1, 3, "Unknown colour depth.")]
    public void BadFilesEndWithTheFileTypesMessage(int version, int width, int height, int depth, string message)
    {
        // Each case supplies a single pixel byte, 7, so a 2 by 1 brush with one-byte pixels is one
        // byte short.
        Assert.Equal(message, Assert.Throws<Exception>(() => Open(version, width, height, depth, 7)).Message);
    }
}
