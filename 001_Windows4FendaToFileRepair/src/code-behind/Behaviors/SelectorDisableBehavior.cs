/*
 * Locks a Selector against mouse input after its first use: once it gets focus or its selection
 * changes, it stops being hit-test visible and clicks pass through it. Nothing here turns hit
 * testing back on, and detaching only removes the two handlers.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using TS.MvvmLight.Interactivity;

namespace Windows4FendaToFileRepair.Behaviors
{
    public class SelectorDisableBehavior : Behavior<Selector>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject is Selector)
            {
                AssociatedObject.GotFocus += AssociatedObject_GotFocus;
                AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
            }
        }

        void AssociatedObject_GotFocus(object sender,RoutedEventArgs e)
        {
            // The change is posted to the dispatcher so that the focus event, or the selection
            // change in progress, finishes before hit testing is turned off.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                var selector = sender as Selector;
                selector.IsHitTestVisible = false;
            });
        }

        void AssociatedObject_SelectionChanged(object sender,System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                var selector = sender as Selector;
                selector.IsHitTestVisible = false;
            });
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject is Selector)
            {
                AssociatedObject.GotFocus -= AssociatedObject_GotFocus;
                AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
            }
        }
    }
}
