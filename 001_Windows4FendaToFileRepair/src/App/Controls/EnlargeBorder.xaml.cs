/*
 * A WPF user control that exposes one double dependency property, EnlargeValue, which starts at
 * 0.0 and has a change callback registered through FrameworkPropertyMetadata. The constructor
 * loads the control's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// EnlargeBorder.xaml 的交互逻辑
    /// </summary>
    public partial class EnlargeBorder : UserControl
    {
        #region EnlargeValue

        /// <summary>
        /// 放大的值
        /// </summary>
        public double EnlargeValue
        {
            get
            {
                return (double)GetValue(EnlargeValueProperty);
            }
            set
            {
                // XAML bindings, styles and animations call SetValue directly and skip this
                // setter, so put any reaction to a new value in
                // EnlargeValuePropertyChangedCallback, not here.
                SetValue(EnlargeValueProperty, value);
            }
        }

        #endregion

        #region EnlargeValueProperty

        /// <summary>
        /// 放大的值
        /// </summary>
        public static readonly DependencyProperty EnlargeValueProperty = DependencyProperty.Register(nameof(EnlargeValue), typeof(double), typeof(EnlargeBorder), new FrameworkPropertyMetadata(0.0, EnlargeValuePropertyChangedCallback));

        private static void EnlargeValuePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion

        public EnlargeBorder()
        {
            InitializeComponent();
        }

        private void NarrowButton_PreviewMouseLeftButtonUp(object sender, RoutedEventArgs e)
        {

        }

        private void EnlargeButton_PreviewMouseLeftButtonUp(object sender, RoutedEventArgs e)
        {

        }
    }
}
