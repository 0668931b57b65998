using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CYSAREX.Language;
using CYSAREX.Language.I18N.CommonLog;
using Windows4FendaToFileRepair.Models;
using Xunit;

namespace Program.Tests
{
    public class LanguageTests
    {
        // The shipped dictionary as LanguageService would read it: x:Key -> text.
        private static Hashtable LoadShippedEnglish()
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            string path = Path.Combine(AppContext.BaseDirectory, "Languages", "en-US.xaml");
            var table = new Hashtable();
            foreach (XElement e in XDocument.Load(path).Root.Elements())
                table.Add(e.Attribute(x + "Key").Value, e.Value);
            return table;
        }

        [Fact]
        public void ChangedLanguage_IsServedToEveryShape_AndMissingKeysComeBackAsKeys()
        {
            Hashtable english = LoadShippedEnglish();
            // LanguageService.Init refuses a dictionary without these two.
            Assert.Equal("en-US", new CultureInfo((string)english["CultureName"]).Name);
            Assert.False(string.IsNullOrWhiteSpace((string)english["DisplayName"]));

            var skin = new SkinItem("Blue");
            var args = new LanguageChangedEventArgs(new LanguageItemInfo { Name = "en-US" }, null);
            LanguageChangedEventArgs raised = null;
            EventHandler<LanguageChangedEventArgs> handler = (s, e) => raised = e;
            LanguageManager.LanguageChangedEvent += handler;
            try
            {
                LanguageManager.Instance.ChangeLanguage(english, args);
            }
            finally
            {
                LanguageManager.LanguageChangedEvent -= handler;
            }

            Assert.Same(args, raised);
            Assert.Equal("Blue", skin.DisplayName);
            Assert.Equal("OK", LanguageManager.Instance["Common_MBOK"]);
            Assert.Equal("OK", LanguageManager.Message.ResourceManager.GetString("Common_MBOK"));
            Assert.Equal("Tip", LanguageManager.Common.ResourceManager.GetString("Common_MessageBoxTitle"));
            Assert.Equal("Orange", LanguageLogHelper.ReadText("Win4DgFR0501024-54"));

            Assert.Equal("No_Such_Key", LanguageManager.Instance["No_Such_Key"]);
            Assert.Equal("No_Such_Key", LanguageManager.Message.ResourceManager.GetString("No_Such_Key"));
            Assert.Equal("No_Such_Key", LanguageLogHelper.ReadText("No_Such_Key"));
        }
    }
}
