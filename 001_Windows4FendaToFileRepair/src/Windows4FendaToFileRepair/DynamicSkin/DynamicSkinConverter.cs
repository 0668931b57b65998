/*
 * Resolves a themed resource for a binding, where the bound value names the theme and the
 * converter parameter names the resource key. The key suffixed with the theme is tried first, then
 * the plain key. Each is looked up in DynamicSkinService.ResourceDictionary before the element's
 * own resource lookup. Conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.DynamicSkin
{
    internal class DynamicSkinConverter : IValueConverter
    {
        /// <summary>
        /// Element whose resource scope is searched by TryFindResource when the shared dictionary
        /// lacks the key.
        /// </summary>
        private readonly FrameworkElement _element;

        public DynamicSkinConverter(FrameworkElement element)
        {
            _element = element;
        }

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = parameter?.ToString();
            var theme = value?.ToString();

            // Without a key there is nothing to look up, so the binding gets null.
            if (string.IsNullOrWhiteSpace(key))
                return null;

            try
            {
                object res = null;

                if (string.IsNullOrWhiteSpace(theme))
                {
                    // A null shared dictionary makes the comparison false, so lookup falls through
                    // to the element.
                    if (DynamicSkinService.ResourceDictionary?.TryGetValue(key, out res) == true)
                        return res;
                    return _element.TryFindResource(key);
                }

                // For example, key "Background" with theme "Dark" tries "Background.Dark" in the
                // dictionary, then in the element tree, then falls back to plain "Background".
                if (DynamicSkinService.ResourceDictionary?.TryGetValue(key + "." + theme, out res) == true)
                    return res;

                if (_element.TryFindResource(key + "." + theme) is { } r)
                    return r;

                if (DynamicSkinService.ResourceDictionary?.TryGetValue(key, out res) == true)
                    return res;

                return _element.TryFindResource(key);
            }
            catch
            {
                // Any lookup failure yields null rather than breaking the binding.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object resourceKey,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Implementation of IValueConverter
    }
}
