/*
 * Global beta flag and integer version, read by the effect constructor and the update check.
 */
namespace CustomBrushesMini
{
    public static class CBFlags
    {
        public static bool BetaRelease = false;
        public static int uVersion = 6;
    }
}
