/*
 * Carries an alpha flag plus a width and height as settable properties, each reading and writing
 * its own private field.
 */
namespace Windows4FendaToFileRepair.Helper
{
    public class FreeImageDecodeResult
    {
        private bool need_alpha;
        private int width;
        private int height;

        public bool Need_alpha { get => need_alpha; set => need_alpha = value; }
        public int Width { get => width; set => width = value; }
        public int Height { get => height; set => height = value; }
    }
}
