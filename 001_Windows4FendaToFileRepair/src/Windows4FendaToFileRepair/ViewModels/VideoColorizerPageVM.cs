using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Page of the video colorize
    /// </summary>
    public class VideoColorizerPageVM : EnhanceVMBase
    {
        protected override RepairType CurRepairType => RepairType.VideoColorizer;
    }
}
