/*
 * Shows media through a CYSAREX Media element that can replay in a loop, with a check box that
 * switches its filter between regular and black. IsAuto controls playback: setting it to true
 * starts play, and while it stays true each completion starts play again. The check box's mouse
 * events are marked handled here so they do not reach its parents.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// ImageVideoControl.xaml 的交互逻辑
    /// </summary>
    public partial class ImageVideoControl : UserControl
    {
        public string VideoPath
        {
            get => (string)GetValue(VideoPathProperty);
            set => SetValue(VideoPathProperty, value);
        }
        public static readonly DependencyProperty VideoPathProperty = DependencyProperty.Register("VideoPath", typeof(string), typeof(ImageVideoControl), new PropertyMetadata(string.Empty));

        public bool IsAuto
        {
            get => (bool)GetValue(IsAutoProperty);
            set => SetValue(IsAutoProperty, value);
        }
        public static readonly DependencyProperty IsAutoProperty = DependencyProperty.Register("IsAuto", typeof(bool), typeof(ImageVideoControl), new PropertyMetadata(false, OnIsAutoPropertyChanged));

        public ImageVideoControl()
        {
            this.InitializeComponent();
        }

        #region MediaControl
        /// <summary>
        /// Restarting play on completion while IsAuto is true makes playback loop; with IsAuto
        /// false nothing starts it again.
        /// </summary>
        private void OnMediaCompleted(object sender, RoutedEventArgs e)
        {
            if (this.IsAuto)
                Media.IsPlay = true;
        }


        /// <summary>
        /// Only a change to true does anything here; setting IsAuto to false does not stop playback
        /// that is already running.
        /// </summary>
        private static void OnIsAutoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ImageVideoControl obj)
            {
                if (obj.IsAuto)
                    obj.Media.IsPlay = true;
            }
        }
        #endregion
        #region CheckBox
        /// <summary>
        /// Marking the event handled stops the click from bubbling up to parent elements.
        /// </summary>
        private void CheckBox_MouseUp(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        private void CheckBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The filter changes only once the media has displayed; an unchecked or null state maps to
        /// BlackToRegular.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Media.HasDisplayed)
            {
                this.Media.FilterState = this.CheckBox.IsChecked == true ? CYSAREX.Media.FilterState.RegularToBlack : CYSAREX.Media.FilterState.BlackToRegular;
            }
        }
        #endregion
    }
}
