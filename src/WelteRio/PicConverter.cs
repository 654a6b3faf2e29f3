/*
 * Converts between .NET images or icons and OLE IPictureDisp objects by subclassing AxHost to
 * reach its protected static conversion helpers; the private constructor keeps it from being
 * instantiated.
 */
using System;
using System.Windows.Forms;

namespace WelteRio
{
    internal class PicConverter : AxHost
    {
        private PicConverter()
            : base(String.Empty)
        {

        }

        public static stdole.IPictureDisp ImageToPictureDisp(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }

        public static stdole.IPictureDisp IconToPictureDisp(System.Drawing.Icon icon)
        {
            return ImageToPictureDisp(icon.ToBitmap());
        }

        public static System.Drawing.Image PictureDispToImage(stdole.IPictureDisp picture)
        {
            return GetPictureFromIPicture(picture);
        }
    }
}
