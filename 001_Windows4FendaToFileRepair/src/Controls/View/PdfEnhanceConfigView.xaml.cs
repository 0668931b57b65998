/*
 * Code-behind for the PDF enhance settings view; it only builds its XAML content.
 */
namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// PdfEnhanceConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class PdfEnhanceConfigView
    {
        public PdfEnhanceConfigView()
        {
            InitializeComponent();
        }
    }
}
