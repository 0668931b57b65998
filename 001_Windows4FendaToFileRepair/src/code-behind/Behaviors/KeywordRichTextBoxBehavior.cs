/*
 * Behavior for KeywordRichTextBox that subscribes to the control's Loaded event when attached and
 * unsubscribes when detached.
 */
using System.Windows;
using TS.MvvmLight.Interactivity;
using Windows4FendaToFileRepair.Controls.Custom;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Behaviors
{
    public class KeywordRichTextBoxBehavior : Behavior<KeywordRichTextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        void AssociatedObject_Loaded(object sender,RoutedEventArgs e)
        {
     
        }

        protected override void OnDetaching()
        {
            // Removing the handler drops the control's reference back to this behavior.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
    }
}
