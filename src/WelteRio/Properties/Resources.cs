using System.Drawing;

namespace WelteRio.Properties
{
    /// <summary>
    /// The pictures of the forms, read from the PNGs embedded from Res/ (WelteRio.Res.name.png).
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Load(string name)
        {
            // GDI+ reads the stream for as long as the bitmap lives, so it stays open.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("WelteRio.Res." + name + ".png"));
        }

        internal static Bitmap account => Load("account");
        internal static Bitmap all => Load("all");
        internal static Bitmap bottom => Load("bottom");
        internal static Bitmap close => Load("close");
        internal static Bitmap down => Load("down");
        internal static Bitmap edit => Load("edit");
        internal static Bitmap hideps => Load("hideps");
        internal static Bitmap left => Load("left");
        internal static Bitmap loginbg => Load("loginbg");
        internal static Bitmap none => Load("none");
        internal static Bitmap passwd => Load("passwd");
        internal static Bitmap right => Load("right");
        internal static Bitmap showps => Load("showps");
        internal static Bitmap top => Load("top");
        internal static Bitmap up => Load("up");
    }
}
