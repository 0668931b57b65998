/*
 * Resolves a skin resource for a target element from three positional binding values: a skin name,
 * the element, and a resource key. When a name is set, it loads a XAML resource dictionary from
 * the element's own assembly and looks the key up there. Otherwise the key passes through
 * unchanged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Windows4FendaToFileRepair.DynamicSkin.Converters
{
    internal class SkinResourceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object result;
            // Because of short-circuit order, the dictionary is loaded only for a non-empty name,
            // and a component that is not a dictionary also falls back to the key.
            if (string.IsNullOrEmpty(values[0] as string) || !(Application.LoadComponent(new Uri(string.Concat(new string[] { ((FrameworkElement)values[1]).GetType().Assembly.GetName().Name, ";component/DynamicSkin/Skins/xmleVPzdg3nguh8cShyA.xamly/UH5ewwDTVQq6Z3Ucnmh.xaml" }), UriKind.Relative)) is ResourceDictionary resourceDictionary))
            {
                result = values[2];
            }
            else
            {
                result = resourceDictionary[values[2]];
            }
            return result;
        }

        private static bool TryLoadSkinDictionary(string assemblyName, FrameworkElement element, out object dictionary)
        {
            return null != (dictionary = Application.LoadComponent(new Uri(assemblyName + ";component/DynamicSkin/Skins/xmleVPzdg3nguh8cShyA.xamly/UH5ewwDTVQq6Z3Ucnmh.xaml", UriKind.Relative)) as ResourceDictionary);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
