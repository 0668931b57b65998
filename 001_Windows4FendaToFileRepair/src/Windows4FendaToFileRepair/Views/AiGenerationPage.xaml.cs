/*
 * Code-behind for a page that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Views
{
    public partial class AiGenerationPage : Page
    {
        public AiGenerationPage()
        {
            InitializeComponent();
        }
    }
}
