namespace Windows4FendaToFileRepair.Helper
{
    public static partial class Constants
    {
        // The setting that keeps the diagnosis collection tip on or off.
        public const string CollectType = nameof(AppConfigHelper.IsCollectFileTip);

        public const string LANG_PROMPT = "Prompt";
    }
}
