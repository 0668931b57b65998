// Stand-in for Aspose.Words.Saving.ImageSaveOptions: which page to draw and at what resolution.
namespace Aspose.Words.Saving
{
    public class ImageSaveOptions
    {
        // Only PNG is written.
        public ImageSaveOptions(SaveFormat saveFormat)
        {
        }

        public bool PrettyFormat { get; set; }

        public int PageIndex { get; set; }

        // Dots per inch.
        public float Resolution { get; set; }
    }
}
