/*
 * Holds one signed-byte value named Cmd, with no behavior.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class AVControl
    {
        public sbyte Cmd
        {
            get;set;
        }
    }
}
