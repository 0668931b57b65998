/*
 * A file preview view model that, on unload, runs the base unload handling and then force-stops
 * any attached PDF enhancement view model.
 */
using System.Windows;
using System.Windows.Threading;
using Windows4FendaToFileRepair.Properties;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class PdfEnhancePreviewVM: FilePreviewVM
    {
        private PdfEnhanceVMBase _pdfEnhanceVm;
        public PdfEnhanceVMBase PdfEnhanceVm { get => _pdfEnhanceVm;set => _pdfEnhanceVm = value; }

        protected override void OnUnLoaded()
        {
            base.OnUnLoaded();
            // Runs after the base cleanup and is skipped when no enhancement view model was
            // assigned.
            PdfEnhanceVm?.ForceStop();
        }
    }
}
