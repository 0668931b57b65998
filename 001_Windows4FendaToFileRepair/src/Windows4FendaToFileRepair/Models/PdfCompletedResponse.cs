namespace Windows4FendaToFileRepair.Models
{
    public class PdfCompletedResponse : AiResponse
    {
        // Address of the finished file, empty while the task runs.
        public string fileResultExtUrl { get; set; }
    }
}
