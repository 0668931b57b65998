// TMPHACK: stand-ins for what other parts bring, so that the repair pages build until they land.
// Remove each one when its own file is in the build:
// AiExpandPageVM (AI pages), GARepairFile (analytics),
// WindowOverlayDialog and UCAdvanceRepairResult (repair screens).
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class AiExpandPageVM
    {
    }
}

namespace Windows4FendaToFileRepair.Helper
{
    public class GARepairFile
    {
    }

    public class WindowOverlayDialog : Window
    {
        public Grid mainAreaContent { get; } = new Grid();
    }

    public class UCAdvanceRepairResult : UserControl
    {
        public FileRepair CurrentFile { get; set; }

        public RepairStatus CurrentFileRepairResult { get; set; }

        public string CurrentFileManualRepairResult { get; set; }

        public RepairStatus CurrentFileManualRepairState { get; set; }

        public Window WindowContent { get; set; }
    }
}
