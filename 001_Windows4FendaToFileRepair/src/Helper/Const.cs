namespace Windows4FendaToFileRepair.Helper
{
    public static class Const
    {
        /// <summary>
        /// Seconds to wait for the frames of a video before falling back to its first frame.
        /// </summary>
        public const int GetFirstFrameTimeout = 30;

        /// <summary>
        /// Advanced repairs that may run at once.
        /// </summary>
        public const int MaxRepairCount = 3;

        /// <summary>
        /// The engine names a repaired video as the source name with this suffix.
        /// </summary>
        public const string _getGeneralVideoOutSuffix = "_repaired";
    }
}
