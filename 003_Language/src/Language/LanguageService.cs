/*
 * Single shared service that loads language resource dictionaries and keeps one of them active in
 * the WPF application resources. Init must be called first. It gathers XAML dictionaries from a
 * Languages folder beside the entry assembly, plus any passed in, and registers one language per
 * culture name. It then picks en-US or the language saved in the registry and applies it.
 * ChangeLanguage copies the chosen dictionary's entries into one shared merged dictionary, raises
 * the change event and writes the short language code back to the registry in the background.
 * GetString and SetString read and edit that shared dictionary.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace CYSAREX.Language
{
    public class LanguageService
    {
        /// <summary>
        /// Created eagerly when the class is first used; the private constructor keeps this the
        /// only instance.
        /// </summary>
        private static LanguageService _instance = new LanguageService();
        public static LanguageService Instance { get { return _instance; } }

        #region Language
        private readonly List<LanguageItemInfo> _languages = new List<LanguageItemInfo>();
        public List<LanguageItemInfo> Languages { get { return _languages; } }
        private LanguageItemInfo _currentItem;
        public LanguageItemInfo CurrentLanguage { get { return _currentItem; } }
        public event EventHandler<LanguageChangedEventArgs> LanguageChangedEvent;
        /// <summary>
        /// Maps the short codes stored in the registry to culture names, with keys compared
        /// case-insensitively. For example, "zhcn" reads as "zh-CN", and "zh-CN" maps back to
        /// "zhcn".
        /// </summary>
        private readonly Dictionary<string, string> _languageDic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"en",  "en-US"},
            {"fr",  "fr-FR"},
            {"de",  "de-DE"},
            {"ja",  "ja-JP"},
            {"pt",  "pt-BR"},
            {"ru",  "ru-RU"},
            {"es",  "es-ES"},
            {"zhcn","zh-CN"},
            {"zhtw","zh-TW"},
            {"it",  "it-IT"},
            {"ko",  "ko-KR"},
            {"ar",  "ar-AE"},
            {"tr",  "tr-TR"},
            {"nl",  "nl-NL"},
            {"id",  "id-ID"},
            {"hi",  "hi-IN"},
            {"th",  "th-TH"},
            {"cz",  "cs-CZ"},
            {"se",  "sv-SE"},
            {"my",  "ms-MY"},
            {"pl",  "pl-PL" },
            {"vi",  "vi-VN" }
        };

        private LanguageService()
        {

        }

        public void ChangeLanguage(CultureInfo culture)
        {
            // Languages are matched by LCID. A culture that was not loaded is ignored without
            // raising the event.
            LanguageItemInfo newLanguage = _languages.FirstOrDefault(p => p.Culture.LCID == culture.LCID);
            if (newLanguage == null)
                return;

            LanguageItemInfo oldLanguage = _currentItem;
            _currentItem = newLanguage;
            // On the first switch only, the shared dictionary is created and merged into the
            // application. Any merged dictionary that already has both language marker keys is
            // removed first, so two language dictionaries are not merged at once.
            if (_appResource == null)
            {
                _appResource = new ResourceDictionary();

                ResourceDictionary last = Application.Current.Resources.MergedDictionaries.FirstOrDefault(p => p.Contains("CultureName") && p.Contains("DisplayName"));
                if (last != null)
                    Application.Current.Resources.MergedDictionaries.Remove(last);

                Application.Current.Resources.MergedDictionaries.Add(_appResource);
            }

            // Entries are copied into the same shared dictionary rather than swapping
            // dictionaries. Keys that only the previous language had stay in place.
            UpdateLanguage(newLanguage.RD);

            // Reverse lookup by culture name. If no code matches, the default pair gives a null
            // key.
            RegLanName = _languageDic.FirstOrDefault(p => p.Value.Equals(newLanguage.Culture.Name, StringComparison.OrdinalIgnoreCase)).Key;
            // Subscribers are notified synchronously, before the registry write begins.
            LanguageChangedEvent?.Invoke(this, new LanguageChangedEventArgs(newLanguage, oldLanguage));
            // The registry write runs on a background task, so the caller is not held up; its
            // failures are swallowed.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                SetRegisterLanguageName(RegLanName);
            }, System.Threading.Tasks.TaskCreationOptions.PreferFairness);
        }

        public string MyAppId { get; private set; }
        /// <summary>
        /// unregister key name
        /// </summary>
        public string RegLanName { get; private set; }

        /// <summary>
        /// Reads the language value from the HKLM uninstall entry named from MyAppId. It returns
        /// null when the key or value is absent, and an empty string when an exception occurs.
        /// </summary>
        public string GetRegisterLanguageName()
        {
            try
            {
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SoftWare\Microsoft\Windows\CurrentVersion\Uninstall\{" + MyAppId + "}_is1"))
                {
                    return regkey?.GetValue(@"Inno Setup: Language")?.ToString();
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Opens the key for writing, which needs write access to HKLM. A missing key does nothing
        /// and exceptions are ignored.
        /// </summary>
        private void SetRegisterLanguageName(string name)
        {
            try
            {
                using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SoftWare\Microsoft\Windows\CurrentVersion\Uninstall\{" + MyAppId + "}_is1", true))
                {
                    regkey?.SetValue(@"Inno Setup: Language", name);
                }
            }
            catch { }
        }
        #endregion

        #region Resource
        private ResourceDictionary _appResource;

        /// <summary>
        /// Falls back to the key itself before a language is applied or when the key is unknown.
        /// </summary>
        public string GetString(string key)
        {
            if (_appResource == null)
                return key;
            else if (!_appResource.Contains((object)key))
                return key;

            return _appResource[(object)key]?.ToString();
        }

        /// <summary>
        /// Only existing keys are updated; unknown keys are not added.
        /// </summary>
        public void SetString(string key, string value)
        {
            if (_appResource == null)
                return;

            if (_appResource.Contains((object)key))
                _appResource[(object)key] = (object)value;
        }

        /// <summary>
        /// Later calls return at once, so their app id and resources are ignored. ChangeLanguage,
        /// reached from here, uses Application.Current.
        /// </summary>
        public void Init(string myAppId, List<ResourceDictionary> resources = null)
        {
            if (_appResource != null)
                return;
            else
                MyAppId = myAppId;

            List<ResourceDictionary> rdList = new List<ResourceDictionary>();

            // Folder files are added before the passed resources. When two dictionaries share a
            // culture, the earlier one wins.
            string assetsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Languages");
            if (Directory.Exists(assetsPath))
                rdList.AddRange(Directory.GetFiles(assetsPath, "*.xaml").Select(p => new ResourceDictionary() { Source = new Uri(p, UriKind.RelativeOrAbsolute) }));
            if (resources != null && resources.Count > 0)
                rdList.AddRange(resources);

            // Throws when neither the folder nor the argument supplied any dictionary.
            if (rdList.Count == 0)
                throw new FileNotFoundException("Languages folder not find the language resource.");

            InitResources(rdList);
        }

        private void InitResources(List<ResourceDictionary> res)
        {
            // Tracks culture names case-insensitively, so only the first dictionary per culture is
            // registered.
            Dictionary<string, string> addUnique = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var rd in res)
            {
                // A dictionary missing a marker key throws and stops Init partway, with earlier
                // languages already added.
                CheckResource(rd);

                string name = rd["CultureName"].ToString();
                if (!addUnique.ContainsKey(name))
                {
                    addUnique.Add(name, string.Empty);
                    _languages.Add(new LanguageItemInfo()
                    {
                        Name = Path.GetFileNameWithoutExtension(rd.Source.OriginalString),
                        Culture = new CultureInfo(name),
                        DisplayName = rd["DisplayName"].ToString(),
                        RD = rd
                    });
                }
            }

            // Defaults to en-US. A registry code such as "de" overrides it only when it maps to a
            // loaded culture, here "de-DE".
            _currentItem = _languages.FirstOrDefault(p => p.Culture.Name.Equals("en-US", StringComparison.OrdinalIgnoreCase));
            RegLanName = GetRegisterLanguageName();
            if (!string.IsNullOrWhiteSpace(RegLanName) && _languageDic.ContainsKey(RegLanName))
                _currentItem = _languages.FirstOrDefault(p => p.Culture.Name.Equals(_languageDic[RegLanName])) ?? _currentItem;
            // With no en-US and no registry match, nothing is applied and GetString keeps
            // returning keys.
            if (_currentItem != null)
                ChangeLanguage(_currentItem.Culture);
        }

        private void CheckResource(ResourceDictionary rd)
        {
            if (!rd.Contains((object)"DisplayName"))
                throw new ResourceReferenceKeyNotFoundException(string.Format("Not found key:{0}", rd.Source), "DisplayName");
            if (!rd.Contains((object)"CultureName"))
                throw new ResourceReferenceKeyNotFoundException(string.Format("Not found key:{0}", rd.Source), "CultureName");
        }

        /// <summary>
        /// BeginInit and EndInit bracket the batch of changes. A key that fails is skipped, and no
        /// key is ever removed.
        /// </summary>
        private void UpdateLanguage(ResourceDictionary newRes)
        {
            try
            {
                _appResource.BeginInit();
                foreach (var key in newRes.Keys)
                {
                    try
                    {
                        if (_appResource.Contains(key))
                            _appResource[key] = newRes[key];
                        else
                            _appResource.Add(key, newRes[key]);
                    }
                    catch (Exception)
                    {
                    }
                }
                _appResource.EndInit();
            }
            catch { }
        }
        #endregion
    }
}
