/*
 * Holds a signed-byte command, a maximum pixel size and a file path as settable properties, each
 * backed by its own private field.
 */
namespace Windows4FendaToFileRepair.Helper
{
    public class FreeImageDecodeMethod
    {
        private sbyte cmd;
        private int max_pixel_size;
        private string file_path;

        public sbyte Cmd { get => cmd; set => cmd = value; }
        public int Max_pixel_size { get => max_pixel_size; set => max_pixel_size = value; }
        public string File_path { get => file_path; set => file_path = value; }
    }
}
