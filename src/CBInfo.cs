using System.IO;

namespace CustomBrushesMini
{
    /// <summary>
    /// The plug-in's folders under the host's user data folder; each is created when missing.
    /// </summary>
    public static class CBInfo
    {
        /// <summary>
        /// The host's user data folder, set by the effect before the dialog opens.
        /// </summary>
        public static string PdnDataPath;

        /// <summary>
        /// The brush images that the dialog lists.
        /// </summary>
        public static string BrushesDirectory
        {
            get { return GetDirectory("Brushes"); }
        }

        /// <summary>
        /// The canvas's undo snapshots.
        /// </summary>
        public static string HistoryDirectory
        {
            get { return GetDirectory("History"); }
        }

        private static string GetDirectory(string name)
        {
            return Directory.CreateDirectory(Path.Combine(PdnDataPath, "CustomBrushesMini", name)).FullName;
        }
    }
}
