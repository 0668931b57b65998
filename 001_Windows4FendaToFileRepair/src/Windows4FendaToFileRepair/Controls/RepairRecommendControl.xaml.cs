/*
 * Code-behind for a control that shows a title, a description and an icon, and exposes a link
 * click as an event. The static constructor registers three dependency properties. Each has a
 * change callback that copies the new value straight into a named XAML element, so the displayed
 * text and image track the property values. Clicking the link raises the ClickLink routed event.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// RepairRecommendControl.xaml 的交互逻辑
    /// </summary>
    public partial class RepairRecommendControl
    {
        public static readonly DependencyProperty MainTitleProperty;
        public string MainTitle
        {
            get => (string)this.GetValue(MainTitleProperty);
            set => this.SetValue(MainTitleProperty, value);
        }

        public static readonly DependencyProperty DescriptionProperty;

        public string Description
        {
            get => (string)this.GetValue(DescriptionProperty);
            set => this.SetValue(DescriptionProperty, value);
        }
        public static readonly DependencyProperty IcoPathProperty;

        public ImageSource IcoPath
        {
            get => (ImageSource)this.GetValue(IcoPathProperty);
            set => this.SetValue(IcoPathProperty, value);
        }

        public event RoutedEventHandler ClickLink
        {
            add => AddHandler(ClickLinkEvent, value);
            remove => RemoveHandler(ClickLinkEvent, value);
        }
        public static readonly RoutedEvent ClickLinkEvent;
        static RepairRecommendControl()
        {
            // Both text properties share OnTextChanged, which tells them apart by property. A
            // callback runs only when the value changes, so with an empty-string default the
            // TextBlocks keep their XAML text until a different value is set.
            MainTitleProperty = DependencyProperty.Register("MainTitle", typeof(string), typeof(RepairRecommendControl), new PropertyMetadata(string.Empty, OnTextChanged));
            DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(RepairRecommendControl), new PropertyMetadata(string.Empty, OnTextChanged));

            IcoPathProperty = DependencyProperty.Register(nameof(IcoPath), typeof(ImageSource), typeof(RepairRecommendControl), new PropertyMetadata(null, OnIcoPathChanged));

            // Direct routing means ClickLink does not bubble or tunnel, so handlers must be
            // attached to this control instance itself.
            ClickLinkEvent = EventManager.RegisterRoutedEvent("ClickLink", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(RepairRecommendControl));
        }

        public RepairRecommendControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any property other than DescriptionProperty is treated as the title, so registering
        /// another property with this callback would overwrite the title text.
        /// </summary>
        private static void OnTextChanged(DependencyObject dp, DependencyPropertyChangedEventArgs arg)
        {
            var control = (RepairRecommendControl)dp;
            if (arg.Property == DescriptionProperty)
                control.DescriptionTb.Text = (string)arg.NewValue;
            else
                control.MainTitleTb.Text = (string)arg.NewValue;
        }

        private static void OnIcoPathChanged(DependencyObject dp, DependencyPropertyChangedEventArgs arg)
        {
            var control = (RepairRecommendControl)dp;
            control.NavigationImage.Source = (ImageSource)arg.NewValue;
        }

        private void Link_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the mouse event handled stops it from bubbling further before it is replaced
            // by ClickLink.
            e.Handled = true;
            this.RaiseEvent(new RoutedEventArgs(ClickLinkEvent));
        }

    }
}
