/*
 * Runs an ICommand held in an attached property whenever a Selector's selection changes. Setting
 * the property subscribes one static SelectionChanged handler. At event time that handler reads
 * the command back from the sender and executes it with the CommandParameter of a newly made
 * ToolCurrent for ToolCurrentType.Select.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Windows4FendaToFileRepair.AttachProperty
{
    public static class SelectionModifierAttachProperty
    {
        public static readonly DependencyProperty SelectionChangedCommandProperty = DependencyProperty.RegisterAttached("SelectionChangedCommand", typeof(ICommand), typeof(SelectionModifierAttachProperty), new PropertyMetadata(null, delegate (DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            if (a is Selector selector)
            {
                // Unsubscribing first keeps a single subscription however often the command is
                // set. After the property is set to null the handler stays attached, but it finds
                // no command to run.
                selector.SelectionChanged -= OnSelectionChanged;
                selector.SelectionChanged += OnSelectionChanged;
            }
        }));

        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event is marked handled before any test, so ancestors listening for the bubbling
            // SelectionChanged event skip it even when no command runs.
            e.Handled = true;
            // The count checks accept every mix of added and removed counts, so whether the
            // command runs depends on OriginalSource being non-null.
            if ((e.AddedItems.Count > 0 || e.RemovedItems.Count > 0 || (e.AddedItems.Count == 0 && e.RemovedItems.Count == 0)) && (e.OriginalSource != null))
            {
                var commandParameter = new ToolCurrent(ToolCurrentType.Select).CommandParameter;
                ICommand command = GetSelectionChangedCommand((DependencyObject)sender);
                command?.Execute(commandParameter);
            }
        }

        public static void SetSelectionChangedCommand(DependencyObject element, ICommand value)
        {
            element.SetValue(SelectionChangedCommandProperty, value);
        }

        public static ICommand GetSelectionChangedCommand(DependencyObject element)
        {
            return (ICommand)element.GetValue(SelectionChangedCommandProperty);
        }
    }
}
