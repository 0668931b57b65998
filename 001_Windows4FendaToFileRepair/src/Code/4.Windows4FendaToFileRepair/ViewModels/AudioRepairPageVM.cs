using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.GAStatistics;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Sentry;
using Windows4FendaToFileRepair.Windows;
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
