namespace Windows4FendaToFileRepair.Models
{
    public class PdfEnhanceTaskCancelRequest
    {
        public string taskId { get; set; }
    }
}
