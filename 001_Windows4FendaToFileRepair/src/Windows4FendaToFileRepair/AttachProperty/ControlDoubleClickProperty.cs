/*
 * Lets XAML change how any FrameworkElement reacts to mouse double clicks through attached boolean
 * flags. Each flag's change callback subscribes or unsubscribes one static MouseLeftButtonDown
 * handler on the element. Two of the flags absorb repeated clicks by marking the event handled.
 * The third runs the ICommand in the Command attached property, passing the CommandParameter
 * attached property, and reads both from the element when the second click arrives. The static
 * Get/Set pairs are the accessors XAML uses for these attached properties.
 */
using System.Windows;
using System.Windows.Input;

namespace Windows4FendaToFileRepair.AttachProperty
{
    public static class ControlDoubleClickProperty
    {
        /// <summary>
        /// Setting this to true makes any left-button press on the element with ClickCount above 1
        /// end as handled. The default, false, attaches nothing.
        /// </summary>
        public static readonly DependencyProperty DisableDoubleClickProperty = DependencyProperty.RegisterAttached("DisableDoubleClickProperty", typeof(bool), typeof(ControlDoubleClickProperty), new PropertyMetadata(false, delegate (DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            if (a is FrameworkElement frameworkElement && b.NewValue != b.OldValue)
            {
                // Removing before adding keeps at most one subscription per element, so setting
                // true twice doesn't run the handler twice, and setting false leaves none.
                frameworkElement.MouseLeftButtonDown -= new MouseButtonEventHandler(ControlDoubleClickProperty.DisableDoubleClick_MouseLeftButtonDown);
                if ((bool)b.NewValue)
                {
                    frameworkElement.MouseLeftButtonDown += new MouseButtonEventHandler(ControlDoubleClickProperty.DisableDoubleClick_MouseLeftButtonDown);
                }
            }
        }));

        /// <summary>
        /// When true, a double click on the element runs its attached Command. Command must also be
        /// set, otherwise clicks do nothing.
        /// </summary>
        public static readonly DependencyProperty EnableDoubleClickProperty = DependencyProperty.RegisterAttached("EnableDoubleClickProperty", typeof(bool), typeof(ControlDoubleClickProperty), new PropertyMetadata(false, delegate (DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            if (a is FrameworkElement frameworkElement && b.NewValue != b.OldValue)
            {
                frameworkElement.MouseLeftButtonDown -= new MouseButtonEventHandler(ControlDoubleClickProperty.DoubleClickCommand_MouseLeftButtonDown);
                if ((bool)b.NewValue)
                {
                    frameworkElement.MouseLeftButtonDown += new MouseButtonEventHandler(ControlDoubleClickProperty.DoubleClickCommand_MouseLeftButtonDown);
                }
            }
        }));

        /// <summary>
        /// Command and CommandParameter are read from the clicked element at click time, so they
        /// can be set or rebound after EnableDoubleClick is turned on.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("CommandProperty", typeof(ICommand), typeof(ControlDoubleClickProperty), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameterProperty", typeof(object), typeof(ControlDoubleClickProperty), new PropertyMetadata(null));

        /// <summary>
        /// This follows the same pattern as DisableDoubleClickProperty but uses its own handler.
        /// Both flags can sit on one element, and each adds and removes only its own subscription.
        /// </summary>
        public static readonly DependencyProperty DisableToggleDoubleClickProperty = DependencyProperty.RegisterAttached("DisableToggleDoubleClickProperty", typeof(bool), typeof(ControlDoubleClickProperty), new PropertyMetadata(false, delegate (DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            if (a is FrameworkElement frameworkElement && b.NewValue != b.OldValue)
            {
                frameworkElement.MouseLeftButtonDown -= new MouseButtonEventHandler(ControlDoubleClickProperty.DisableToggleDoubleClick_MouseLeftButtonDown);
                if ((bool)b.NewValue)
                {
                    frameworkElement.MouseLeftButtonDown += new MouseButtonEventHandler(ControlDoubleClickProperty.DisableToggleDoubleClick_MouseLeftButtonDown);
                }
            }
        }));

        public static bool GetDisableDoubleClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(DisableDoubleClickProperty);
        }

        public static void SetDisableDoubleClick(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableDoubleClickProperty, value);
        }

        /// <summary>
        /// The first press of a sequence has ClickCount 1 and passes through. The second and later
        /// presses (2, 3, and so on) are marked handled, so later handlers on the route that don't
        /// ask for handled events never see them.
        /// </summary>
        private static void DisableDoubleClick_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount > 1)
            {
                e.Handled = true;
            }
        }

        public static bool GetEnableDoubleClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableDoubleClickProperty);
        }

        public static void SetEnableDoubleClick(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableDoubleClickProperty, value);
        }

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Only a ClickCount of exactly 2 fires. A triple click reaches 3 on its third press and
        /// does not run the command again. A null Command is skipped, and CanExecute is asked with
        /// the same parameter before Execute.
        /// </summary>
        private static void DoubleClickCommand_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2 && sender is DependencyObject element)
            {
                ICommand command = GetCommand(element);
                object parameter = GetCommandParameter(element);
                if (command != null && command.CanExecute(parameter))
                {
                    command.Execute(parameter);
                }
            }
        }

        public static bool GetDisableToggleDoubleClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(DisableToggleDoubleClickProperty);
        }

        public static void SetDisableToggleDoubleClick(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableToggleDoubleClickProperty, value);
        }

        /// <summary>
        /// This uses the same test as DisableDoubleClick_MouseLeftButtonDown: a press with
        /// ClickCount 2 or more is marked handled.
        /// </summary>
        private static void DisableToggleDoubleClick_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount > 1)
            {
                e.Handled = true;
            }
        }
    }
}
