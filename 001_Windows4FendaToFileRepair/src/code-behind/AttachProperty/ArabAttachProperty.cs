/*
 * Attached property that switches an element's layout direction: setting AttachArab true on any
 * FrameworkElement sets its FlowDirection to RightToLeft, and setting it false restores
 * LeftToRight.
 */
using System;
using System.Windows;

namespace Windows4FendaToFileRepair.AttachProperty
{
    public static class ArabAttachProperty
    {
        public static readonly DependencyProperty AttachArabProperty =
            DependencyProperty.RegisterAttached("AttachArab", typeof(bool), typeof(ArabAttachProperty),
            new PropertyMetadata(false, OnChanged));

        public static bool GetAttachArab(DependencyObject obj)
        {
            return (bool)obj.GetValue(AttachArabProperty);
        }

        public static void SetAttachArab(DependencyObject obj, bool value)
        {
            obj.SetValue(AttachArabProperty, value);
        }

        static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = Convert.ToBoolean(e.NewValue);
            // On a target that is not a FrameworkElement the value is still stored, but the layout
            // is left unchanged.
            if (d is FrameworkElement element)
                element.FlowDirection = value ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }
    }
}
