using System.IO;

namespace CustomBrushesMini
{
    public static class StreamTools
    {
        /// <summary>
        /// Reads a big-endian number of the given number of bytes, as brush file headers store them.
        /// </summary>
        public static int ReadNumber(Stream input, int bytes)
        {
            int number = 0;
            for (int i = 0; i < bytes; i++)
            {
                int b = input.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                number = (number << 8) | b;
            }
            return number;
        }
    }
}
