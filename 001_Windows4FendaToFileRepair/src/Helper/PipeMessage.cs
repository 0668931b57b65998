namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// One request on an engine pipe: the calling operation and its arguments.
    /// </summary>
    public class PipeMessage
    {
        public const string PipeTypeDocFileRepair = "NamedPipeRepairDoc";

        public string Method { get; set; }

        public string[] Args { get; set; }
    }
}
