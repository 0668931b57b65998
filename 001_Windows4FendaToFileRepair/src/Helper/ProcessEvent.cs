namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Receiver of the preview engine's events.
    /// </summary>
    public class ProcessEvent
    {
    }
}
