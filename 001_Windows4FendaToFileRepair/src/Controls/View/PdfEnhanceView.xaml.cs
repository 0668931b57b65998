/*
 * Code-behind for the PDF enhance page that runs the view model's page-loaded command on load.
 */
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// PdfEnhanceView.xaml 的交互逻辑
    /// </summary>
    public partial class PdfEnhanceView
    {
        public PdfEnhanceView()
        {
            InitializeComponent();
            // The hard cast throws unless DataContext is a PdfEnhanceVMBase; each Loaded reruns
            // the command.
            Loaded += (s, e) => ((PdfEnhanceVMBase)DataContext).ExecutePageLoaded.Execute();
        }
    }
}
