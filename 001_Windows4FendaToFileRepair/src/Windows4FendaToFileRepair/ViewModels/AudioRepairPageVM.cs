/*
 * Audio repair page model. It assigns RepairType.AudioRepair before building its
 * RepairViewModelController, because the controller is built from that property. Page loading is
 * left to the base class.
 */
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using RepairType = Windows4FendaToFileRepair.Models.RepairType;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class AudioRepairPageVM : RepairVMBase
    {

        public AudioRepairPageVM()
        {
            RepairType = RepairType.AudioRepair;
            _repairViewModelController = new RepairViewModelController(RepairType);
        }

        protected override void OnPageLoaded()
        {
            base.OnPageLoaded();
        }
    }
}
