/*
 * Blocks keyboard input on a Selector, such as a ListBox or ComboBox, by marking the tunnelling
 * preview key events as handled, so arrow keys and typing no longer reach the control. On any
 * other FrameworkElement it subscribes to nothing.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TS.MvvmLight.Interactivity;

namespace Windows4FendaToFileRepair.Behaviors
{
    public class DisableKeyboardBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject is Selector)
            {
                AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
                AssociatedObject.PreviewKeyUp += AssociatedObject_PreviewKeyUp;
            }
        }
        

        protected override void OnDetaching()
        {
            if (AssociatedObject is Selector)
            {
                AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
                AssociatedObject.PreviewKeyUp -= AssociatedObject_PreviewKeyUp;
            }
        }

        void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Setting Handled in the preview phase stops the bubbling KeyDown from reaching the
            // control's own key handling.
            e.Handled = true;
        }

        void AssociatedObject_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }
    }
}
