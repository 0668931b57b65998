/*
 * Holds an integer method code and a file path through plain get and set accessors; nothing is
 * validated on assignment.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class ExtractJpgInfoStringMethod
    {
        private int method;

        private string filePath;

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
    }
}
