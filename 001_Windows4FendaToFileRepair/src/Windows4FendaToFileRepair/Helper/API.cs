namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Addresses of the cloud service. The host is the settings value CloudServerUrl.
    /// </summary>
    public static class API
    {
        public static string HOST_AI => AppConfigHelper.Instance.GetAppSettingValue("CloudServerUrl", string.Empty);

        public static string HOST_AI_NO_OVERSEA => HOST_AI;

        public const string AI_CREATE_TASK = "/ai/create-task";

        public const string AI_CONFIRM = "/ai/confirm";

        public const string AI_VIDEO_COMPLETED = "/ai/completed/{0}";

        public const string SMART_IMAGE_TOPIC_URL = "/ai/themes";

        public const string AI_TRACKING = "/ai/tracking";

        public const string CHECK_PERMISSION = "/ai/permission/{0}";

        public const string GET_PRODUCT_VERSION = "/product/version/";

        public const string OSS_UPLOAD = "/oss/";

        public const string OSS_REGION = "local";

        public const string CREATE_TASK = "/pdf/create-task";

        public const string TASK_STATUS = "/pdf/task-status/{0}";

        public const string PDF_ENHANCE_TASK_CANCEL = "/pdf/cancel";

        public const string PDF_ENHANCE_ALG_CODE = "pdf_enhance";

        public const string PDF_COMPRESS_ALG_CODE = "pdf_compress";
    }
}
