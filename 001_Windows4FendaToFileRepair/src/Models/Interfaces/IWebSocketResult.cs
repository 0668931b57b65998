/*
 * Declares the shared result shape: sid, type, and an error flag with its code and detail.
 */
namespace Windows4FendaToFileRepair.Models
{
    interface IWebSocketResult
    {
        int sid { get; set; }
        string type { get; set; }
        bool error { get; set; }
        int errorCode { get; set; }
        string errorDetail { get; set; }
    }
}
