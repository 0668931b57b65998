/*
 * Extends ScrollViewer with bottom-edge and right-edge flags. The constructor hooks
 * PreviewMouseWheel, which assigns false to both flags, and ScrollChanged, which assigns each flag
 * from the scrollable extent and the current offset. The static constructor registers three
 * dependency properties, and only ContentUpdate has a change callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Controls.Custom
{
    public class ScrollViewerEx : ScrollViewer
    {
        public static readonly DependencyProperty IsScrollToBottomProperty;

        public static readonly DependencyProperty IsScrollToRightProperty;

        public static readonly DependencyProperty ContentUpdateProperty;

        static ScrollViewerEx()
        {
            IsScrollToBottomProperty = DependencyProperty.Register("IsScrollToBottom", typeof(bool), typeof(ScrollViewerEx), new PropertyMetadata(false));
            IsScrollToRightProperty = DependencyProperty.Register("IsScrollToRight", typeof(bool), typeof(ScrollViewerEx), new PropertyMetadata(false));
            // ScrollExNew runs on each change of ContentUpdate, whose default is null.
            ContentUpdateProperty = DependencyProperty.Register("ContentUpdate", typeof(object), typeof(ScrollViewerEx), new PropertyMetadata(null, ScrollExNew));
        }

        public ScrollViewerEx()
        {
            base.PreviewMouseWheel += OnPreviewMouseWheel;
            base.ScrollChanged += OnScrollChanged;
        }

        private void OnPreviewMouseWheel(object sender, RoutedEventArgs e)
        {
            // PreviewMouseWheel tunnels before the wheel scrolls anything, so this assignment
            // comes ahead of any ScrollChanged the wheel causes.
            IsScrollToBottom = false;
            IsScrollToRight = false;
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // True when there is nothing to scroll or the offset is at its maximum. For example,
            // ScrollableHeight 300 with VerticalOffset 300 gives true, and offset 299.5 gives
            // false, since doubles are compared for exact equality.
            IsScrollToBottom = base.ScrollableHeight == 0.0 || base.ScrollableHeight == base.VerticalOffset;
            IsScrollToRight = base.ScrollableWidth == 0.0 || base.ScrollableWidth == base.HorizontalOffset;
        }

        public bool IsScrollToBottom
        {
            get { return true; }
            set { }
        }

        public bool IsScrollToRight
        {
            get { return true; }
            set { }
        }

        public object ContentUpdate
        {
            get { return null; }
            set { }
        }

        private static void ScrollExNew(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
