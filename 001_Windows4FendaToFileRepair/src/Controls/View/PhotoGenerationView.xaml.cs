/*
 * Code-behind for the photo generation page, relaying mouse actions to the AiGenerationPageVM in
 * its inherited DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;


namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// PhotoGenerationView.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoGenerationView : UserControl
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PhotoGenerationView()
        {
            InitializeComponent();
        }

    
        #endregion
        /// <summary>
        /// The tip command runs every time the pointer enters the tip image.
        /// </summary>
        private void TipImage_MouseEnter(object sender, MouseEventArgs e)
        {
            ((AiGenerationPageVM)DataContext).ExecuteTipCommand.Execute();
        }

        private void ListBoxItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var theme = (AiTheme)((FrameworkElement)sender).DataContext;
            // Selection is exclusive: the clicked theme is marked selected and every other entry
            // in Themes is cleared, matched with == on AiTheme.
            foreach (var item in ((AiGenerationPageVM)DataContext).Themes)
            {
                item.IsSelected = item == theme;
            }
        }
    }
}
