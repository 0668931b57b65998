namespace Windows4FendaToFileRepair.ViewModels
{
    public class MainWindowVM : TS.MvvmLight.ViewModelBase
    {
    }
}
