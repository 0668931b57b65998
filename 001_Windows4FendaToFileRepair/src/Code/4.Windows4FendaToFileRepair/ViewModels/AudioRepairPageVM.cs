using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Models;
using RepairType = Windows4FendaToFileRepair.Models.RepairType;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class AudioRepairPageVM : RepairVMBase
    {

        public AudioRepairPageVM()
        {
        }

        protected override void OnPageLoaded()
        {
            base.OnPageLoaded();
        }
    }
}
