using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// An image before and after, side by side
    /// </summary>
    public partial class ImageComparedControl : UserControl
    {
        public static readonly DependencyProperty BeforeSourceProperty =
            DependencyProperty.Register(nameof(BeforeSource), typeof(ImageSource), typeof(ImageComparedControl));

        public static readonly DependencyProperty AfterSourceProperty =
            DependencyProperty.Register(nameof(AfterSource), typeof(ImageSource), typeof(ImageComparedControl));

        public ImageComparedControl()
        {
            InitializeComponent();
        }

        public ImageSource BeforeSource
        {
            get => (ImageSource)GetValue(BeforeSourceProperty);
            set => SetValue(BeforeSourceProperty, value);
        }

        public ImageSource AfterSource
        {
            get => (ImageSource)GetValue(AfterSourceProperty);
            set => SetValue(AfterSourceProperty, value);
        }
    }
}
