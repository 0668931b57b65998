/*
 * Bundles a method code with a file path and a log path for one metadata request. The accessors
 * pass values straight through, so unassigned paths stay null.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class ExtractPhotoMetaMethod
    {
        private int method;

        private string filePath;

        private string logPath;

        public int Method
        {
            get { return method; }
            set { method = value; }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public string LogPath
        {
            get { return logPath; }
            set { logPath = value; }
        }
    }
}
