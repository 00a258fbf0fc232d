/*
 * Skips the lookup if the last recorded check was under three days ago. Otherwise it fetches a
 * version number and reports whether it exceeds CBFlags.uVersion.
 */
using System;

namespace CustomBrushesMini
{
    public static class UpdateManager
    {
        public static bool IsAvailable()
        {
            TimeSpan difference = DateTime.Now.Subtract(Properties.Settings.Default.LastUpdateCheck);

            if (difference.TotalDays < 3)
            {
                return false;
            }

            string response = PostTools.DoGet("http://www.brushupdates.example/files/cbmversion.txt");     
            int nVersion = int.Parse(response);

            // The timestamp is saved only after the fetch and parse succeed, so a failed check
            // runs again on the next call.
            Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
            Properties.Settings.Default.Save();

            return (nVersion > CBFlags.uVersion);
        }
    }
}
