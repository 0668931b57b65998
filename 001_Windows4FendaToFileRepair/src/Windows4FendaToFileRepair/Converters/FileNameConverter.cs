/*
 * With no folder parameter this returns just the file name of the bound path. When a folder string
 * is passed as the parameter, it builds the path the file would take in that folder, with its
 * extension replaced by the one tied to its file type.
 */
using System;
using System.IO;
using System.Windows.Data;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Converters
{
    public class FileNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var path = parameter as string;
            var filePath = System.Convert.ToString(value);

            if (string.IsNullOrEmpty(path))
            { 
                return Path.GetFileName(filePath);
            }
            else
            { 
                var savePath = path;
                // The extension, dot included, is mapped to a file type enum. The enum's
                // description then becomes the new extension given to ChangeExtension.
                var extension = ConstantParameters.GetFileExtensionEnum(Path.GetExtension(filePath));
                return Path.Combine(savePath, Path.ChangeExtension(Path.GetFileName(filePath), extension.GetDescription()));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
