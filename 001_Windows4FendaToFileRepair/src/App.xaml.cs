using System.Windows;
using CYSAREX.Language;

namespace Windows4FendaToFileRepair
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Strings from Languages/*.xaml beside the program.
            LanguageService.Instance.Init("Windows4FendaToFileRepair");
            base.OnStartup(e);
            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
