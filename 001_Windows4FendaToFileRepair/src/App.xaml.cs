using System.Windows;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Worker mode (`video|image <write> <read>`): serve the repair pipes, no window.
            if (RepairWorker.Run(e.Args))
            {
                Shutdown();
                return;
            }
            // Strings from Languages/*.xaml beside the program.
            LanguageService.Instance.Init("Windows4FendaToFileRepair");
            // The questionnaire's settings, for whether it may show after a repair
            QuestionnaireConfigHelper.Instance.DownloadService();
            base.OnStartup(e);
            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
