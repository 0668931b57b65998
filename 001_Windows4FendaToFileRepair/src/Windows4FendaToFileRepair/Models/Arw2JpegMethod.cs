/*
 * Holds the settings for one raw-to-JPEG conversion request: an integer method code, an input
 * path, an output JPEG path and a quality number. Each property reads and writes its backing field
 * directly, with no range or null checks.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class Arw2JpegMethod
    {
        private int method;

        private string inputFilePath;

        private string outputJpegFilePath;

        private int quality;

        public int Method
        {
            get { return method; }
            set { method = value; }
        }

        public string InputFilePath
        {
            get { return inputFilePath; }
            set { inputFilePath = value; }
        }

        public string OutputJpegFilePath
        {
            get { return outputJpegFilePath; }
            set { outputJpegFilePath = value; }
        }

        public int Quality
        {
            get { return quality; }
            set { quality = value; }
        }
    }
}
