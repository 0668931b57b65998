using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// DocRepairPreView.xaml 的交互逻辑
    /// </summary>
    public partial class DocRepairPreView : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocRepairPreView()
        {
            InitializeComponent();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private async void item_DataChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clear first so a failed or pending render never leaves the previous file's page
            // showing.
            PageImage.Source = null;
            // No selection or a non-FileRepair item leaves the preview blank.
            if (!(PART_list.SelectedItem is FileRepair file))
            {
                return;
            }
            // An archive shows its entries, a document its first page
            var isZip = string.Equals(file.Extension, ".zip", StringComparison.OrdinalIgnoreCase);
            ZipViewer.Visibility = isZip ? Visibility.Visible : Visibility.Collapsed;
            if (isZip)
            {
                ZipViewer.Source = file;
                return;
            }
            // TsDocument writes the first page to <outDir>\<file name>.png
            var outDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DocPreview")).FullName;
            // Rendering runs off the UI thread; a false result leaves the preview empty.
            var opened = await Task.Run(() => AsposeHelper.Instance.CanFileBeOpened(file.FilePath, outDir));
            // The selection may have moved on while rendering; a late result must not overwrite
            // the newer item.
            if (opened && PART_list.SelectedItem == file)
            {
                PageImage.Source = new BitmapImage(new Uri(Path.Combine(outDir, file.FileName + ".png")));
            }
        }
    }
}
