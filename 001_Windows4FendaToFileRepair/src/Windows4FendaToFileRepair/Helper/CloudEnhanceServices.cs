// Stand-ins for another product's cloud services that the enhance and collect code names: its result cache and
// feature switches, the CDN models and their download, gold-user benefits, cloud credit records, export statistics,
// the cloud file token and the data collection. This program enhances on its local engine, so they answer nothing:
// no cache, no cloud feature, no model, no benefit, no record, nothing collected.
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class AppFeatureHelper
    {
        /// <summary>
        /// The enhance runs on the local engine
        /// </summary>
        public static bool UseLocalEnhance => true;

        /// <summary>
        /// The cloud model kinds by name: none
        /// </summary>
        public static Dictionary<string, AiCloudEnhanceType> AiCloudEnhanceTypes { get; } = new Dictionary<string, AiCloudEnhanceType>();
    }

    public class AiCloudEnhanceType
    {
        public int DbResKey { get; set; }
    }

    public static class FeatureHelper
    {
        public static bool IsSupportCache(string pageName) => false;

        public static bool IsSupport(RepairType repairType, bool isPreview) => false;
    }

    public static class DiGFileRepairHelper
    {
        public static IReadOnlyList<string> GetResultCacheUrl(FileEnhance file) => new List<string>();

        // The cloud engine that would take the cached model is not here.
        public static void MarkFeatureEnhancePath(FileEnhance file, IEnumerable<string> paths)
        {
        }
    }

    public static class FileSize2ResolutionKeyHelper
    {
        public static int From(int pixelCount, int resKey = 0) => 0;
    }

    public partial class ProcessAiHelper
    {
        public Task<string> GetEnhanceModelUrl(string modelType, int resolutionKey, ThumbnailType thumbnailType) => Task.FromResult<string>(null);

        public Task<ModelSlice> GetAiSlice(string url) => Task.FromResult<ModelSlice>(null);
    }

    public class DownloadEnhanceModelControl
    {
        public DownloadEnhanceModelControl(EnhanceComponent component)
        {
        }

        public Task<bool> Request() => Task.FromResult(false);
    }

    public static class GoldUserHelper
    {
        public static bool IsGoldUserPage(string pageName) => false;
    }

    public class GoldUserBenefitRecordHelper
    {
        public static GoldUserBenefitRecordHelper Instance { get; } = new GoldUserBenefitRecordHelper();

        public void Record(RepairType repairType, long size)
        {
        }
    }

    public enum CloudExportType
    {
        Add
    }

    public class ExportService
    {
        private static readonly ExportService _instance = new ExportService();

        public static ExportService Instance() => _instance;

        public Task<CloudExportRecord> GetCloudExportRecord(CloudResolutionType resolutionType, CloudExportType exportType) => Task.FromResult<CloudExportRecord>(null);
    }

    public class CountdownHelper
    {
        private static readonly CountdownHelper _instance = new CountdownHelper();

        public static CountdownHelper Instance() => _instance;

        public List<string> DelayList { get; } = new List<string>();
    }

    public class ExportPageManager
    {
        public static ExportPageManager Instance { get; } = new ExportPageManager();

        public ExportBarMonitoring currentBarMonitoring => null;
    }

    public class ExportBarMonitoring
    {
        public int EnhanceCount { get; set; }
    }

    public static class AiFileTokenManager
    {
        public static string TokenInfo => null;
    }

    public class DataCollectionManager
    {
        public static DataCollectionManager Instance { get; } = new DataCollectionManager();

        public void TryCollectModels()
        {
        }

        public void TryCollectColorModels()
        {
        }

        public void TryCollectPdfModels()
        {
        }
    }
}
