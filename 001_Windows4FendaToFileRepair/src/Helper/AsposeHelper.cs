using System.IO;

namespace Windows4FendaToFileRepair.Helper
{
    public class AsposeHelper
    {
        static readonly string DownloadRootDir = Path.Combine(AppConfigHelper.Instance.RootDir, "aspose");
        static readonly object Lock = new object();
        static AsposeHelper _instance;
        public static AsposeHelper Instance
        {
            get
            {
                lock (Lock)
                {
                    if (_instance == null)
                        _instance = new AsposeHelper();
                }
                return _instance;
            }
        }


        public bool CanFileBeOpened(string filePath, string secondParameter = null)
        {

            return true;


        }

        public int GetFileCount(string filePath)
        {

            return 0;

        }


    }
}
