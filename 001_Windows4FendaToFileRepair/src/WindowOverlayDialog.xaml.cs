using System.Windows;

namespace Windows4FendaToFileRepair
{
    /// <summary>
    /// Dialog window over the main window; the caller puts its content into mainAreaContent
    /// </summary>
    public partial class WindowOverlayDialog : Window
    {
        public WindowOverlayDialog()
        {
            InitializeComponent();
        }
    }
}
