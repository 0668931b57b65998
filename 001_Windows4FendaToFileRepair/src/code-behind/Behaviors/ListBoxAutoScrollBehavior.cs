/*
 * Keeps a ListBox's selected item on screen: every selection change, whether from the user or from
 * a bound property, scrolls the list so that the new item is visible.
 */
using System.Windows;
using System.Windows.Controls;
using TS.MvvmLight.Interactivity;

namespace Windows4FendaToFileRepair.Behaviors
{
    /// <summary>
    /// ListBoxAutoScrollBehavior.cs
    /// Purposes: Scroll the selected item into view
    /// </summary>
    public class ListBoxAutoScrollBehavior : Behavior<ListBox>
    {
        protected override void OnAttached()
        {
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
        }

        void AssociatedObject_SelectionChanged(object sender,SelectionChangedEventArgs e)
        {
            var listBox = sender as ListBox;
            // The scroll goes through the dispatcher so it runs after the current SelectionChanged
            // handling has finished.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                listBox.ScrollIntoView(listBox.SelectedItem);
            });
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
        }
    }
}
