using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class GAPageCoreFuncNameHelper
    {
        /// <summary>
        /// The analytics name of a repair type's function
        /// </summary>
        public static GAPageCoreFuncName GetGAPageCoreFuncName(this RepairType repairType)
        {
            switch (repairType)
            {
                case RepairType.VideoRepair:
                    return GAPageCoreFuncName.VideoRepair;
                case RepairType.PhotoRepair:
                    return GAPageCoreFuncName.PhotoRepair;
                case RepairType.DocRepair:
                    return GAPageCoreFuncName.DocumentRepair;
                case RepairType.AudioRepair:
                    return GAPageCoreFuncName.AudioRepair;
                default:
                    return GAPageCoreFuncName.None;
            }
        }
    }
}
