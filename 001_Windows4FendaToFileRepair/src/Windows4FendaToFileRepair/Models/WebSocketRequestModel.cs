namespace Windows4FendaToFileRepair.Models
{
    public enum SendCode
    {
        Success
    }

    /// <summary>
    /// What every engine message carries: how the exchange went and the text received.
    /// </summary>
    public class WebSocketRequestModel
    {
        public SendCode Code { get; set; }

        public string Msg { get; set; }
    }
}
