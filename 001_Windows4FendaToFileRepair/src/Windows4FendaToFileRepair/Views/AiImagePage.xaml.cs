/*
 * Code-behind for a page whose content is all declared in XAML.
 */
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Views
{
    public partial class AiImagePage : Page
    {
        public AiImagePage()
        {
            InitializeComponent();
        }
    }
}
