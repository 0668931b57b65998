using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Settings of the enhance settings view for the running session
    /// </summary>
    public static class Config
    {
        public static RepairSettings RepairSettings { get; } = new RepairSettings();
    }

    public class RepairSettings
    {
        /// <summary>
        /// Keep the aspect ratio when a side of the resolution is changed
        /// </summary>
        public bool IsAutoResolutionReduction { get; set; } = true;

        /// <summary>
        /// Target resolution the default button goes back to
        /// </summary>
        public CloudResolutionType CloudResolution { get; set; } = CloudResolutionType.X2;
    }
}
