// TMPHACK: stand-ins for what other parts bring, so that the repair pages build until they land.
// Remove each one when its own file is in the build:
// AiExpandPageVM (AI pages), GARepairFile (analytics).

namespace Windows4FendaToFileRepair.ViewModels
{
    public class AiExpandPageVM
    {
    }
}

namespace Windows4FendaToFileRepair.Helper
{
    public class GARepairFile
    {
    }
}
