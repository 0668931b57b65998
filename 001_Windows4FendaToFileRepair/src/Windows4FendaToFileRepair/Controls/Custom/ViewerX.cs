/*
 * An image viewer control whose look comes from a default style keyed to ViewerX, set in the
 * static constructor. It registers ImageSource, Position, ScaleLevel and Size as dependency
 * properties. Position and ScaleLevel bind two-way by default, each has its own coerce callback,
 * and both send changes to PositionPropertyChanged. Size has only a 0 by 0 default. A Canvas field
 * and a Thumb field sit beside handlers with mouse-down, size-changed and drag-delta signatures,
 * plus a public Relocation method.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Windows4FendaToFileRepair.Controls.Custom
{
    /// <summary>
    /// [图片查看控件]
    /// 1、支持图片拖拽操作。
    /// 2、支持图片缩放操作。
    /// </summary>
    public class ViewerX : Control
    {
        private Canvas LayoutRoot;

        private Thumb ViewerThumb;

        public static readonly DependencyProperty ImageSourceProperty;

        public static readonly DependencyProperty PositionProperty;

        public static readonly DependencyProperty ScaleLevelProperty;
        
        public static readonly DependencyProperty SizeProperty;
        
        /// <summary>
        /// WPF calls this each time the template is applied, which is when named template parts
        /// become reachable.
        /// </summary>
        public override void OnApplyTemplate()
        {
        }
        
        static ViewerX()
        {
            ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ViewerX),new PropertyMetadata(ImageSourcePropertyChanged));
            // Defaults to (0,0) and binds TwoWay by default, so a plain XAML binding writes
            // changes back to its source without Mode=TwoWay.
            PositionProperty = DependencyProperty.Register("Position", typeof(Point), typeof(ViewerX), new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PositionPropertyChanged, PositionPropertyCoerceValue));
            // Defaults to 1.0 and shares PositionPropertyChanged with Position, so a change to
            // either runs the same callback, though each is coerced by its own method first.
            ScaleLevelProperty = DependencyProperty.Register("ScaleLevel", typeof(double), typeof(ViewerX), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PositionPropertyChanged, ScaleLevelPropertyCoerceValue));
            // Plain metadata with no callbacks, so changing Size triggers no control logic.
            SizeProperty = DependencyProperty.Register("Size", typeof(Size), typeof(ViewerX), new FrameworkPropertyMetadata(new Size(0.0, 0.0)));
            // Makes WPF look up the theme style for ViewerX rather than the one for Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ViewerX), new FrameworkPropertyMetadata(typeof(ViewerX)));
        }

        public ImageSource ImageSource
        {
            get { return null; }
            set { }
        }

        public Point Position
        {
            get { return new Point(); }
            set { }
        }

        public double ScaleLevel
        {
            get { return 0; }
            set { }
        }

        public Size Size
        {
            get { return new Size(); }
            set { }
        }

        /// <summary>
        /// WPF calls this coerce callback with the proposed value and stores whatever it returns.
        /// </summary>
        private static object PositionPropertyCoerceValue(DependencyObject sender, object value)
        {
            return null;
        }

        private static void PositionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private static void ImageSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }
        
        private static object ScaleLevelPropertyCoerceValue(DependencyObject sender, object value)
        {
            return null;
        }
        
        private void ViewerThumb_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }
        
        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void ImageBrush_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// DragDeltaEventArgs gives HorizontalChange and VerticalChange, the offset since the
        /// previous DragDelta.
        /// </summary>
        private void ViewerThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
        }
        
        public void Relocation()
        {
        }
    }
}
