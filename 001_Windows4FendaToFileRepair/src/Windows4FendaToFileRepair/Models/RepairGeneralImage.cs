/*
 * Adds an integer method code, unchecked on assignment, to the members inherited from
 * RepairGeneral.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class RepairGeneralImage : RepairGeneral
    {
        private int method;

        public int Method
        {
            get { return method; }
            set { method = value; }
        }
    }
}
