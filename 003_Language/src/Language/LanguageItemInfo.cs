/*
 * Describes one loaded language: its file-derived name, display text, culture and the resource
 * dictionary holding its strings.
 */
using System.Globalization;
using System.Windows;

namespace CYSAREX.Language
{
    public class LanguageItemInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public CultureInfo Culture { get; set; }
        public ResourceDictionary RD { get; set; }
    }
}
