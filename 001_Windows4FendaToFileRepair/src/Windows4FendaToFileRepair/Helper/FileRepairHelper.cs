using System.Collections.Generic;

using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class FileRepairHelper
    {
        public static string GetResolutionMax(RepairType repairType, List<string> repairFiles, FileRepair file)
        {
            return null;
        }
       

        public static long GetFileSize(FileRepair file, string tempFile)
        {
            return 0;
           
        }

       
        public static bool GetRepairing(FileRepair file)
        {
            return true;



        }

        private static string GetRepairFile(List<string> repairFiles, FileRepair file)
        {
            return null;
        }


        public static bool IsTryRepair(FileRepair file)
        {
            return true;
        }
    }
}
