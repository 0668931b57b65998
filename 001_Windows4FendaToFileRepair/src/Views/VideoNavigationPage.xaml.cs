using System.Windows;
using System.Windows.Controls;
using TS.Log;
using Windows4FendaToFileRepair.Common;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    public partial class VideoNavigationPage : Page
    {
        public VideoNavigationPage()
        {
            InitializeComponent();
        }
    }
}
