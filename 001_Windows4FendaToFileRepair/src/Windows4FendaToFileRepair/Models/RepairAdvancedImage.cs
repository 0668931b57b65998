/*
 * Extends RepairAdvanced with one extra integer method code, stored without any validation.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class RepairAdvancedImage : RepairAdvanced
    {
        private int method;

        public int Method
        {
            get { return method; }
            set { method = value; }
        }
    }
}
