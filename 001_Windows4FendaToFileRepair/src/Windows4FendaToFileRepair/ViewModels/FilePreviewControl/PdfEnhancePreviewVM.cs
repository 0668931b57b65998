using System.Windows;
using System.Windows.Threading;
using Windows4FendaToFileRepair.Properties;
using Windows4FendaToFileRepair.Utils;
using Windows4FendaToFileRepair.Views.PreviewControl;
using Windows4FendaToFileRepair.Views.PreviewControl.PdfPreviewControl;
using Windows4FendaToFileRepair.Windows;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class PdfEnhancePreviewVM: FilePreviewVM
    {
        private PdfEnhanceVMBase _pdfEnhanceVm;
        public PdfEnhanceVMBase PdfEnhanceVm { get => _pdfEnhanceVm;set => _pdfEnhanceVm = value; }

        protected override void OnUnLoaded()
        {
            base.OnUnLoaded();
            PdfEnhanceVm?.ForceStop();
        }
    }
}
