using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// AI expand (the AI image page): a picked image grows in the cloud with the prompt, the result beside the original
    /// </summary>
    public class AiExpandPageVM : CommonAiImageVMBase
    {
        public AiExpandPageVM()
        {
            RepairType = RepairType.AiImage;
            SupportFormat = BitmapExtensions.GetImageAiFilterFormat();
        }
    }
}
