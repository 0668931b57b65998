using System.Reflection;

namespace Windows4FendaToFileRepair.Helper
{
    public static class AppTools
    {
        /// <summary>
        /// Address of the AI guide, from the settings file
        /// </summary>
        public static string PRODUCT_AI_DOC => AppConfigHelper.Instance.GetAppSettingValue(nameof(PRODUCT_AI_DOC), string.Empty);

        public static class ProductType
        {
            public static string ProductEnName => Assembly.GetExecutingAssembly().GetName().Name;

            public static string ProductVersion => Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        }
    }
}
