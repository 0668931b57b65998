namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Analytics record of a repaired file (the analytics service is a stand-in: the records go nowhere)
    /// </summary>
    public class GARepairFile
    {
    }
}
