/*
 * Document repair page model. It mirrors the audio page but uses RepairType.DocRepair, and it adds
 * nothing to page loading beyond the base class.
 */
using System.Net.Http;
using System.Threading;
using System.Windows;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using TextBlock = System.Windows.Controls.TextBlock;
using Window = System.Windows.Window;
using Windows4FendaToFileRepair.Models;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Timer = System.Timers.Timer;
using Windows4FendaToFileRepair.Helper;
using FileInfo = System.IO.FileInfo;
using RepairType = Windows4FendaToFileRepair.Models.RepairType;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class DocRepairPageVM : RepairVMBase
    {
        public DocRepairPageVM()
        {
            RepairType = RepairType.DocRepair;
            // The controller is built from the RepairType property, so the type has to be assigned
            // on the line above before this one runs.
            _repairViewModelController = new RepairViewModelController(RepairType);
        }

        protected override void OnPageLoaded()
        {
            base.OnPageLoaded();
        }
    }
}
