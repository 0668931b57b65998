using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Photo transition: images of the transition formats, each shown in the compare view
    /// </summary>
    public class PhotoTransitionVM : CommonAiImageVMBase
    {
        public PhotoTransitionVM()
        {
            RepairType = RepairType.PhotoTrans;
            SupportFormat = BitmapExtensions.GetImageTranFilterFormat();
        }
    }
}
