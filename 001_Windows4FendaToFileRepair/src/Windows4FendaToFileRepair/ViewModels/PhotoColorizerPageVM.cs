using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Page of the photo colorize
    /// </summary>
    public class PhotoColorizerPageVM : EnhanceVMBase
    {
        protected override RepairType CurRepairType => RepairType.PhotoColorizer;
    }
}
