// A stand-in for the host's file type API, with only the members that the plug-in calls. The host
// looks for IFileTypeFactory classes in a plug-in and offers the file types that they return.
using System.Drawing;
using System.IO;

namespace PaintDotNet
{
    public enum FileTypeFlags
    {
        None = 0,
        SupportsLoading = 1
    }

    public interface IFileTypeFactory
    {
        FileType[] GetFileTypeInstances();
    }

    public abstract class FileType
    {
        protected FileType(string name, FileTypeFlags flags, string[] extensions)
        {
            Extensions = extensions;
        }

        public string[] Extensions { get; private set; }

        public Document Load(Stream input)
        {
            return OnLoad(input);
        }

        protected abstract Document OnLoad(Stream input);
    }

    public sealed class Document
    {
        public Bitmap Image { get; private set; }

        /// <summary>
        /// A document with its own copy of the image's pixels.
        /// </summary>
        public static Document FromImage(Bitmap image)
        {
            return new Document { Image = (Bitmap)image.Clone() };
        }
    }
}
