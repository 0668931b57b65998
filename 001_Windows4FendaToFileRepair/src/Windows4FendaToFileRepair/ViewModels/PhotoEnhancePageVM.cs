using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Page of the photo enhance
    /// </summary>
    public class PhotoEnhancePageVM : EnhanceVMBase
    {
        protected override RepairType CurRepairType => RepairType.PhotoEnhance;
    }
}
