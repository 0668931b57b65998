// Stand-in for Aspose.Cells.Rendering: draws the text of a worksheet as a PNG page.
using System;
using System.IO;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    public class ImageOrPrintOptions
    {
        // Dots per inch.
        public int HorizontalResolution { get; set; }

        public int VerticalResolution { get; set; }

        public ImageType ImageType { get; set; }

        public bool AllColumnsInOnePagePerSheet { get; set; }
    }

    public class SheetRender
    {
        private readonly Worksheet _worksheet;

        private readonly ImageOrPrintOptions _options;

        public SheetRender(Worksheet worksheet, ImageOrPrintOptions options)
        {
            _worksheet = worksheet;
            _options = options;
        }

        // Draws the first page (US Letter) of the sheet; the rows that do not fit are left out.
        public void ToImage(int pageIndex, Stream stream)
        {
            if (_worksheet.Rows == null || pageIndex != 0)
            {
                throw new NotSupportedException("Only the first page of a .xlsx sheet is drawn.");
            }
            TextPage.Save(_worksheet.Rows, 612, 792, _options.HorizontalResolution / 72f, (float)_worksheet.PageSetup.TopMargin * 72, stream);
        }
    }
}
