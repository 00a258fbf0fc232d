namespace CustomBrushesMini.Properties {
    using System.Drawing;
    using System.Resources;

    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("CustomBrushesMini.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap ico {
            get {
                return ((Bitmap)(ResourceManager.GetObject("ico")));
            }
        }

        internal static Bitmap transtile {
            get {
                return ((Bitmap)(ResourceManager.GetObject("transtile")));
            }
        }
    }
}
