/*
 * Holds one request's settings: a method code, a video path, a photo path and an integer scale.
 * Every property passes straight through to its field, so no range check applies to scale and no
 * null check to the paths.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class FirstFrameMethod
    {
        private int method;

        private string videoPath;

        private string photoPath;

        private int scale;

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

        public string PhotoPath
        {
            get { return photoPath; }
            set { photoPath = value; }
        }

        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }
    }
}
