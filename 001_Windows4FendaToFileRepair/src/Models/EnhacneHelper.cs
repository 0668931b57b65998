namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// Pixel sizes of the cloud enhance target resolutions
    /// </summary>
    public static class EnhacneHelper
    {
        /// <summary>
        /// Width of a fixed target resolution; 0 for a multiplier of the source
        /// </summary>
        public static int GetWidth(CloudResolutionType resolutionType)
        {
            switch (resolutionType)
            {
                case CloudResolutionType.HD:
                    return 1280;
                case CloudResolutionType.FullHD:
                    return 1920;
                case CloudResolutionType.TwoK:
                    return 2560;
                case CloudResolutionType.UltraHD:
                case CloudResolutionType.FourK:
                    return 3840;
                case CloudResolutionType.EightK:
                    return 7680;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Height of a fixed target resolution; 0 for a multiplier of the source
        /// </summary>
        public static int GetHeight(CloudResolutionType resolutionType)
        {
            switch (resolutionType)
            {
                case CloudResolutionType.HD:
                    return 720;
                case CloudResolutionType.FullHD:
                    return 1080;
                case CloudResolutionType.TwoK:
                    return 1440;
                case CloudResolutionType.UltraHD:
                case CloudResolutionType.FourK:
                    return 2160;
                case CloudResolutionType.EightK:
                    return 4320;
                default:
                    return 0;
            }
        }
    }
}
