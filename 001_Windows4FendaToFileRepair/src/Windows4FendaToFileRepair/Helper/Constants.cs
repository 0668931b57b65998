namespace Windows4FendaToFileRepair.Helper
{
    public static partial class Constants
    {
        // The plain-http host of the cloud service, tried last.
        public static string YOU_HTTP_HOST => API.HOST_AI;
    }
}
