namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// The preview of a page's file; a preview that runs work stops it when it unloads
    /// </summary>
    public abstract class FilePreviewVM : TS.MvvmLight.ViewModelBase
    {
        protected virtual void OnUnLoaded()
        {
        }
    }
}
