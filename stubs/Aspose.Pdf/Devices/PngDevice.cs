// Stand-in for Aspose.Pdf.Devices: renders a PDF page to PNG with PdfPig's Skia renderer.
using System.IO;
using UglyToad.PdfPig.Rendering.Skia;

namespace Aspose.Pdf.Devices
{
    public class Resolution
    {
        public Resolution(int x, int y)
        {
            X = x;
            Y = y;
        }

        internal int X { get; }

        internal int Y { get; }
    }

    public class PngDevice
    {
        private readonly Resolution _resolution;

        public PngDevice(Resolution resolution)
        {
            _resolution = resolution;
        }

        // PDF units are 1/72 inch.
        public void Process(Page page, Stream output)
        {
            using (MemoryStream png = page.Document.Pdf.GetPageAsPng(page.Number, _resolution.X / 72f, 100))
            {
                png.WriteTo(output);
            }
        }
    }
}
