using System.Net.Http;
using System.Threading;
using System.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using TextBlock = System.Windows.Controls.TextBlock;
using Window = System.Windows.Window;
using Windows4FendaToFileRepair.GAStatistics;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Stores;
using Windows4FendaToFileRepair.Windows;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using NotifyIcon = System.Windows.Forms.NotifyIcon;
using Timer = System.Timers.Timer;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Sentry;
using FileInfo = System.IO.FileInfo;
using RepairType = Windows4FendaToFileRepair.Models.RepairType;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class DocRepairPageVM : RepairVMBase
    {
        public DocRepairPageVM()
        {
        }

        protected override void OnPageLoaded()
        {
            base.OnPageLoaded();
        }
    }
}
