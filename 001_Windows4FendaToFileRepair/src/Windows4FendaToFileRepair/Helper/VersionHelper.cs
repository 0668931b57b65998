using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The newest version of the product that the cloud service named (AiCollectFileHelper.GetVersion asks it)
    /// </summary>
    public class VersionHelper
    {
        public static VersionHelper Instance { get; } = new VersionHelper();

        public VersionModel LatestVersion { get; set; }

        public VersionModel GetLastVersion()
        {
            return LatestVersion;
        }
    }
}
