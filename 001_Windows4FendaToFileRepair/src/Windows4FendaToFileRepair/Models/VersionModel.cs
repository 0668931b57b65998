namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// A version of the product as the cloud service gives it
    /// </summary>
    public class VersionModel
    {
        public string VersionNumber { get; set; }
    }
}
