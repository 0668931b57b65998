// TMPHACK: stand-ins for what other parts bring, so that the repair pages build until they land.
// Remove each one when its own file is in the build:
// GARepairFile (analytics).

namespace Windows4FendaToFileRepair.Helper
{
    public class GARepairFile
    {
    }
}
