namespace Windows4FendaToFileRepair.ViewModels
{
    public class NavigationVM : TS.MvvmLight.ViewModelBase
    {
    }
}
