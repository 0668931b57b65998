/*
 * Declares attached Icon (ImageSource) and Title (string) properties, both defaulting to null, and
 * an IsAttached flag defaulting to false, each with static Get/Set accessors. It also keeps two
 * DrawingImage references taken from the application's resources when the class is first
 * initialized.
 */
using System.Windows;
using System.Windows.Media;

namespace Windows4FendaToFileRepair.AttachProperty
{
    public static class IconTitleAttachProperty
    {
        /// <summary>
        /// These fields are read once during static initialization, so Application.Current must
        /// exist by then and later changes to the resource are not seen. The as cast leaves the
        /// field null when the entry is missing or isn't a DrawingImage.
        /// </summary>
        public static readonly DrawingImage IconLogoTS = Application.Current.Resources["IconLogoTS"] as DrawingImage;

        public static readonly DrawingImage IconLogoAny = Application.Current.Resources["IconLogoAny"] as DrawingImage;

        public static readonly DependencyProperty IsAttachedProperty = DependencyProperty.RegisterAttached("IsAttached", typeof(bool), typeof(IconTitleAttachProperty), new PropertyMetadata(false, AttachLogo));

        /// <summary>
        /// Icon and Title only store values, and nothing in this class reads them back, so whatever
        /// binds to them decides how they are used.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.RegisterAttached("Icon", typeof(ImageSource), typeof(IconTitleAttachProperty), new PropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached("Title", typeof(string), typeof(IconTitleAttachProperty), new PropertyMetadata(null));

        public static bool GetIsAttached(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAttachedProperty);
        }

        public static void SetIsAttached(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAttachedProperty, value);
        }

        public static ImageSource GetIcon(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(IconProperty);
        }

        public static void SetIcon(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(IconProperty, value);
        }

        public static string GetTitle(DependencyObject obj)
        {
            return (string)obj.GetValue(TitleProperty);
        }

        public static void SetTitle(DependencyObject obj, string value)
        {
            obj.SetValue(TitleProperty, value);
        }

        private static void AttachLogo(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
        }
    }
}
