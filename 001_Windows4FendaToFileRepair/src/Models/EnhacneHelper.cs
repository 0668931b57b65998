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
            return GetSize(resolutionType).Width;
        }

        /// <summary>
        /// Height of a fixed target resolution; 0 for a multiplier of the source
        /// </summary>
        public static int GetHeight(CloudResolutionType resolutionType)
        {
            return GetSize(resolutionType).Height;
        }

        private static (int Width, int Height) GetSize(CloudResolutionType resolutionType)
        {
            switch (resolutionType)
            {
                case CloudResolutionType.HD:
                    return (1280, 720);
                case CloudResolutionType.FullHD:
                    return (1920, 1080);
                case CloudResolutionType.TwoK:
                    return (2560, 1440);
                case CloudResolutionType.UltraHD:
                case CloudResolutionType.FourK:
                    return (3840, 2160);
                case CloudResolutionType.EightK:
                    return (7680, 4320);
                default:
                    return (0, 0);
            }
        }
    }
}
