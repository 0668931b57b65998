/*
 * A ProgressBar with an extra CornerRadius dependency property, so styles and bindings can set it;
 * its default is a CornerRadius with all four radii zero.
 */
using System.Windows;
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls.Custom
{
    public class CornerProgressBar : ProgressBar
    {
        public static readonly DependencyProperty CornerRadiusProperty;

        public CornerProgressBar()
        {
        }

        static CornerProgressBar()
        {
            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CornerProgressBar), new PropertyMetadata(new CornerRadius()));
        }

        /// <summary>
        /// Reads and writes through GetValue and SetValue, so values from styles, bindings or
        /// animation show up here.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
