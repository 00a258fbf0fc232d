// A stand-in for the host's pixel types: colours, blending and point geometry, with only the
// members that the plug-in calls.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PaintDotNet
{
    /// <summary>
    /// A 32-bit pixel, laid out in memory as blue, green, red, alpha.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct ColorBgra
    {
        [FieldOffset(0)] public byte B;
        [FieldOffset(1)] public byte G;
        [FieldOffset(2)] public byte R;
        [FieldOffset(3)] public byte A;
        [FieldOffset(0)] public uint Bgra;

        public static ColorBgra FromUInt32(uint bgra)
        {
            return new ColorBgra { Bgra = bgra };
        }

        public static ColorBgra FromColor(Color colour)
        {
            return FromUInt32((uint)colour.ToArgb());
        }

        public Color ToColor()
        {
            return Color.FromArgb((int)Bgra);
        }
    }

    public abstract class BinaryPixelOp
    {
        public abstract ColorBgra Apply(ColorBgra lhs, ColorBgra rhs);
    }

    public abstract class UserBlendOp : BinaryPixelOp
    {
    }

    public static class UserBlendOps
    {
        /// <summary>
        /// Composites the right pixel over the left one.
        /// </summary>
        public class NormalBlendOp : UserBlendOp
        {
            public override ColorBgra Apply(ColorBgra lhs, ColorBgra rhs)
            {
                int under = lhs.A * (255 - rhs.A) / 255;
                int alpha = rhs.A + under;
                if (alpha == 0)
                    return new ColorBgra();
                return new ColorBgra
                {
                    B = (byte)((rhs.B * rhs.A + lhs.B * under) / alpha),
                    G = (byte)((rhs.G * rhs.A + lhs.G * under) / alpha),
                    R = (byte)((rhs.R * rhs.A + lhs.R * under) / alpha),
                    A = (byte)alpha
                };
            }
        }
    }

    public static class Utility
    {
        public static float Distance(PointF a, PointF b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        public static PointF Lerp(PointF from, PointF to, float fraction)
        {
            return new PointF(from.X + (to.X - from.X) * fraction, from.Y + (to.Y - from.Y) * fraction);
        }
    }
}
