/*
 * Pairs an integer method code with a video path; both properties simply read and write their
 * fields without validation.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class ExtractVideoInfoMethod
    {
        private int method;

        private string videoPath;

        public int Method
        {
            get { return method; }
            set { method = value; }
        }

        public string VideoPath
        {
            get { return videoPath; }
            set { videoPath = value; }
        }
    }
}
