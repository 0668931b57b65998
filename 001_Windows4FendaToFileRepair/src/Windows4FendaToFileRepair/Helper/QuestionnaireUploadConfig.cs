using System.Reflection;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Where the questionnaire goes (the cloud service of the settings) and the form fields of an upload.
    /// </summary>
    public static class QuestionnaireUploadConfig
    {
        public static string ServiceBaseAddress => API.HOST_AI;

        public const string InitializationEndpoint = "/questionnaire/init";

        public const string ConfigEndpoint = "/questionnaire/config";

        public static string UploadEndpointAbsoluteUrl => ServiceBaseAddress.TrimEnd('/') + "/questionnaire/upload";

        public static string CurrentApplicationVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public static class FormDataFieldNames
        {
            public const string SurveyIdentifier = "survey_id";

            public const string SelectedLanguage = "language";

            public const string UserVersionNumber = "user_version_number";

            public const string CustomerDescription = "customer_description";

            public const string RepairType = "repair_type";

            public const string BatchIdentifier = "batch_id";

            public const string DebugPackage = "debug_package";
        }
    }
}
