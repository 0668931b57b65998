/*
 * Code-behind for the video enhancement page. It runs its EnhanceVMBase view model's load and
 * unload commands as the page enters and leaves the visual tree, and passes dropped file paths to
 * that view model.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    /// <summary>
    /// VideoEnhancePage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoEnhancePage : Page
    {
        public VideoEnhancePage()
        {
            InitializeComponent();
            // The cast fails unless DataContext holds an EnhanceVMBase when the event fires.
            Loaded += (s, e) => ((ICommand)((EnhanceVMBase)DataContext).ExecutePageLoaded).Execute(null);
            Unloaded += (s, e) => ((ICommand)((EnhanceVMBase)DataContext).ExecutePageUnLoaded).Execute(null);
        }

        private void Page_Drop(object sender, DragEventArgs e)
        {
            // Drops without a file list are ignored.
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
            {
                ((EnhanceVMBase)DataContext).OnAutoAddFile(files.ToList());
            }
        }
    }
}
