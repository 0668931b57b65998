namespace CYSAREX.Language.I18N.CommonLog
{
    public static class LanguageLogHelper
    {
        public static string ReadText(string key)
        {
            return LanguageManager.Instance[key];
        }
    }
}
