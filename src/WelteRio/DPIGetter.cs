/*
 * Reads the screen's horizontal dpi once and scales pixel sizes by its ratio to 96.
 */
using System.Drawing;

namespace WelteRio
{
    /// <summary>
    /// Scales designer pixel sizes (made at 96 dpi) to the screen's dpi.
    /// </summary>
    public static class DPIGetter
    {
        private static double mPixelRatio = -1;

        public static double GetPixelRatio()
        {
            // The value -1 marks "not read yet", so the screen is queried only once.
            if (mPixelRatio < 0)
            {
                using (var g = Graphics.FromHwnd(System.IntPtr.Zero))
                {
                    // For example, 144 dpi gives 1.5, and 120 dpi gives 1.25.
                    mPixelRatio = g.DpiX / 96.0;
                }
            }
            return mPixelRatio;
        }

        public static int GetWidth(int width)
        {
            // The result is truncated, not rounded. For example, 13 at 1.25 gives 16.25, which
            // becomes 16.
            return (int)(width * GetPixelRatio());
        }

        public static int GetHeight(int height)
        {
            return (int)(height * GetPixelRatio());
        }

        public static float GetHeightF(int height)
        {
            return (float)(height * GetPixelRatio());
        }
    }
}
