/*
 * Provides a close command for a tips view. When the application's main window is a SubMainWindow,
 * the command calls ShowModelTransion(false) on it; with any other main window it does nothing.
 */
using System.Windows;
using TS.MvvmLight;
using TS.MvvmLight.Command;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class AiExpandTipsVM : TS.MvvmLight.ViewModelBase
    {

        public DelegateCommand ExecuteCloseCommand { get; }

        private void OnClose()
        {
            if (Application.Current.MainWindow is SubMainWindow)
            {
                (Application.Current.MainWindow as SubMainWindow).ShowModelTransion(false);
            }
        }

        public AiExpandTipsVM()
        {
            ExecuteCloseCommand = new DelegateCommand(OnClose, () => true);
        }

    }
}
