using Microsoft.WindowsAPICodePack.Dialogs;
using Windows4FendaToFileRepair.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TSMonitorCLR.Monitor;
using System.Windows.Interop;
using Windows4FendaToFileRepair.Translation;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// DocRepairView.xaml 的交互逻辑
    /// </summary>
    public partial class DocRepairView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocRepairView()
        {
        }
    }
}
