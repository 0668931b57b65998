using System.Drawing;
using SkiaSharp;

namespace Windows4FendaToFileRepair.Helper
{
    public static class ImgHelper
    {
        /// <summary>
        /// The pixel size of an image file, empty when it is no image
        /// </summary>
        public static Size GetImageWidthAndHeight(string path)
        {
            using var codec = SKCodec.Create(path);
            return codec == null ? Size.Empty : new Size(codec.Info.Width, codec.Info.Height);
        }
    }
}
