namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// A cloud reply whose data is read as it comes.
    /// </summary>
    public class ApiResponse : AiResponse
    {
        public object data { get; set; }
    }
}
