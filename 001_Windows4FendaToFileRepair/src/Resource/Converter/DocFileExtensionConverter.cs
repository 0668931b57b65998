/*
 * Looks up an icon in ConstantData.Instance.IconDicSource for a FileExtension; the int parameter
 * chooses between the plain and the selected variant.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Converters
{
    public class DocFileExtensionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            FileExtension tag = value as FileExtension;
            if (tag==null)
            {
                // With no extension, the parameter picks a fixed icon: 1 gives the Doc key and any
                // other value gives Json.
                return ((int)parameter) == 1 ? ConstantData.Instance.IconDicSource["Doc"] : ConstantData.Instance.IconDicSource["Json"];
            }
            else
            {
                // A parameter of 1 uses the extension as the key; any other value appends
                // OnSelected, so "pdf" with 2 looks up "pdfOnSelected".
                string key = ((int)parameter) == 1 ? tag.Extension : tag.Extension + "OnSelected";
                return ConstantData.Instance.IconDicSource[key];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
