namespace Windows4FendaToFileRepair.Repair.Configs
{
    /// <summary>
    /// Sections and keys of config.cfg.
    /// </summary>
    public static class KeyConstants
    {
        public const string KEY_INFO = "INFO";

        /// <summary>
        /// Frame sampling interval: "10" samples every tenth frame.
        /// </summary>
        public const string KEY_GOTYOURLICENSECODEWHRER_LICENSE_INT = "GOTYOURLICENSECODEWHRER_LICENSE_INT";
    }
}
