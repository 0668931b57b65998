// Stand-in for Aspose.Cells.Drawing.ImageType: only PNG is written.
namespace Aspose.Cells.Drawing
{
    public enum ImageType
    {
        Png
    }
}
