using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// ExportProgressBorder.xaml 的交互逻辑
    /// </summary>
    public partial class ExportProgressBorder : Border
    {
        public ExportProgressBorder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new run shows and starts; the border hides when there is none
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as ProgressVMBase)?.ExecuteUnLoaded.Execute();
            // The old run is unloaded before the new one is loaded, so two runs are never active
            // at once. Any context that is not a ProgressVMBase, null included, collapses the
            // border.
            Visibility = e.NewValue is ProgressVMBase ? Visibility.Visible : Visibility.Collapsed;
            (e.NewValue as ProgressVMBase)?.ExecuteLoaded.Execute();
        }
    }
}
