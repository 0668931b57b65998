using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Page of the video enhance
    /// </summary>
    public class VideoEnhancePageVM : EnhanceVMBase
    {
        protected override RepairType CurRepairType => RepairType.VideoEnhance;
    }
}
