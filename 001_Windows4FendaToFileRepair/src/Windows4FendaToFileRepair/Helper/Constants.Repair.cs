namespace Windows4FendaToFileRepair.Helper
{
    public static partial class Constants
    {
        // Language key of the password dialog's text ({0}: the file name)
        public const string LANG_TEXT_ZIPPASSWORD = "ZipPassword_Text";
    }
}
