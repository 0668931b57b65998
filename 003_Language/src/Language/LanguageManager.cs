using System;
using System.Collections;
using System.Globalization;
using System.Resources;

namespace CYSAREX.Language
{
    /// <summary>
    /// Serves the strings of the current language of LanguageService.
    /// </summary>
    public class LanguageManager
    {
        private static readonly LanguageManager _instance = new LanguageManager();
        public static LanguageManager Instance { get { return _instance; } }

        private static readonly ResourceManager _resourceManager = new LanguageResourceManager();
        private IDictionary _strings;

        public static event EventHandler<LanguageChangedEventArgs> LanguageChangedEvent;

        private LanguageManager()
        {
            // Only this handler reads the WPF dictionary, the lookups below don't.
            EventHandler<LanguageChangedEventArgs> changed = (s, e) => ChangeLanguage(e.NewValue.RD, e);
            LanguageService.Instance.LanguageChangedEvent += changed;
            if (LanguageService.Instance.CurrentLanguage != null)
                changed(this, new LanguageChangedEventArgs(LanguageService.Instance.CurrentLanguage, null));
        }

        /// <summary>
        /// The string of the key, or the key when the language has none.
        /// </summary>
        public string this[string key]
        {
            get
            {
                IDictionary strings = _strings;
                if (strings == null || !strings.Contains(key))
                    return key;
                return strings[key]?.ToString();
            }
        }

        internal void ChangeLanguage(IDictionary strings, LanguageChangedEventArgs e)
        {
            _strings = strings;
            LanguageChangedEvent?.Invoke(this, e);
        }

        public static class Message
        {
            public static ResourceManager ResourceManager { get { return _resourceManager; } }
        }

        public static class Common
        {
            public static ResourceManager ResourceManager { get { return _resourceManager; } }
        }

        private class LanguageResourceManager : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture)
            {
                return _instance[name];
            }
        }
    }
}
