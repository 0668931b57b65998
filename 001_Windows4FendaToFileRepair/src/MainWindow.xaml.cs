using System.Windows;

namespace Windows4FendaToFileRepair
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
