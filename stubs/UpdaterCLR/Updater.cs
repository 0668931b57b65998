// Stand-in for the maker's updater library: the update service is not reachable here, so no update is offered.
namespace UpdaterCLR
{
    public static class Updater
    {
        /// <summary>
        /// The version of the update on offer, or null when there is none.
        /// </summary>
        public static string AppUpdateVersion()
        {
            return null;
        }
    }
}
